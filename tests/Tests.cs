/*
 * xUnit tests that drive Form1, IcdOpen and ICADcommon against the sxnet stub. Each test writes
 * tab-separated drawing files into its own temp folder, runs the code, and answers the modal
 * message boxes with a WinForms timer that finds them in Application.OpenForms. The stub keeps
 * open models and the active model in static fields, and the dialogs are process-wide, so parallel
 * runs are turned off. Results are read back through SxModel.getModel and SxSys.getInfLayer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ATversiondown;
using sxnet;
using Xunit;

// 画面を使うテストは1つずつ実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public class Tests : IDisposable
    {
        // テストごとの図面フォルダ
        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The content is written as given, so callers pass lines of the form
        /// "number&lt;TAB&gt;name".
        /// </summary>
        string Drawing(string name, string layers)
        {
            string path = Path.Combine(dir, name + ".icd");
            File.WriteAllText(path, layers);
            return path;
        }

        // 表示されたメッセージボックスに順に答え、(タイトル, 本文)を返す
        static List<string[]> Answer(Action action, params DialogResult[] answers)
        {
            List<string[]> shown = new List<string[]>();
            HashSet<Form> seen = new HashSet<Form>();
            // This WinForms timer ticks on the UI thread while a modal box's message loop runs, so
            // it can answer a box that is blocking action.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Adding a form to seen succeeds only the first time, so each box is recorded and
                // answered once.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && seen.Add(f)).ToList())
                {
                    shown.Add(new[] { f.Text, (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f) });
                    // With answers Yes, No, the first box gets Yes, the second No, and any later
                    // box OK.
                    f.DialogResult = shown.Count <= answers.Length ? answers[shown.Count - 1] : DialogResult.OK;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing in finally stops the timer even if action throws.
                timer.Dispose();
            }
            return shown;
        }

        // 一覧に図面を入れて「実行」を押す
        static List<string[]> Exec(string[] paths, params DialogResult[] answers)
        {
            using (Form1 form = new Form1())
            {
                // PerformClick raises Click only on a visible, enabled button, so the form is
                // shown first.
                form.Show();
                ((ListBox)form.Controls.Find("listBoxFile", true).Single()).Items.AddRange(paths);
                return Answer(((Button)form.Controls.Find("buttonExec", true).Single()).PerformClick, answers);
            }
        }

        // 開いている図面のレイヤ名
        string[] Layers(string name)
        {
            // getInfLayer reads only the active model, so the named drawing is made active first.
            SxModel.getModel(dir, name).setActive();
            return SxSys.getInfLayer().Select(l => l.name).ToArray();
        }

        [Fact]
        public void StartNeedsIcaddirThenOpensForm1()
        {
            MethodInfo main = typeof(Program).Assembly.EntryPoint;
            // With ICADDIR unset, exactly one message and a null Program.envi are expected; with
            // it set, Form1 should open and the timer closes it so that Main returns.
            Environment.SetEnvironmentVariable("ICADDIR", null);
            List<string[]> shown = Answer(() => main.Invoke(null, null));
            Assert.Equal("iCADがインストールされていません。", shown.Single()[1]);
            Assert.Null(Program.envi);

            Environment.SetEnvironmentVariable("ICADDIR", dir);
            bool opened = false;
            Timer close = new Timer { Interval = 50 };
            close.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                if (form != null)
                {
                    opened = true;
                    form.Close();
                }
            };
            close.Start();
            main.Invoke(null, null);
            close.Dispose();
            Assert.True(opened);
            Assert.Equal(dir, Program.envi);
        }

        [Fact]
        public void ExecRenamesLayersOfDrawingsAnsweredYes()
        {
            string a = Drawing("a", "1\tA B\n2\tOK\n");
            string b = Drawing("b", "1\tC/D\n");
            // Drawing a is answered Yes and b No, so only a changes and the result reports one
            // drawing; "C/D" still triggers a question because "/" would be removed.
            List<string[]> shown = Exec(new[] { a, b }, DialogResult.Yes, DialogResult.No);
            Assert.Equal(new[] { "a", "b", "結果" }, shown.Select(s => s[0]));
            Assert.StartsWith("1: A B → AB\n", shown[0][1]);
            Assert.Equal("1図面のレイヤ名を変更しました。", shown[2][1]);
            Assert.Equal(new[] { "AB", "OK" }, Layers("a"));
            Assert.Equal(new[] { "C/D" }, Layers("b"));
        }

        [Fact]
        public void ExecSkipsUnopenedDrawingAndStopsOnCancel()
        {
            string missing = Path.Combine(dir, "none.icd");
            string a = Drawing("a", "1\tA B\n");
            string b = Drawing("b", "1\tC D\n");
            // The missing file's error box gets OK and drawing a gets Cancel, so b is never opened
            // and the count is 0.
            List<string[]> shown = Exec(new[] { missing, a, b }, DialogResult.OK, DialogResult.Cancel);
            Assert.Contains(missing, shown[0][1]);
            Assert.Equal(new[] { "エラー", "a", "結果" }, shown.Select(s => s[0]));
            Assert.Equal("0図面のレイヤ名を変更しました。", shown[2][1]);
            Assert.Equal(new[] { "A B" }, Layers("a"));
            Assert.Null(SxModel.getModel(dir, "b"));
        }

        [Fact]
        public void ExecWithEmptyListOnlyShowsError()
        {
            List<string[]> shown = Exec(new string[0]);
            Assert.Equal("図面を選択してください。", shown.Single()[1]);
        }

        [Fact]
        public void DeleteKinsiMojiRemovesSpacesAndForbiddenAsciiSymbols()
        {
            // Spaces, the full-width space and tabs are removed, and full-width symbols are kept.
            Assert.Equal("AB", ICADcommon.DeleteKinsiMoji(" A\u3000B\t"));
            Assert.Equal("外形線［１］", ICADcommon.DeleteKinsiMoji("外形線［１］"));
            Assert.Equal("ABC", ICADcommon.DeleteKinsiMoji("A/B*C!?"));
            Assert.Equal("-#@.+&%()_{}aZ9", ICADcommon.DeleteKinsiMoji("-#@.+&%()_{}aZ9"));
        }

        [Fact]
        public void CutTextLengthCutsShiftJisBytes()
        {
            // Bytes are counted in Shift-JIS, so "漢" takes 2 bytes: a cut at 4 keeps "ab漢", and a
            // cut at 3 drops the character that would be split.
            Assert.Equal("ab漢", ICADcommon.CutTextLength("ab漢", 4));
            Assert.Equal("ab漢", ICADcommon.CutTextLength("ab漢字", 4));
            Assert.Equal("ab", ICADcommon.CutTextLength("ab漢字", 3));
        }

        [Fact]
        public void CheckDimPassesOnlyThreeOnTheThreeDWindow()
        {
            new IcdOpen().Open(Drawing("a", "1\tX\n"));
            int[] results = null;
            // The stub window reports only a 3D view, so only CheckDim(3) passes; two calls fail
            // but a single message box is expected.
            List<string[]> shown = Answer(() => results = new[] { ICADcommon.CheckDim(3), ICADcommon.CheckDim(2), ICADcommon.CheckDim(5) });
            Assert.Equal(new[] { 0, -1, -1 }, results);
            Assert.Equal("2次元をアクティブにしてください。", shown.Single()[1]);
        }

        [Fact]
        public void OpenReturnsNameAndReusesOpenDrawing()
        {
            string a = Drawing("a", "1\tX\n");
            Assert.Equal("a", new IcdOpen().Open(a));
            SxSys.setLayerName(1, "Y");
            new IcdOpen().Open(Drawing("b", "1\tZ\n"));
            // Reopening a gives "a" and keeps the rename to "Y", so the open model is reused
            // rather than reread; a missing path gives "".
            Assert.Equal("a", new IcdOpen().Open(a));
            Assert.Equal("Y", SxSys.getInfLayer().Single().name);
            Assert.Equal("", new IcdOpen().Open(Path.Combine(dir, "none.icd")));
        }

        [Fact]
        public void EmptyLayerNamesAreSkipped()
        {
            new IcdOpen().Open(Drawing("a", "1\tX\n2\t\n"));
            ICADcommon.LayerInfDict.Clear();
            ICADcommon.GetLayerInfDict();
            Assert.Equal(new[] { 1 }, ICADcommon.LayerInfDict.Keys);
            // Layer 2 has an empty name and is left out of the read, and an empty new name leaves
            // layer 1 as "X".
            ICADcommon.SetLayerNameDict(new Dictionary<int, string> { { 1, "" }, { 2, "Z" } });
            Assert.Equal(new[] { "X", "Z" }, Layers("a"));
        }
    }
}
