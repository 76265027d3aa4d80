/*
 * Runs as a hidden, top-most host form that works with the f_footmarkHook.dll hook library and
 * keeps one folder-list form per tracked dialog in the shared folderListManager array. The
 * constructor passes the form's handle to StartHook, posts itself an IDM_SETTING WM_COMMAND,
 * builds the icon list and installs a keyboard hook. HandleCreated publishes the handle in
 * Program.hFolderList and re-reports it through UpdateHook, and HandleDestroyed clears it. A timer
 * tick drops entries whose dialog window is gone and shows or hides the list forms based on the
 * foreground window. FormClosing tears down the list forms and the keyboard hook, and FormClosed
 * calls EndHook.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Runtime.InteropServices;

namespace f_footmark
{
	public partial class frmFolderList : Form
	{
        /// <summary>
        /// Smallest width and height, in pixels, for a folder-list window.
        /// </summary>
        public const int FLW_MIN_WIDTH = 100;
        public const int FLW_MIN_HEIGHT = 50;

        #region dll定義
        /// <summary>
        /// Native entry points in f_footmarkHook.dll; each takes or returns raw window handles, and
        /// the IntPtr.Zero second argument is the one passed in this file.
        /// </summary>
        [DllImport("f_footmarkHook.dll")]
        private static extern Int32 StartHook(IntPtr hwndHost, IntPtr h64bitWnd);

        [DllImport("f_footmarkHook.dll")]
        private static extern Boolean UpdateHook(IntPtr hwndHost, IntPtr h64bitWnd);

        [DllImport("f_footmarkHook.dll")]
        private static extern Boolean EndHook(IntPtr hwndHost);

        [DllImport("f_footmarkHook.dll")]
        private static extern Boolean RequestBrowserUrl(IntPtr hwnd);

        [DllImport("f_footmarkHook.dll")]
        private static extern Boolean GetDlgFileName(IntPtr hwnd);

        [DllImport("f_footmarkHook.dll")]
        private static extern int GetShortCutLinkPath();
        #endregion

        private const string FF_DLL = "FF_DLL";
        private const int COPYDATA_MIN_BYTE = 6;

        #region dlgステータス
        /// <summary>
        /// Status codes are grouped by tens: 0–2 dialog lifecycle, 12–14 dialog events, 20s URL,
        /// 30s move result, 41 file-name window, 51 size, 61 ignore, 70s candidate window, 80s
        /// right clicks, 99 destroy.
        /// </summary>
        public const int DIALOG_STATUS_CREATE = 0;
        public const int DIALOG_STATUS_OK = 1;
        public const int DIALOG_STATUS_CANCEL = 2;
        public const int DIALOG_STATUS_POPUP = 12;
        public const int DIALOG_STATUS_FOLDER_CHANGE = 13;
        public const int DIALOG_STATUS_ACTIVE = 14;
        public const int DIALOG_STATUS_URL = 20;
        public const int DIALOG_STATUS_GET_URL = 21;
        public const int DIALOG_STATUS_MOVE_SUCCESS = 30;
        public const int DIALOG_STATUS_MOVE_ERROR = 31;
        public const int DIALOG_STATUS_DLG_FILENAME_WND = 41;
        public const int DIALOG_STATUS_DLG_SIZE = 51;
        public const int DIALOG_STATUS_IGNORE = 61;
        public const int DIALOG_STATUS_CANDIDATE_OPEN = 71;
        public const int DIALOG_STATUS_CANDIDATE_CLOSE = 72;
        public const int DIALOG_STATUS_RBUTTON_CLICK = 80;
        public const int DIALOG_STATUS_OK_RBUTTON_CLICK = 81;
        public const int DIALOG_STATUS_DESTROY = 99;
        #endregion

        #region メニューコマンド
        public const uint IDM_SETTING_REGIST = 0;
        public const uint IDM_SETTING_CLEAR = 1;
        #endregion

        #region アプリフラグ
        /// <summary>
        /// Per-program flags: no URL capture, URL capture, or ignore the program.
        /// </summary>
        public const uint PROGRAM_NO_URL = 0;
        public const uint PROGRAM_GET_URL = 1;
        public const uint PROGRAM_IGNORE = 2;
        #endregion

        #region iniファイル項目
        public const uint IDM_SETTING_INIT_IGNORE_URL = 0;
        public const uint IDM_SETTING_IME_OPACITY = 1;
        public const uint IDM_SETTING_CHILD_FLW = 2;
        #endregion

        #region プログラムタイプ
        /// <summary>
        /// Program-type codes; the tens digit groups a product family and the units digit tells
        /// versions apart, as in 40–44 for Word.
        /// </summary>
        public const int PRG_TYPE_NORMAL_DLG = 0;
        public const int PRG_TYPE_UNKNOWN_DLG = 9;
        public const int PRG_TYPE_FIREFOX = 10;
        public const int PRG_TYPE_OPERA = 11;
        public const int PRG_TYPE_CHROME = 12;
        public const int PRG_TYPE_OFFICE = 20;
        public const int PRG_TYPE_EXCEL = 30;
        public const int PRG_TYPE_WORD_2000 = 40;
        public const int PRG_TYPE_WORD_2002 = 41;
        public const int PRG_TYPE_WORD_2003 = 42;
        public const int PRG_TYPE_WORD_2007 = 43;
        public const int PRG_TYPE_WORD_2010 = 44;
        public const int PRG_TYPE_ACCESS = 50;
        public const int PRG_TYPE_OUTLOOK = 60;
        public const int PRG_TYPE_VS2005 = 70;
        #endregion

        // 親ダイアログClass定義
        public const string CN_DLG_32770 = "#32770";
        /// <summary>
        /// Window class the timer tick checks for; while a window of this class is in the
        /// foreground, the tick leaves every list form's visibility unchanged.
        /// </summary>
        public const string CN_TASK_SWITCHER = "TaskSwitcherWnd";

        // openoffice ダイアログClass定義 
        private const string OPEN_OFFICE_CLASS = "SALFRAME";

        // openoffice ダイアログEXE定義 
        private const string OPEN_OFFICE_EXE = "soffice.bin";

        /// <summary>
        /// Polling timer whose tick both stops and restarts itself: it disables itself when no
        /// dialog is tracked and re-enables itself otherwise.
        /// </summary>
        public System.Windows.Forms.Timer timerActiveCheck;
        private System.ComponentModel.IContainer components;

        #region message command define

        // transfer COPY_DATA message command
        public const int IDM_SHOW = 1;
        /// <summary>
        /// Commands that arrive in a copy-data message; the values are not contiguous, so a new
        /// command needs a value not already in the list.
        /// </summary>
        public const int IDM_STATUS = 3;
        public const int IDM_MOVE_FOLDER = 4;
        public const int IDM_SETTING = 5;
        public const int IDM_DISPLAY_CHANGE = 6;
        public const int IDM_REGIST_FOLDER = 7;
        public const int IDM_GET_URL = 8;
        public const int IDM_REQUEST_URL = 9;
        public const int IDM_OFFICE_FOLDER_CHANGE = 11;
        public const int IDM_OFFICE_FOLDER_MOVE = 13;
        public const int IDM_OFFICE_RESTORE_FILENAME = 12;
        public const int IDM_PROGRAM_WND_TOPMOST = 14;
        public const int IDM_FORM_MOVE = 20;
        public const int IDM_IGNORE_PROGRAM = 30;
        public const int IDM_SETTING_INIT = 40;
        public const int IDM_ENABLE_PROGRAM = 50;
        public const int IDM_BALLOON_MESSAGE = 90;
        public const int IDM_SHOW_HELP = 100;

        // thread & post message command
        public const int IDM_EXPLORER_OPEN = 10000;
        /// <summary>
        /// These commands sit far above the others (10000, 11000, 90000) so they cannot clash with
        /// the copy-data and posted-command ranges.
        /// </summary>
        public const int IDM_ICON_FLASH = 11000;
        public const int IDM_APP_EXIT = 90000;

        // post message command
        public const int IDM_FLW_PARTS_INIT = 4000;
        public const int IDM_DIALOG_INIT = 4001;
        public const int IDM_FLW_SHOW = 4100;
        public const int IDM_FLW_SHOW_FOCUS = 4101;
        public const int IDM_FLW_HIDE = 4200;
        public const int IDM_DIALOG_MOVE = 5000;
        public const int IDM_DIALOG_SIZE = 5001;
        public const int IDM_FLW_BASE_MOVE = 5002;
        public const int IDM_FLW_BASE_SIZE = 5003;
        public const int IDM_FLW_ACTIVE = 5010;
        public const int IDM_SETTING_UPDATE = 5020;
        public const int IDM_UPDATE_LIST = 5030;
        public const int IDM_DIALOG_MENU = 5040;
        public const int IDM_DIALOG_MENU_KEY = 5041;
        public const int IDM_POPUP_MESSAGE = 5050;
        public const int IDM_GET_URL_MESSAGE = 5060;
        /// <summary>
        /// Mode values for a display change (normal, show, hide). They overlap numerically with the
        /// command codes, so they belong in a separate field.
        /// </summary>
        public const int DISPLAY_CHANGE_NORMAL = 0;
        public const int DISPLAY_CHANGE_SHOW = 1;
        public const int DISPLAY_CHANGE_HIDE = 2;


        // post message command at X64
        public const int IDM_X64_HANDLE_REQUEST = 20000;
        public const int IDM_X64_HANDLE_RESPONSE = 20001;
        public const int IDM_X64_HANDLE_UPDATE = 20002;
        public const int IDM_X64_RUN = 20003;

        #endregion
        #region フォーム一覧フィルター
        /// <summary>
        /// Filters that choose which entries the form list shows, by program path, URL, or neither.
        /// </summary>
        public const int LIST_FILTER_PRG_PATH = 0;
        public const int LIST_FILTER_PRG_URL = 1;
        public const int LIST_FILTER_URL = 2;
        public const int LIST_FILTER_ALL = 3;
        public const int LIST_FILTER_NO_URL = 4;
        #endregion

        #region フォルダー一覧タイプ
        /// <summary>
        /// Folder-list entry types; 9 is kept apart from the contiguous 0–4 range.
        /// </summary>
        public const int FOLDER_TYPE_LOCAL = 0;     // 通常フォルダ
        public const int FOLDER_TYPE_IGNORE = 1;    // 除外フォルダ
        public const int FOLDER_TYPE_THUMB = 2;     // サムネイル設定
        public const int FOLDER_TYPE_SPECIAL = 3;   // コントロールパネル設定
        public const int FOLDER_TYPE_GROUP = 4;     // 日付グループ
        public const int FOLDER_TYPE_FAVORITE = 9;  // お気に入り
        #endregion

        #region リスト日付グループ
        public const int SELECT_GROUP_DATE_TODAY = 0;		// 選択日付:本日
        public const int SELECT_GROUP_DATE_YESTERDAY = 1;	// 選択日付:昨日
        public const int SELECT_GROUP_DATE_WEEK = 2;		// 選択日付:今週
        public const int SELECT_GROUP_DATE_MONTH = 3;		// 選択日付:今月
        public const int SELECT_GROUP_DATE_OLD = 4;			// 選択日付:以前
        public const int SELECT_GROUP_DATE_FAVORITE = 5;	// 選択日付:日付表示無
        #endregion

        #region フォーム一覧カラム表示定義有(iniファイル連動)
        /// <summary>
        /// Column indexes tied to ini-file column settings; -1 marks the initial, not-yet-chosen
        /// state.
        /// </summary>
        public const int COLUMN_ITEM_PATH = 0;
        public const int COLUMN_ITEM_FOLDER = 1;
        public const int COLUMN_ITEM_DATE = 2;
        public const int COLUMN_ITEM_URL = 3;
        public const int COLUMN_ITEM_ORDER = 4;
        public const int COLUMN_ITEM_MATCH = 5;
        public const int COLUMN_ITEM_FOLDER_MATCH = 6;
        public const int COLUMN_ITEM_INIT = -1;
        #endregion

        // 呼出元がForm.openFileDialogボタン押下後の場合、
        // 開始する時間分のインターバルは避ける期間
        private const int BEFORE_INTERVAL_TIME = 5;

        // サムネイル作成中断用コールバック
        private static Image.GetThumbnailImageAbort thumbnailAbortCallback;

        /// <summary>
        /// Disposing the components container also disposes timerActiveCheck, because
        /// InitializeComponent created the timer inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
            // components is null only if InitializeComponent never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a top-most window that is left out of the taskbar, has no control box,
        /// and is placed manually. KeyPreview is on, and the timer and both close events are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerActiveCheck = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerActiveCheck
            // 
            this.timerActiveCheck.Tick += new System.EventHandler(this.timerActiveCheck_Tick);
            // 
            // frmFolderList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 89);
            this.ControlBox = false;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(100, 27);
            this.Name = "frmFolderList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "フォルダの足あと";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFolderList_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFolderList_FormClosing);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Class constractor.
        /// </summary>
        public frmFolderList()
        {
            // Must run first so timerActiveCheck and components exist before any later step.
            InitializeComponent();

            // Reading this.Handle for StartHook creates the window handle if it does not yet
            // exist. That raises HandleCreated, so the handler subscribed just above sets
            // Program.hFolderList and calls UpdateHook before StartHook returns. Because
            // IDM_SETTING is posted rather than sent, settings are read only after a message loop
            // is pumping.
            try
            {
                // add user code begin
                this.SuspendLayout();

                // メイン画面起動時はマウスフック処理スキップ
                bSettingComplate = false;

                // アプリ起動時のウィンドウハンドル状態監視
                this.HandleCreated += new EventHandler(frmFolderList_HandleCreated);

                // アプリ終了時のウィンドウハンドル状態監視
                this.HandleDestroyed += new EventHandler(frmFolderList_HandleDestroyed);

                // application icon
                this.Icon = MainResource.f_footmark;

                // DLLのフック開始
                Int32 uRet = StartHook(this.Handle, System.IntPtr.Zero);
                // A non-zero return from StartHook counts as failure; the error code is shown to
                // the user and construction continues.
                if (uRet != 0)
                {
                    // The user is told to exit and restart, and the message includes the numeric
                    // code returned by StartHook.
                    string msg = "DLLの初期化に失敗しました。" + Environment.NewLine +
                                 "フォルダの足あとを終了し、再起動してください。" + Environment.NewLine + Environment.NewLine +
                                 "エラーコード(" + uRet + ")";
                    MessageBox.Show(msg, "フォルダの足あと", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }

                // 設定読込み要求 (WM_COMMAND)
                clsWinAPI.PostMessage(this.Handle, clsWinAPI.WM_COMMAND, IDM_SETTING, 0);

                // フォーム一覧初期化
                InitIconList();

                // キーボードフック起動
                pKeyboardHookID = InitKeyboardHook(procKeyboardLowLevel);

                // add user code end
                this.ResumeLayout(false);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
                // Rethrows with the original stack, so any startup failure reaches whoever creates
                // the form.
                throw;
            }
        }

        /// <summary>
        /// アプリ起動時のウィンドウハンドル状態監視
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFolderList_HandleCreated(object sender, EventArgs e)
        {
            // HandleCreated can fire again if the window handle is recreated, so the stored handle
            // and the DLL's copy are refreshed each time. Exceptions are swallowed so a failed
            // notification never aborts handle creation.
            try
            {
                // フォーム一覧のハンドル保存
                Program.hFolderList = this.Handle;

                // DLLへハンドル通知
                Boolean bRet = UpdateHook(this.Handle, System.IntPtr.Zero);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
            }
        }

        /// <summary>
        /// アプリ終了時のウィンドウハンドル状態監視
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFolderList_HandleDestroyed(object sender, EventArgs e)
        {
            try
            {
                // Zero tells readers of Program.hFolderList that no window currently exists for
                // this form.
                Program.hFolderList = System.IntPtr.Zero;
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
            }
        }

        /// <summary>
        /// フォーム終了処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFolderList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Teardown order: stop the registration thread, dismantle each list form, flag the
            // main exit, then remove the keyboard hook. EndHook is left to FormClosed.
            try
            {
                // OfficeFile 登録用スレッド停止
                if (threadOfficeRegist != null && threadOfficeRegist.IsAlive)
                {
                    // The thread is aborted only while it is still running; either way the
                    // reference is cleared afterwards.
                    threadOfficeRegist.Abort();
                }
                threadOfficeRegist = null;

                // フォーム一覧の破棄
                if (folderListManager.Length > 0)
                {
                    // Entries are not removed from folderListManager here; each one only has its
                    // list form closed and its reference set to null.
                    for (int index = 0; index < folderListManager.Length; index++)
                    {
                        if (folderListManager[index].fFolderListParts != null)
                        {
                            if (folderListManager[index].hFolderListBase != System.IntPtr.Zero)
                            {
                                // Both windows are detached from their parents first.
                                // DestroyWindow also destroys a window's children, so detaching
                                // keeps the WinForms parts window from being destroyed underneath
                                // its Form object before Close and Dispose run.
                                clsWinAPI.SetParent(folderListManager[index].fFolderListParts.Handle, System.IntPtr.Zero);
                                clsWinAPI.SetParent(folderListManager[index].hFolderListBase, System.IntPtr.Zero);
                                // Show command 0 is SW_HIDE, so the base window is hidden before
                                // it is destroyed.
                                clsWinAPI.ShowWindow(folderListManager[index].hFolderListBase, 0);
                                clsWinAPI.DestroyWindow(folderListManager[index].hFolderListBase);
                            }
                            folderListManager[index].fFolderListParts.Close();
                            folderListManager[index].fFolderListParts.Dispose();
                            // A null fFolderListParts is the marker that every other loop in this
                            // file checks before touching the form.
                            folderListManager[index].fFolderListParts = null;
                        }
                    }
                }

                // ユーザー操作以外での終了はメイン画面も終了
                if (e.CloseReason != CloseReason.UserClosing)
                {
                    // Any close reason other than UserClosing, such as WindowsShutDown or
                    // ApplicationExitCall, sets Program.bExitMain. A user close leaves the flag as
                    // it is.
                    Program.bExitMain = true;
                }

                // キーボードフック解除
                if (pKeyboardHookID != System.IntPtr.Zero)
                {
                    // pKeyboardHookID is the value InitKeyboardHook returned in the constructor;
                    // zero means there is nothing to remove.
                    clsWinAPI.UnhookWindowsHookEx(pKeyboardHookID);
                }
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
            }
        }

        /// <summary>
        /// フォーム終了後処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFolderList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The window handle is still valid during FormClosed, so EndHook receives the same
            // handle that StartHook was given.
            try
            {
                // DLLのフック終了
                Boolean bRet = EndHook(this.Handle);
            }
            catch (Exception ex)
            {
                StackTrace st = new StackTrace();
            }
        }

        /// <summary>
        /// ダイアログ状態監視タイマー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerActiveCheck_Tick(object sender, EventArgs e)
        {
            // Each tick runs two passes: first it prunes entries whose dialog has closed, then, if
            // needed, it matches the foreground window to an entry and posts show or hide
            // commands.
            try
            {
                // 監視対象無しの場合はタイマー停止
                if (folderListManager.Length <= 0)
                {
                    // The 5000 ms interval is stored so it applies the next time the timer is
                    // enabled.
                    timerActiveCheck.Enabled = false;
                    timerActiveCheck.Interval = 5000;
                    // The icon list is rebuilt only while no dialog is tracked, once it holds 1000
                    // or more images, so its growth is capped without disturbing any open list.
                    if (imageThumbIcon.Images.Count >= 1000)
                    {
                        InitIconList();
                    }
                    return;
                }

                // Assigning true while the timer is already enabled changes nothing.
                timerActiveCheck.Enabled = true;

                // 閉じられたダイアログのフォーム一覧を破棄
                bool bCheckActive = false;
                // count holds the live length and is decremented on each removal. For example,
                // with entries [A,B,C] and B's dialog gone at index 1, C shifts to index 1, count
                // becomes 2, and the array is resized to 2.
                for (int count = folderListManager.Length, index = 0; index < count; index++)
                {
                    // IsWindow returns 0 once hDialog no longer identifies an existing window,
                    // which is how a closed dialog is detected.
                    if (clsWinAPI.IsWindow(folderListManager[index].hDialog) == 0)
                    {
                        // The base window is cleaned up only if its handle is set and still valid.
                        if (folderListManager[index].hFolderListBase != System.IntPtr.Zero && clsWinAPI.IsWindow(folderListManager[index].hFolderListBase) != 0)
                        {
                            IntPtr hParent = clsWinAPI.GetParent(folderListManager[index].hFolderListBase);
                            // The base is destroyed only while it still has a parent, and the list
                            // form is detached first so DestroyWindow does not take the form's
                            // window with it.
                            if (hParent != System.IntPtr.Zero)
                            {
                                if (folderListManager[index].fFolderListParts != null)
                                {
                                    clsWinAPI.SetParent(folderListManager[index].fFolderListParts.Handle, System.IntPtr.Zero);
                                }
                                clsWinAPI.SetParent(folderListManager[index].hFolderListBase, System.IntPtr.Zero);
                                clsWinAPI.DestroyWindow(folderListManager[index].hFolderListBase);
                            }
                        }
                        if (folderListManager[index].fFolderListParts != null)
                        {
                            // bCloseDialog is set before Close is called, and the form is hidden
                            // first so it is not drawn during disposal.
                            folderListManager[index].fFolderListParts.Hide();
                            folderListManager[index].fFolderListParts.bCloseDialog = true;
                            folderListManager[index].fFolderListParts.Close();
                            folderListManager[index].fFolderListParts.Dispose();
                            folderListManager[index].fFolderListParts = null;
                        }
                        for (int move = index; move < count - 1; move++)
                        {
                            folderListManager[move] = folderListManager[move + 1];
                        }
                        count--;
                        Array.Resize<FolderListManager>(ref folderListManager, count);
                    }
                    else if (folderListManager[index].hFolderListBase == System.IntPtr.Zero)
                    {
                        // The foreground pass runs only if at least one surviving entry has no
                        // base window; entries with a base window are not part of it.
                        bCheckActive = true;
                    }
                }

                // アクティブなウィンドウに応じてフォーム一覧の表示切替
                if (bCheckActive)
                {
                    // -1 means no entry matched, so the loop below hides every visible list form.
                    int activeIndex = -1;
                    IntPtr hForeground = clsWinAPI.GetForegroundWindow();
                    if (hForeground != System.IntPtr.Zero)
                    {
                        StringBuilder className = new StringBuilder(256);
                        // Returning early keeps the current visibility while a window of class
                        // CN_TASK_SWITCHER is in the foreground.
                        if (clsWinAPI.GetClassName(hForeground, className, 256) > 0 && className.ToString().CompareTo(CN_TASK_SWITCHER) == 0)
                        {
                            return;
                        }
                        // An entry matches when the foreground window is its dialog, its list
                        // form, that form's context menu, or its URL message form.
                        for (int index = 0; index < folderListManager.Length; index++)
                        {
                            if (folderListManager[index].fFolderListParts != null)
                            {
                                if (folderListManager[index].hDialog == hForeground ||
                                    folderListManager[index].fFolderListParts.Handle == hForeground ||
                                    folderListManager[index].fFolderListParts.fContextMenu.Handle == hForeground)
                                {
                                    activeIndex = index;
                                    break;
                                }
                                if (folderListManager[index].fFolderListParts.fGetUrlMessage != null &&
                                    folderListManager[index].fFolderListParts.fGetUrlMessage.Handle == hForeground)
                                {
                                    activeIndex = index;
                                    break;
                                }
                            }
                            // These two shared forms are checked on the first iteration, so when
                            // either one is in the foreground, activeIndex becomes 0 whether or
                            // not entry 0 has a list form.
                            if (MainForm.fProgramInfo != null && MainForm.fProgramInfo.Handle == hForeground)
                            {
                                activeIndex = index;
                                break;
                            }
                            if (MainForm.fPopupMessage != null && MainForm.fPopupMessage.Handle == hForeground)
                            {
                                activeIndex = index;
                                break;
                            }
                        }
                    }

                    // Only one entry, activeIndex, can be shown; every other visible list form
                    // gets a hide command.
                    for (int index = 0; index < folderListManager.Length; index++)
                    {
                        if (folderListManager[index].fFolderListParts != null)
                        {
                            if (index == activeIndex)
                            {
                                // Entries whose own timerFolderList is running are left alone in
                                // this tick.
                                if (!folderListManager[index].fFolderListParts.timerFolderList.Enabled)
                                {
                                    if (!folderListManager[index].fFolderListParts.Visible)
                                    {
                                        // A hidden form is shown only if bFormShow is set and
                                        // bImeOpen is not.
                                        if (folderListManager[index].fFolderListParts.bFormShow && !folderListManager[index].fFolderListParts.bImeOpen)
                                        {
                                            // Posting WM_COMMAND, rather than
                                            // sending it, runs the show on the list form's own
                                            // message loop after this tick returns.
                                            clsWinAPI.PostMessage(folderListManager[index].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, IDM_FLW_SHOW, System.IntPtr.Zero);
                                        }
                                    }
                                    else if (folderListManager[index].fFolderListParts.bImeOpen && Program.settingData.bImeOpacityCtrl)
                                    {
                                        // A form that is already visible is hidden while bImeOpen
                                        // is set, but only when the bImeOpacityCtrl setting is on.
                                        clsWinAPI.PostMessage(folderListManager[index].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, IDM_FLW_HIDE, System.IntPtr.Zero);
                                    }
                                }
                            }
                            else if (folderListManager[index].fFolderListParts != null && folderListManager[index].fFolderListParts.Visible)
                            {
                                // The hide is posted rather than called directly, so it runs on
                                // the list form's own message loop.
                                clsWinAPI.PostMessage(folderListManager[index].fFolderListParts.Handle, clsWinAPI.WM_COMMAND, IDM_FLW_HIDE, System.IntPtr.Zero);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed so a single failing tick does not stop later ticks.
                StackTrace st = new StackTrace();
            }
        }
    }
}
