// CADの.NET連携ライブラリ sxnet の代役(スタンドイン)。CAD本体は再現せず、図面はメモリ上で扱う。
// 図面ファイルはテキスト(UTF-8)で、1行に1レイヤ「番号<TAB>名前」。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace sxnet
{
    // 連携エラー(復帰コード3つ)
    public class SxException : Exception
    {
        public int[] ircode;

        public SxException(string msg, int code) : base(msg)
        {
            ircode = new int[] { code, 0, 0 };
        }
    }

    // CADシステムの状態情報
    public class SxInf
    {
    }

    // レイヤ情報
    public class SxInfLayer
    {
        public int no;
        public string name;
    }

    // ウィンドウ情報(vs:2次元、wf:3次元)
    public class SxInfWindow
    {
        public object vs;
        public object wf;
    }

    public class SxSys
    {
        static bool linked = false;
        internal static List<SxModel> models = new List<SxModel>();
        internal static SxModel active;

        // 連携の初期化
        public static void init(int port)
        {
            linked = true;
        }

        // 初期化前の呼び出しはエラー
        internal static void Check()
        {
            if (!linked)
            {
                throw new SxException(".NET連携が初期化されていません。", -1);
            }
        }

        // アクティブな図面(無ければエラー)
        static SxModel Active()
        {
            Check();
            if (active == null)
            {
                throw new SxException("図面が開かれていません。", -2);
            }
            return active;
        }

        public static SxInf getInf()
        {
            Check();
            return new SxInf();
        }

        public static SxInfLayer[] getInfLayer()
        {
            return Active().layers.Select(kvp => new SxInfLayer { no = kvp.Key, name = kvp.Value }).ToArray();
        }

        // レイヤ名変更(画面が無いので標準出力に書く)
        public static void setLayerName(int no, string name)
        {
            SxModel model = Active();
            Console.WriteLine(model.name + " レイヤ" + no + ": " + model.layers[no] + " → " + name);
            model.layers[no] = name;
        }
    }

    public class SxFileModel
    {
        string dir;
        string fileName;

        public SxFileModel(string dir, string fileName)
        {
            this.dir = dir;
            this.fileName = fileName;
        }

        public string getDir()
        {
            return dir;
        }

        public string getFileNameNoExt()
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        // 図面を読み込み、開いた図面をアクティブにする
        public SxModel open(bool readOnly)
        {
            SxSys.Check();
            string path = Path.Combine(dir, fileName);
            if (!File.Exists(path))
            {
                throw new SxException("図面がありません。[" + path + "]", -3);
            }
            SxModel model = new SxModel { dir = dir, name = getFileNameNoExt() };
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] cols = line.Split('\t');
                if (cols.Length > 1)
                {
                    model.layers[int.Parse(cols[0])] = cols[1];
                }
            }
            SxSys.models.Add(model);
            model.setActive();
            return model;
        }
    }

    public class SxModel
    {
        internal string dir;
        internal string name;
        internal SortedDictionary<int, string> layers = new SortedDictionary<int, string>();

        // 開いている図面を返す(無ければnull)
        public static SxModel getModel(string dir, string nameNoExt)
        {
            SxSys.Check();
            return SxSys.models.FirstOrDefault(m => m.dir == dir && m.name == nameNoExt);
        }

        public void setActive()
        {
            SxSys.active = this;
        }
    }

    public class SxWindow
    {
        SxModel model;

        // アクティブな図面のウィンドウ(無ければnull)
        public static SxWindow getActive()
        {
            SxSys.Check();
            return SxSys.active == null ? null : new SxWindow { model = SxSys.active };
        }

        // 代役の図面は3次元で表示する
        public SxInfWindow getInf()
        {
            return new SxInfWindow { wf = model };
        }
    }
}
