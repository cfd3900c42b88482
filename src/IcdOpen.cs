/*
 * Opens a drawing in the CAD system through sxnet after setting up the link on port 3999. If the
 * model is already open it is made active, and otherwise it is opened read-only. Open returns the
 * file name without extension, or an empty string after writing the error to the console.
 */
using System;
using sxnet;

namespace ATversiondown
{
    class IcdOpen
    {
        public string Path { get; set; }

        public string Open(string path)
        {
            try
            {
                //各連携モジュールの初期化
                SxSys.init(3999);

                //先に対象図面のパスをProperty保存
                Path = path;

                // パスからディレクトリとファイル名を取得
                string dirname = System.IO.Path.GetDirectoryName(path);
                string filename = System.IO.Path.GetFileName(path);
                string filenameNoExt = System.IO.Path.GetFileNameWithoutExtension(path);

                // あらかじめ実行中のCADシステムの状態情報を取得しておく
                SxSys.getInf();

                //ファイル情報の作成
                SxFileModel fmdl = new SxFileModel(dirname, filename);

                //READONLY指定
                bool bReadOnly = true;

                // すでにオープンしていたら、そのモデルをアクティブに
                SxModel model = SxModel.getModel(fmdl.getDir(), fmdl.getFileNameNoExt());
                // An open model is looked up by directory and by file name without extension, and
                // it is reused instead of being opened again.
                if (model == null)
                {
                    // オープン
                    model = fmdl.open(bReadOnly);
                }
                else
                {
                    // アクティブにする
                    model.setActive();
                }


                return filenameNoExt;
            }
            catch (SxException sxe) //SXNET連携におけるエラーハンドリング
            {
                Console.WriteLine(sxe.Message);
                // ircode is printed as its first three elements joined by hyphens.
                Console.WriteLine("復帰コード=" + sxe.ircode[0] + "-" + sxe.ircode[1] + "-" + sxe.ircode[2]);
                return "";
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return "";
            }
        }
    }
}
