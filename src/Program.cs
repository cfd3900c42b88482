/*
 * Entry point. It shows and disposes a hidden Form1 once, then uses a named mutex to allow a
 * single instance, checks that ICADDIR is set, stores it in envi and runs Form1. A second instance
 * brings the other processes with the same name to the front and exits.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using sxnet;
using Microsoft.VisualBasic; //二重起動時の既存ウィンドウのアクティブ化で使用


namespace ATversiondown
{
    internal static class Program
    {
        public static string envi;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            //初期設定(アプリケーションの有効化)
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //Formの初期化(表示処理しないと二回目以降は動かない)
            Form1 dummy = new Form1();
            // The warm-up form is minimised so it is not seen while it is shown and hidden.
            dummy.WindowState = FormWindowState.Minimized;
            dummy.Show();
            dummy.Hide();
            dummy.Dispose();

            //アプリケーションの多重起動チェックの開始
            bool createdNew;
            // createdNew is true only for the first instance, which then owns the mutex.
            Mutex mutex = new Mutex(true, "ATversiondown.exe", out createdNew);

            try
            {
                //多重起動の判定
                if (createdNew == false)
                {
                    //他のプロセスを取得する
                    Process currentProcess = Process.GetCurrentProcess();
                    // Every other process with this executable's name is activated, not just one.
                    Process[] ps = Process.GetProcessesByName(currentProcess.ProcessName);

                    //プロセスを捜査してウィンドウが前面に出す
                    ps.Where(p => p.Id != currentProcess.Id)
                        .ToList()
                        .ForEach(p => Interaction.AppActivate(p.Id));

                    //二重起動防止用のMutexの後始末
                    mutex.Close();
                    //プログラムの終了
                    return;
                }

                //CADがインストールされていない場合は処理終了
                if (ICADcommon.GetEnvi() == "")
                {
                    return;
                }
                envi = ICADcommon.GetEnvi();

                //初期化実行
                Application.Run(new Form1());

            }
            catch (SxException sxe) //SXNET連携におけるエラーハンドリング
            {
                MsgShow.Err(sxe.Message);
            }
            finally
            {
                // ReleaseMutex is called only when this instance owns the mutex, since releasing a
                // mutex it does not own throws.
                if (createdNew)
                {
                    mutex.ReleaseMutex();
                }
                mutex.Close();
            }
        }
    }
}
