/*
 * Appends timestamped lines to a daily log file named after the entry assembly. The constructor
 * builds the path and prepares an unstarted thread. writeLog opens the writer on demand, records
 * the write time, writes one line and starts or replaces that thread if it is not running. The
 * thread closes the writer and sets it to null once WAIT_SECOND seconds pass with no write, so the
 * next write reopens the file in append mode. Every method catches its exceptions and does not
 * rethrow them.
 */
using System;
using System.IO;

namespace NorriTo
{
    /// <summary>
    /// この列挙型はログレベルを示します
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// Values rise with severity from 0, and writeLog compares them numerically, so a message
        /// passes when its level is at or above the configured one.
        /// </summary>
        NO = 0,
        LOG,
        INFOMATION,
        WARNING,
        ERROR,
        CRITICAL,
    }

    /// <summary>
    /// ログを出力するクラスです 
    /// </summary>
    internal class clsLogger
    {
        #region --- 宣言部 ---

        /// <summary>
        /// ロガーを閉じるまでの間隔を格納する 
        /// </summary>
        private const int WAIT_SECOND = 5;

        /// <summary>
        /// Null whenever no file is open; writeLog assigns it and the closing thread clears it.
        /// </summary>
        private System.IO.StreamWriter gswLogFile = null;
        /// <summary>
        /// Holds the folder string, then the assembly name without extension, then an eight-digit
        /// yyyyMMdd date, then ".log". For example, a folder ending in a separator and app.exe give
        /// that folder plus "app", the date and ".log".
        /// </summary>
        private string gsLogPath = "";
        private string gsModuleName = "";
        private LogLevel gLogLevel;

        // 最後の書き込み時刻を保存します。最後の書き込みから指定時間後にファイルを閉じます。
        private DateTime gdtLastWriteDateTime = DateTime.Now;
        /// <summary>
        /// Created unstarted by the constructor; writeLog starts it, or replaces it after it has
        /// ended.
        /// </summary>
        private System.Threading.Thread gthreadFileClose = null;

        #endregion 

        #region --- メソッド群 ---

        /// <summary>
        /// ログを書き込みます
        /// </summary>
        /// <param name="logLevel">書き込むログのレベルを指定します</param>
        /// <param name="sFormat">書き込むログの書式を指定します</param>
        /// <param name="objLogArg">書き込むログの可変リストを指定します</param>
        /// <remarks>
        /// 理由 :　書き込み処理を一つにすると見通しが悪いので別メソッドとして作成
        /// 場所 :　関数の最後
        /// </remarks>
        public void writeLog(LogLevel logLevel, String sFormat, params object[] objLogArg)
        {
            try
            {
                // With gLogLevel at WARNING (3), an INFOMATION (2) message returns here and is not
                // written.
                if (logLevel < gLogLevel)
                {
                    return;
                }

                if (gswLogFile == null)
                {
                    // Opens in append mode with UTF-16 encoding, so a writer reopened after the
                    // closing thread has run continues the same file.
                    gswLogFile = new System.IO.StreamWriter(gsLogPath, true, System.Text.Encoding.Unicode);
                }

                // Updated before writing so that a sleeping closing thread sees the new activity
                // and keeps the file open.
                gdtLastWriteDateTime = System.DateTime.Now;

                //ログレベルに合わせた文を作成します
                switch (logLevel)
                {
                    case LogLevel.LOG:
                        // The line holds the local date and time in the current culture, a dot,
                        // the milliseconds padded to three digits (7 becomes "007"), then " : "
                        // and the formatted message; LOG lines carry no level tag.
                        gswLogFile.WriteLine(DateTime.Now.ToString() + "." + string.Format("{0:D3}", DateTime.Now.Millisecond) + " : " + string.Format(sFormat, objLogArg));
                        break;

                    case LogLevel.INFOMATION:
                        gswLogFile.WriteLine(DateTime.Now.ToString() + "." + string.Format("{0:D3}", DateTime.Now.Millisecond) + " : INFO     : " + string.Format(sFormat, objLogArg));
                        break;

                    case LogLevel.WARNING:
                        gswLogFile.WriteLine(DateTime.Now.ToString() + "." + string.Format("{0:D3}", DateTime.Now.Millisecond) + " : WARNING  : " + string.Format(sFormat, objLogArg));
                        break;

                    case LogLevel.ERROR:
                        gswLogFile.WriteLine(DateTime.Now.ToString() + "." + string.Format("{0:D3}", DateTime.Now.Millisecond) + " : ERROR    : " + string.Format(sFormat, objLogArg));
                        break;

                    case LogLevel.CRITICAL:
                        gswLogFile.WriteLine(DateTime.Now.ToString() + "." + string.Format("{0:D3}", DateTime.Now.Millisecond) + " : CRITICAL : " + string.Format(sFormat, objLogArg));
                        break;
                }

                // ファイルのクローズ用のスレッドが走っていない (フラッシュしていない) 場合、
                // スレッドを開始またはリスタートします
                if (!gthreadFileClose.IsAlive)
                {
                    // A thread that has already ended cannot be started again, so only an
                    // unstarted one is reused and any other is replaced by a new thread.
                    if (gthreadFileClose.ThreadState == System.Threading.ThreadState.Unstarted)
                    {
                        gthreadFileClose.Start();
                    }
                    else
                    {
                        gthreadFileClose = new System.Threading.Thread(new System.Threading.ThreadStart(threadFileCloseProc));
                        gthreadFileClose.Start();
                    }
                }
            }
            catch (Exception) // 例外発生
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            }
        }
        /// <summary>
        /// ログレベルを変更します
        /// </summary>
        /// <param name="NewLevel">変更先のログレベルを指定します</param>
        /// <remarks>
        /// 理由 :　単純な処理なので見通しをよくするためにメソッドにしていないが、例外処理が必要なので別メソッドとして作成
        /// 場所 :　ログレベルを変更するとき
        /// </remarks>
        public void setLogLevel(LogLevel NewLevel)
        {
            try
            {
                // ログレベルを変更する
                gLogLevel = NewLevel;
            }
            catch (Exception) // 例外発生
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region --- 内部的に使用するメソッド群 ---

        /// <summary>
        /// コンストラクタです
        /// </summary>
        /// <param name="sOutputFolder">書き込み先のフォルダを指定します</param>
        /// <param name="NewLogLevel">初期ログレベルを指定します</param>
        /// <remarks>
        /// 理由 :　字数を減らすため、複数呼ばれないためコンストラクタに処理を担わせた
        /// 場所 :　クラス新期時
        /// </remarks>
        public clsLogger(string sOutputFolder, LogLevel NewLogLevel)
        {
            // 異常処理ルーチンの開始
            try
            {
                if (Directory.Exists(sOutputFolder) == false) // 対象フォルダが存在しない
                {
                    // Returns before the path and the thread are set, so both keep their initial
                    // values.
                    setLogLevel(LogLevel.NO);
                    return; // ログが出力できないのでフォルダ作成を行わず、処理終了
                }

                // 出力ファイルのパスを作成

                System.Reflection.Assembly objAssembly = System.Reflection.Assembly.GetEntryAssembly();
                gsModuleName = Path.GetFileName(objAssembly.Location);
                // The date is fixed when the logger is built, so this instance keeps writing to
                // the same file afterwards.
                gsLogPath = sOutputFolder + Path.GetFileNameWithoutExtension(gsModuleName) + DateTime.Now.ToString("yyyyMMdd") + ".log";

                // ログレベルを変更する
                setLogLevel(NewLogLevel);

                // スレッドを準備します。実際にスレッドが走るのは最初にログの書き込みがあってから
                gthreadFileClose = new System.Threading.Thread(new System.Threading.ThreadStart(threadFileCloseProc));
            }
            catch (Exception) // 例外発生
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            }
        }

        /// <summary>
        /// デストラクタです
        /// </summary>
        ~clsLogger()
        {
            // 異常処理ルーチンの開始
            try
            {
                if (gthreadFileClose != null)
                {
                    if (gthreadFileClose.IsAlive)
                    {
                        // Stops the closing thread first, so that it cannot use the writer while
                        // it is being closed below.
                        gthreadFileClose.Abort();
                    }
                }

                gthreadFileClose = null;

                if (gswLogFile != null)
                {
                    gswLogFile.Close();
                }
            }
            catch (Exception) // 例外発生
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            }
        }

        /// <summary>
        /// ログファイルを指定時間後に保存してクローズするスレッドに関する処理を行います
        /// </summary>
        /// <remarks>
        /// 理由 :　ログ書き込み時に何回もログを書き込めるようにロガーの保存　
        /// 場所 :　常時
        /// </remarks>
        private void threadFileCloseProc()
        {
            try
            {
                DateTime dtNow;
                // Sleeps WAIT_SECOND seconds per pass and exits once the time is later than the
                // last write plus WAIT_SECOND. With a write at t=0, the check at t=5 gives 5 <= 5
                // and the loop continues; at t=10 it exits and the file is closed.
                do
                {
                    // Ends the thread without closing anything when the writer is already gone.
                    if (gswLogFile == null)
                    {
                        return;
                    }

                    // 指定時間スレッドを待機します
                    System.Threading.Thread.Sleep(WAIT_SECOND * 1000);

                    // 最後の書き込みから指定時間が経過していたらファイルを閉じる
                    dtNow = System.DateTime.Now;

                }
                while (dtNow.CompareTo(gdtLastWriteDateTime.AddSeconds((double)WAIT_SECOND)) <= 0);

                gswLogFile.Close();
                // Setting null makes the next writeLog reopen the file.
                gswLogFile = null; // 閉じたらフラグを無効化しておく
            }
            catch (Exception) // 例外発生
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
            }
        }
        #endregion
    }
}
