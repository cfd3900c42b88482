/*
 * Static helpers for the sxnet CAD link: looking up the install path, connecting, checking the
 * active view, moving layer names in and out, and cleaning or shortening text for the CAD system.
 * Errors show a MsgShow.Err dialog and are returned to callers as an empty string or -1 rather
 * than thrown. LayerInfDict is shared across the process, and GetLayerInfDict fills it but never
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using sxnet;
using System.Runtime.InteropServices;

namespace ATversiondown
{
    class ICADcommon
    {
        /// <summary>
        /// Maps layer number to layer name. Entries read again overwrite earlier ones, and layers
        /// no longer present keep their old entries.
        /// </summary>
        public static Dictionary<int, string> LayerInfDict = new Dictionary<int, string>();

        #region Public Methods

        /// <summary>
        /// An empty return means the CAD system is not installed, and the error dialog has already
        /// been shown.
        /// </summary>
        public static string GetEnvi()
        {
            string iCADdir = System.Environment.GetEnvironmentVariable("ICADDIR");
            if (string.IsNullOrEmpty(iCADdir))
            {
                MsgShow.Err("iCADがインストールされていません。");
                return "";
            }
            return iCADdir;
        }

        /// <summary>
        /// Returns 0 if the active window's info has vs set (dim 2) or wf set (dim 3), and -1
        /// otherwise. Any other dim is reported only on the console, with no dialog.
        /// </summary>
        public static int CheckDim(int dim)
        {
            try
            {
                //ウィンドウがアクティブかどうか
                SxWindow win = SxWindow.getActive();
                if (win == null)
                {
                    MsgShow.Err("ウィンドウが開かれていません。");
                    return -1;
                }
                //次元の判定
                if (dim == 2)
                {
                    if (win.getInf().vs == null)
                    {
                        MsgShow.Err("2次元をアクティブにしてください。");
                        return -1;
                    }
                    return 0;
                }
                else if (dim == 3)
                {
                    if (win.getInf().wf == null)
                    {
                        MsgShow.Err("3次元をアクティブにしてください。");
                        return -1;
                    }
                    return 0;
                }
                else
                {
                    Console.WriteLine("有効な次元を入力してください");
                    return -1;
                }
            }
            catch (SxException e)
            {
                MsgShow.Err("エラーが発生しました。[" + e.Message + "]");
                return -1;
            }
        }

        // CADとの接続
        public static int SxInit(int port)
        {
            //CADとの接続
            try
            {
                // An SxException is reported as a failure to set up the link and any other
                // exception as a failed connection. Both return -1.
                SxSys.init(port);
            }
            catch (SxException e)
            {
                MsgShow.Err(".NET連携の初期化に失敗しました。\n(" + e.Message + ")");
                return -1;
            }
            catch (Exception e)
            {
                MsgShow.Err("CADとの接続に失敗しました。\n(" + e.Message + ")");
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Reads every layer from the CAD system into LayerInfDict.
        /// </summary>
        public static void GetLayerInfDict()
        {
            //レイヤ情報
            foreach (SxInfLayer value in SxSys.getInfLayer())
            {
                // Layers with an empty name are skipped, so any earlier value under that number
                // stays.
                if (value.name != "")
                {
                    LayerInfDict[value.no] = value.name;
                }

            }
        }

        // レイヤー名リストをレイヤ名辞書に追加
        public static void SetLayerNameDict(Dictionary<int, string> LayerNameDict)
        {
            // 新しいレイヤ名から新規レイヤを作成する
            foreach (KeyValuePair<int, string> kvp in LayerNameDict)
            {
                string layname;
                if (LayerNameDict.TryGetValue(kvp.Key, out layname))
                {
                    // Only non-empty names are sent to the CAD system.
                    if(layname != "")
                    {
                        SxSys.setLayerName(kvp.Key, layname);
                    }
                }
            }
        }


        // 禁止文字除去
        public static string DeleteKinsiMoji(string str)
        {
            //空白(半角・全角)
            string _result = Regex.Replace(str, @"\s", "");

            //全角文字
            string _strHankaku = Regex.Replace(_result, @"[^\x01-\x7E]", "");
            //禁則文字[-#@.+&%()［］_{}a-zA-Z0-9]
            string _strKinsi = Regex.Replace(_strHankaku, @"[-#@.+&%()［］_{}a-zA-Z0-9]", "");
            //禁則文字除去文字列
            return new string(_result.Where(c => _strKinsi.IndexOf(c) < 0).ToArray());
        }


        // 半角カット
        public static string CutTextLength(string str, int len)
        {
            //バイト数の取得
            Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
            // Length is measured in Shift_JIS bytes, so a double-byte character counts as two.
            int ByteCount = sjisEnc.GetByteCount(str);

            //データ無し判定
            if (len < 1 || str.Length < 1)
            {
                // A len below 1 or an empty string is returned unchanged.
                return str;
            }

            //指定バイト数以下判定
            if (ByteCount <= len)
            {
                return str;
            }

            // カット
            byte[] bytes = sjisEnc.GetBytes(str);

            //切った文字列の最後の文字が半角か全角かチェック
            //全角の場合は1バイト少ないデータを出力する
            if (sjisEnc.GetString(bytes, 0, len).EndsWith("・"))
            {
                // When the first len bytes decode to text ending in ・, one byte fewer is taken.
                // For example, len 5 over such a prefix returns the first 4 bytes.
                return sjisEnc.GetString(bytes, 0, len - 1);
            }
            else
            {
                return sjisEnc.GetString(bytes, 0, len);
            }
        }

        #endregion
    }
}
