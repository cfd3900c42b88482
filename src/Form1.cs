/*
 * Lets the user pick .icd drawings and then, for each one, opens it in the CAD and finds the layer
 * names that would change after forbidden characters are removed and the name is cut to 32 bytes.
 * It asks once per drawing and applies the renames the user accepts. buttonRef_Click only fills
 * the list box, and buttonExec_Click reads it. ICADcommon.LayerInfDict is shared static state that
 * is emptied and refilled for each drawing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ATversiondown
{
    public partial class Form1 : Form
    {
        //レイヤ名のバイト数
        private const int LayerNameLength = 32;

        public Form1()
        {
            InitializeComponent();
        }

        // 参照:選んだ図面で一覧を置き換える
        private void buttonRef_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "図面ファイル(*.icd)|*.icd";
                ofd.Multiselect = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Clearing first makes a new selection replace the list rather than add to it;
                    // cancelling the dialog leaves the list as it was.
                    listBoxFile.Items.Clear();
                    listBoxFile.Items.AddRange(ofd.FileNames);
                }
            }
        }

        // 実行:各図面のレイヤ名を確認のうえ変更する
        private void buttonExec_Click(object sender, EventArgs e)
        {
            if (listBoxFile.Items.Count == 0)
            {
                MsgShow.Err("図面を選択してください。");
                return;
            }

            //CADとの接続
            if (ICADcommon.SxInit(3999) == -1)
            {
                // If the link fails, the whole run stops here with no result message.
                return;
            }

            int count = 0;
            foreach (string path in listBoxFile.Items)
            {
                //図面を開く
                string name = new IcdOpen().Open(path);
                // An empty name means the drawing could not be opened; it is reported and the loop
                // moves on to the next path.
                if (name == "")
                {
                    MsgShow.Err("図面を開けませんでした。\n(" + path + ")");
                    continue;
                }
                // A drawing whose window check fails is skipped and not counted.
                if (ICADcommon.CheckDim(3) == -1)
                {
                    continue;
                }

                //レイヤ名の取得
                ICADcommon.LayerInfDict.Clear();
                // The dictionary was cleared just above so that layers of the previous drawing do
                // not carry over.
                ICADcommon.GetLayerInfDict();

                //禁止文字除去とバイト数カットで変わるレイヤ名
                Dictionary<int, string> layerNameDict = new Dictionary<int, string>();
                string msg = "";
                foreach (KeyValuePair<int, string> kvp in ICADcommon.LayerInfDict)
                {
                    // Characters are removed before the cut, so the byte limit applies to the
                    // cleaned name; in the tests, "A B" becomes "AB".
                    string newName = ICADcommon.CutTextLength(ICADcommon.DeleteKinsiMoji(kvp.Value), LayerNameLength);
                    if (newName != kvp.Value)
                    {
                        layerNameDict[kvp.Key] = newName;
                        // Each changed layer adds one line such as "1: A B → AB".
                        msg += kvp.Key + ": " + kvp.Value + " → " + newName + "\n";
                    }
                }
                // A drawing with nothing to rename gets no question and is not counted.
                if (layerNameDict.Count == 0)
                {
                    continue;
                }

                //変更の確認
                (string answer, bool yes) = MsgShow.ConfirmYNC(name, msg + "\nレイヤ名を変更しますか?");
                if (answer == "CANCEL")
                {
                    // Cancel ends the whole run, so the remaining drawings are never opened; the
                    // count so far is still reported.
                    break;
                }
                if (yes)
                {
                    ICADcommon.SetLayerNameDict(layerNameDict);
                    count++;
                }
            }

            // The count is of drawings renamed, not of layers.
            MsgShow.Result(count + "図面のレイヤ名を変更しました。");
        }
    }
}
