/*
 * Runs the application's hidden tray window: it owns the notification icon and its context menu,
 * and it receives the WM_COMMAND messages that other code posts to the handle kept in the static
 * hMainForm. InitTaskTrayMenu builds the menu once, and the static UpdateTaskTrayMenu refreshes it
 * from Program.sLastUseFolder, Program.sUseFolderHistory and Program.settingData. Every item
 * routes its click through MenuItemProc, which dispatches on the item's Tag. WndProc handles
 * numeric command codes that show balloon tips (with text passed through the static sBalloon
 * fields), open help pages, animate the icon, start and contact a 64-bit counterpart process, and
 * exit. On close, settings are saved and the 64-bit counterpart, if found by its window title, is
 * told to exit.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// フォルダの足あと メインFormクラス
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		#region "変数"

		/// <summary>
		/// メインFormのハンドル値
		/// </summary>
		public static IntPtr hMainForm = IntPtr.Zero;

		/// <summary>
		/// タスクトレイのアイコン点滅ステップ値
		/// </summary>
		public static int nIconFlashCounter = 0;
 
		/// <summary>
		/// 設定ダイアログのハンドル値
		/// </summary>
		public static IntPtr hSettingDialog = IntPtr.Zero;

		/// <summary>
		/// WEB更新チェックダイアログのハンドル値
		/// </summary>
		public static IntPtr hWebUpdateCheck = IntPtr.Zero;

		/// <summary>
		/// 関連付け修正のプログラムパス
		/// </summary>
		public static string sSettingProgramPath = "";

		/// <summary>
		/// URLルール修正のデフォルトURL
		/// </summary>
		public static string sSettingDefaultUrl = "";

		/// <summary>
		/// フォルダリストフォーム
		/// </summary>
		public static frmFolderList fFolderList = new frmFolderList();

		/// <summary>
		/// WEB更新チェックフォーム
		/// </summary>
		public static frmWebUpdateCheck fWebUpdateCheck = new frmWebUpdateCheck();

		/// <summary>
		/// プログラム情報フォーム
		/// </summary>
		public static frmProgramInfo fProgramInfo = null;

		/// <summary>
		/// 小窓メッセージフォーム
		/// </summary>
		public static frmPopupMessage fPopupMessage = new frmPopupMessage();

		/// <summary>
		/// メッセージ表示ダイアログの見出し値
		/// </summary>
		public static string sBalloonTitle = "";

		/// <summary>
		/// メッセージ表示ダイアログの表示文字列
		/// </summary>
		public static string sBalloonMessage = "";

		#endregion

		#region "定数"

		/// <summary>
		/// Icon codes carried in the lParam of the wParam-90 balloon command; WndProc maps 1, 2 and
		/// 3 to Info, Warning and Error, and maps 0 or any other value to no icon.
		/// </summary>
		public const int BALLOON_ICON_NONE = 0;
		public const int BALLOON_ICON_INFO = 1;
		public const int BALLOON_ICON_WARNING = 2;
		public const int BALLOON_ICON_ERROR = 3;

		/// <summary>
		/// Used in two ways: as the balloon display time in milliseconds passed to ShowBalloonTip,
		/// and as the wParam value that WndProc treats as a request to open the last used folder.
		/// </summary>
		public const int BALLOON_TIME = 10000;

		/// <summary>
		/// ヘルプHTMLファイルの頂点
		/// </summary>
		private const string HELP_HTML_TOP = "";
		/// <summary>
		/// ヘルプキーワードリストの頂点
		/// </summary>
		public const int HELP_KEYINDEX_TOP = 0;

		/// <summary>
		/// ヘルプHTMLファイル: フォルダリスト
		/// </summary>
		public const string HELP_HTML_FOLDER_LIST = "howto_FolderList_structure.htm";
		/// <summary>
		/// ヘルプキーワードリスト: フォルダリスト
		/// </summary>
		public const int HELP_KEYINDEX_FOLDER_LIST = 100;

		/// <summary>
		/// ヘルプHTMLファイル: フォルダリストツールバー
		/// </summary>
		public const string HELP_HTML_HOWTO_FOLDER_LIST_TOOLBAR = "howto_FolderList_toolbar.htm";
		/// <summary>
		/// ヘルプキーワードリスト: フォルダリストツールバー
		/// </summary>
		public const int HELP_KEYINDEX_HOWTO_FOLDER_LIST_TOOLBAR = 110;

		/// <summary>
		/// ヘルプHTMLファイル: WEB更新チェック
		/// </summary>
		public const string HELP_HTML_HOWTO_UPDATE_CHECK = "howto_update_check.htm";
		/// <summary>
		/// ヘルプキーワードリスト: WEB更新チェック
		/// </summary>
		public const int HELP_KEYINDEX_HOWTO_UPDATE_CHECK = 150;

		/// <summary>
		/// ヘルプHTMLファイル: 設定の表示
		/// </summary>
		public const string HELP_HTML_SETTING_DISPLAY = "setting_display.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定の表示
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_DISPLAY = 200;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のリスト
		/// </summary>
		public const string HELP_HTML_SETTING_LIST = "setting_list.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のリスト
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_LIST = 260;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のフォルダ
		/// </summary>
		public const string HELP_HTML_SETTING_FOLDER = "setting_folder.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のフォルダ
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_FOLDER = 310;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のダイアログ
		/// </summary>
		public const string HELP_HTML_SETTING_DIALOG = "setting_dialog.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のダイアログ
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_DIALOG = 300;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のコントロール
		/// </summary>
		public const string HELP_HTML_SETTING_CONTROL = "setting_control.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のコントロール
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_CONTROL = 210;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のプログラム
		/// </summary>
		public const string HELP_HTML_SETTING_PROGRAM = "setting_program.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のプログラム
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_PROGRAM = 220;

		/// <summary>
		/// ヘルプHTMLファイル: 設定の履歴
		/// </summary>
		public const string HELP_HTML_SETTING_HISTORY = "setting_history.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定の履歴
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_HISTORY = 230;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のお気に入り
		/// </summary>
		public const string HELP_HTML_SETTING_FAVORITE = "setting_favorite.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のお気に入り
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_FAVORITE = 240;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のURL
		/// </summary>
		public const string HELP_HTML_SETTING_URL = "setting_url.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のURL
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_URL = 270;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のツールバー
		/// </summary>
		public const string HELP_HTML_SETTING_TOOLBAR = "setting_toolbar.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のツールバー
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_TOOLBAR = 290;

		/// <summary>
		/// ヘルプHTMLファイル: 設定のシステム
		/// </summary>
		public const string HELP_HTML_SETTING_SYSTEM = "setting_system.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定のシステム
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_SYSTEM = 250;

		/// <summary>
		/// ヘルプHTMLファイル: 設定の情報
		/// </summary>
		public const string HELP_HTML_SETTING_INFO = "setting_info.htm";
		/// <summary>
		/// ヘルプキーワードリスト: 設定の情報
		/// </summary>
		public const int HELP_KEYINDEX_SETTING_INFO = 280;


		// **************************************************************
		//   
		//   メニュー文字列定数
		//
		// **************************************************************
		/// <summary>
		/// メニュー文字列:  を開く
		/// </summary>
		private const string MENU_TEXT_LAST_FOLDER_OPEN  = " を開く(&O)";

		/// <summary>
		/// メニュー文字列: 履歴
		/// </summary>
		private const string MENU_TEXT_EXPLORER          = "履歴(&E)";
		/// <summary>
		/// メニュー文字列: エクスプローラ_0
		/// </summary>
		private const string MENU_TEXT_EXPLORER_0        = "エクスプローラ_0";
		/// <summary>
		/// メニュー文字列: エクスプローラ_1
		/// </summary>
		private const string MENU_TEXT_EXPLORER_1        = "エクスプローラ_1";
		/// <summary>
		/// メニュー文字列: エクスプローラ_2
		/// </summary>
		private const string MENU_TEXT_EXPLORER_2        = "エクスプローラ_2";
		/// <summary>
		/// メニュー文字列: エクスプローラ_3
		/// </summary>
		private const string MENU_TEXT_EXPLORER_3        = "エクスプローラ_3";
		/// <summary>
		/// メニュー文字列: エクスプローラ_4
		/// </summary>
		private const string MENU_TEXT_EXPLORER_4        = "エクスプローラ_4";
		/// <summary>
		/// メニュー文字列: エクスプローラ_5
		/// </summary>
		private const string MENU_TEXT_EXPLORER_5        = "エクスプローラ_5";
		/// <summary>
		/// メニュー文字列: エクスプローラ_6
		/// </summary>
		private const string MENU_TEXT_EXPLORER_6        = "エクスプローラ_6";
		/// <summary>
		/// メニュー文字列: エクスプローラ_7
		/// </summary>
		private const string MENU_TEXT_EXPLORER_7        = "エクスプローラ_7";
		/// <summary>
		/// メニュー文字列: エクスプローラ_8
		/// </summary>
		private const string MENU_TEXT_EXPLORER_8        = "エクスプローラ_8";
		/// <summary>
		/// メニュー文字列: エクスプローラ_9
		/// </summary>
		private const string MENU_TEXT_EXPLORER_9        = "エクスプローラ_9";

		/// <summary>
		/// メニュー文字列: お気に入りフォルダを開く
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER   = "お気に入りフォルダを開く(&F)";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_0
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_0 = "お気に入りフォルダ_0";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_1
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_1 = "お気に入りフォルダ_1";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_2
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_2 = "お気に入りフォルダ_2";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_3
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_3 = "お気に入りフォルダ_3";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_4
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_4 = "お気に入りフォルダ_4";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_5
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_5 = "お気に入りフォルダ_5";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_6
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_6 = "お気に入りフォルダ_6";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_7
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_7 = "お気に入りフォルダ_7";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_8
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_8 = "お気に入りフォルダ_8";
		/// <summary>
		/// メニュー文字列: お気に入りフォルダ_9
		/// </summary>
		private const string MENU_TEXT_FAVORITE_FOLDER_9 = "お気に入りフォルダ_9";

		/// <summary>
		/// メニュー文字列: 自動ポップアップ
		/// </summary>
		private const string MENU_TEXT_AUTO_POPUP        = "自動ポップアップ(&P)";
		/// <summary>
		/// メニュー文字列: 履歴登録
		/// </summary>
		private const string MENU_TEXT_LEARN_HISTORY     = "履歴登録(&L)";
		/// <summary>
		/// メニュー文字列: URLルール有効
		/// </summary>
		private const string MENU_TEXT_URL_RULE_CHECK    = "URLルール有効(&U)";
		/// <summary>
		/// メニュー文字列: 設定
		/// </summary>
		private const string MENU_TEXT_SETTING           = "設定(&S)...";
		/// <summary>
		/// メニュー文字列: ツールバー設定
		/// </summary>
		private const string MENU_TEXT_TOOLBAR_SETTING   = "ツールバー設定(&T)...";
		/// <summary>
		/// メニュー文字列: ヘルプ
		/// </summary>
		private const string MENU_TEXT_HELP = "ヘルプ(&H)";

		/// <summary>
		/// メニュー文字列: バージョン情報
		/// </summary>
		private const string MENU_TEXT_VERSION = "バージョン情報(&A)...";

		/// <summary>
		/// メニュー文字列: フォルダの足あとを終了
		/// </summary>
		private const string MENU_TEXT_EXIT              = "フォルダの足あとを終了(&X)";
	
		#endregion

		/// <summary>
		/// Container for the notify icon, context menu and timer created in InitializeComponent, so
		/// Dispose releases those three together.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Tray icon; the constructor sets its image, the flash timer swaps it frame by frame, and
		/// it shows the balloon tips requested through WndProc.
		/// </summary>
		private System.Windows.Forms.NotifyIcon notifyIcon;
		/// <summary>
		/// Attached to the notify icon in InitializeComponent; InitTaskTrayMenu clears it and fills
		/// it with the static menu items.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		/// <summary>
		/// Drives the walking-icon animation; the wParam-11000 command enables it, and its own Tick
		/// handler disables it after the last frame.
		/// </summary>
		private System.Windows.Forms.Timer timerIconFlash;

		#region "関数: MainForm()　コンストラクタ"
		/// <summary>
		/// MainFormのコンストラクタ
		/// </summary>
		public MainForm(string[] sArgs)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Runs after InitializeComponent because it fills the menu and sets icons on
			// components that method creates. Any exception stops the remaining setup steps
			// without being rethrown, and the form is still constructed with whatever was set up
			// before the failure.
			try
			{
				this.SuspendLayout();
				// The window title is APP_NAME; this class locates the 64-bit counterpart the same
				// way, by searching top-level windows for the title APP_NAME_64.
				this.Text = Program.APP_NAME;

				// These two handlers keep the static hMainForm in step with the real window
				// handle, so hMainForm is zero whenever this form has no handle.
				this.HandleCreated += new System.EventHandler(MainForm_HandleCreated);
				this.HandleDestroyed += new System.EventHandler(MainForm_HandleDestroyed);
				this.Icon = MainResource.f_footmark;

				// --------------------------------------------------------------------
				//   タスクトレイメニューの初期化
				// --------------------------------------------------------------------
				InitTaskTrayMenu();
				// InitTaskTrayMenu must run first: it replaces the static menu items and fills the
				// two submenu arrays that UpdateTaskTrayMenu then indexes. The update fills
				// labels, tags, visibility and check marks.
				UpdateTaskTrayMenu();

				// --------------------------------------------------------------------
				//   登録プログラムのアイコン読み込み
				// --------------------------------------------------------------------
				for(int i=0; i<Program.settingData.ProgramSetting.Length; i++)
				{
					try
					{
						Icon iconLarge;
						Icon iconSmall;


						// Requests both icon sizes for each registered program path. The icons
						// that come back are disposed just below and are not kept by this form.
						Program.GetCacheProgramIcon(Program.settingData.ProgramSetting[i].sProgramPath, out iconLarge, out iconSmall);


						// Either out value may come back null, so each one is checked before
						// Dispose.
						if(iconLarge != null)
						{
							iconLarge.Dispose();
							iconLarge = null;
						}
						if(iconSmall != null)
						{
							iconSmall.Dispose();
							iconSmall = null;
						}
					}
					catch(System.Exception epr)
					{
						// The try sits inside the loop, so a failure for one program path is
						// absorbed here and the loop moves on to the next entry.
						StackTrace objStackTrace = new System.Diagnostics.StackTrace();
					}
				}


				// --------------------------------------------------------------------
				//   タスクトレイのアイコン、ツールティップ初期化
				// --------------------------------------------------------------------
				if(Program.nOsVersion == 3)
				{
					// When Program.nOsVersion is 3 the 2000-named icon set is used. The flash
					// timer and the favorites menu image make the same choice with the same test.
					notifyIcon.Icon = MainResource.IconTaskTray2000;
				}
				else
				{
					notifyIcon.Icon = MainResource.IconTaskTray;
				}

				// バージョン番号をToolTipに表示
				Double dVersion =  Assembly.GetExecutingAssembly().GetName().Version.Major + 
					Assembly.GetExecutingAssembly().GetName().Version.Minor / 10.0 +
					Assembly.GetExecutingAssembly().GetName().Version.Build / 100.0;

				// The tooltip shows Major + Minor/10 + Build/100 formatted to two decimals; for
				// assembly version 1.3.5 this is 1 + 0.3 + 0.05, shown as Ver.1.35.
				notifyIcon.Text = "フォルダの足あと Ver." + dVersion.ToString("#0.00");
				// Default balloon title. The wParam-90 command replaces it only when sBalloonTitle
				// is non-empty, so a later balloon without a title keeps the last title set.
				notifyIcon.BalloonTipTitle = "フォルダの足あと";


				// --------------------------------------------------------------------
				//   64bitOSの場合は、64bit版の起動を要求する
				// --------------------------------------------------------------------
				if(Program.b64bitOs)
				{
					// Reading this.Handle creates the window handle, which fires
					// MainForm_HandleCreated before the post. The message is posted rather than
					// sent, so WndProc's 20003 branch handles it only once the message loop runs,
					// after construction has finished.
					clsWinAPI.PostMessage(this.Handle, 
						(uint)clsWinAPI.WM.COMMAND, 
						20003, 0);
				}

				// Pairs with the SuspendLayout at the start of the try; an exception before this
				// line skips it.
				this.ResumeLayout(false);
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				System.Windows.Forms.CreateParams	yarme;
				// Starts from the base parameters, then overwrites both style fields outright
				// instead of OR-ing flags into them, so none of the style bits WinForms would
				// normally set survive.
				yarme = base.CreateParams;

				yarme.ExStyle = 0x00000080;
				// unchecked is needed because 0x90090000 is larger than int.MaxValue and would not
				// otherwise convert to int in a constant expression.
				yarme.Style = unchecked((int)0x90090000);

				// With zero width and height the window takes no screen area; in this code its
				// role is holding the tray icon and receiving posted messages.
				yarme.Width = 0;
				yarme.Height = 0;

				return yarme;
			}
		}

		#region "関数: MainForm_HandleCreated　イベントハンドラ"
		/// <summary>
		/// Handle作成イベントハンドラ
		/// </summary>
		private void MainForm_HandleCreated(System.Object sender, System.EventArgs e)
		{
			// Publishes the handle in the static hMainForm so other code can post commands to this
			// window; MenuItemProc's Help item posts through it.
			try
			{
				// --------------------------------------------------------------------
				//   Handleに作成に従ってグローバル変数に値を入れておく
				// --------------------------------------------------------------------
				hMainForm = this.Handle;
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region "関数: MainForm_HandleDestroyed　イベントハンドラ"
		/// <summary>
		/// Handle破棄イベントハンドラ
		/// </summary>
		private void MainForm_HandleDestroyed(System.Object sender, System.EventArgs e)
		{
			// Resetting to zero lets callers test hMainForm before posting instead of holding the
			// handle of a destroyed window.
			try
			{
				// --------------------------------------------------------------------
				//   Handle破棄に従ってグローバル変数にゼロを入れておく
				// --------------------------------------------------------------------
				hMainForm = IntPtr.Zero;
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region "関数: MainForm_FormClosing　イベントハンドラ"
		/// <summary>
		/// FormClosing イベントハンドラ
		/// </summary>
		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Saves settings first, then, on a 64-bit OS, asks the 64-bit counterpart window to
			// exit. Application.Exit from the Exit menu or from command 90000 raises FormClosing,
			// so both exit paths save here.
			try
			{
				// --------------------------------------------------------------------
				//   設定情報を保存し、メインフォーム終了
				// --------------------------------------------------------------------
				if(!clsSettingData.Save(Program.settingData))
				{
					// A failed save only shows this error box; the close is not cancelled and the
					// shutdown continues.
					MessageBox.Show("設定情報の保存に失敗しました。", 
						"フォルダの足あと", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}


				// **************************************************************
				//   
				//   64bitの場合、64bit版へ終了メッセージ送信  ［ バージョン 1.3.5 ］
				//
				// **************************************************************
				if(Program.b64bitOs)
				{
					// Searches all top-level windows for the counterpart by its title,
					// APP_NAME_64.
					IntPtr pMainForm = clsWinAPI.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, 
									Program.APP_NAME_64);
					// A zero handle means no window with that title was found, and nothing is
					// posted.
					if(pMainForm.ToInt32() > 0)
					{
						// wParam 90000 is the same code this form's WndProc treats as exit: it
						// sets bExitMain, closes the shared forms and calls Application.Exit.
						clsWinAPI.PostMessage(pMainForm, 
							(uint)clsWinAPI.WM.COMMAND, 90000, 0);
					}
				}
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion
		
		#region "関数: timerIconFlash_Tick　イベントハンドラ"
		/// <summary>
		/// タイマータスクトレイアイコン点滅処理: イベントハンドラ
		/// </summary>
		private void timerIconFlash_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// The counter is static and is reset to zero by the wParam-11000 command before
				// the timer starts, so ticks 1 to 6 show the six walking frames in order.
				MainForm.nIconFlashCounter ++;
				switch(MainForm.nIconFlashCounter)
				{
					case 1:
						// Each frame is chosen from one of two parallel icon sets, using the same
						// nOsVersion test as the constructor.
						if(Program.nOsVersion == 3)
						{
							notifyIcon.Icon = MainResource.IconTaskTray2000Walk1;
						}
						else
						{
							notifyIcon.Icon = MainResource.IconTaskTrayWalk1;
						}
						break;

					case 2:
						if(Program.nOsVersion == 3)
						{
							notifyIcon.Icon = MainResource.IconTaskTray2000Walk2;
						}
						else
						{
							notifyIcon.Icon = MainResource.IconTaskTrayWalk2;
						}
						break;

					case 3:
						if(Program.nOsVersion == 3)
						{
							notifyIcon.Icon = MainResource.IconTaskTray2000Walk3;
						}
						else
						{
							notifyIcon.Icon = MainResource.IconTaskTrayWalk3;
						}
						break;

					case 4:
						if(Program.nOsVersion == 3)
						{
							notifyIcon.Icon = MainResource.IconTaskTray2000Walk4;
						}
						else
						{
							notifyIcon.Icon = MainResource.IconTaskTrayWalk4;
						}
						break;

					case 5:
						if(Program.nOsVersion == 3)
						{
							notifyIcon.Icon = MainResource.IconTaskTray2000Walk5;
						}
						else
						{
							notifyIcon.Icon = MainResource.IconTaskTrayWalk5;
						}
						break;

					case 6:
						if(Program.nOsVersion == 3)
						{
							notifyIcon.Icon = MainResource.IconTaskTray2000Walk6;
						}
						else
						{
							notifyIcon.Icon = MainResource.IconTaskTrayWalk6;
						}
						break;

					// The seventh tick, or any count above 6, ends the animation: the resting icon
					// is restored, the timer is stopped and the counter is cleared, so one 11000
					// command gives seven ticks unless another 11000 restarts the sequence.
					default:
						if(Program.nOsVersion == 3)
						{
							notifyIcon.Icon = MainResource.IconTaskTray2000;
						}
						else
						{
							notifyIcon.Icon = MainResource.IconTaskTray;
						}
						timerIconFlash.Enabled = false;
						MainForm.nIconFlashCounter = 0;
						break;
				}
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region "関数: WndProc　ウインドウプロシジャ"
		/// <summary>
		/// ウインドウプロシジャ
		/// </summary>
		protected override void WndProc(ref Message msg)
		{
			try
			{
				// base.WndProc runs first, so the standard handling of every message, WM_COMMAND
				// included, is done before the custom wParam codes below are examined.
				base.WndProc(ref msg);


				// **************************************************************
				//   
				//   ユーザ定義メッセージ
				//
				// **************************************************************
				if(msg.Msg == (int)clsWinAPI.WM.COMMAND)
				{
					// --------------------------------------------------------------------
					//   最後に使ったフォルダを開く
					// --------------------------------------------------------------------
					if((int)msg.WParam == MainForm.BALLOON_TIME)
					{
						// An empty Program.sLastUseFolder makes this command do nothing; otherwise
						// the folder opens with the same tree and window settings the menu items
						// use.
						if(Program.sLastUseFolder.Length > 0)
						{
							Program.RunExplorerProcess(Program.sLastUseFolder, 
								Program.settingData.bTreeShow, Program.settingData.bNormalWindow);
						}
					}
					else if((int)msg.WParam == 90)
					{
						// --------------------------------------------------------------------
						//   バルーンメッセージ表示要求
						// --------------------------------------------------------------------
						if(MainForm.sBalloonMessage.Length > 0)
						{
							// The message text is not carried in the message. The poster must
							// assign sBalloonMessage, and optionally sBalloonTitle, before posting
							// wParam 90, and an empty message shows nothing.
							if(MainForm.sBalloonTitle.Length > 0)
							{
								notifyIcon.BalloonTipTitle = MainForm.sBalloonTitle;
							}
							notifyIcon.BalloonTipText = MainForm.sBalloonMessage;

							// lParam carries one of the BALLOON_ICON codes declared at the top of
							// the class.
							int nBalloonIcon = (int) msg.LParam;
							switch(nBalloonIcon)
							{
								case MainForm.BALLOON_ICON_INFO:
									notifyIcon.BalloonTipIcon = ToolTipIcon.Info;
									break;
								case MainForm.BALLOON_ICON_WARNING:
									notifyIcon.BalloonTipIcon = ToolTipIcon.Warning;
									break;
								case MainForm.BALLOON_ICON_ERROR:
									notifyIcon.BalloonTipIcon = ToolTipIcon.Error;
									break;
								default:
									notifyIcon.BalloonTipIcon = ToolTipIcon.None;
									break;
							}
							// BALLOON_TIME (10000) is passed as the display timeout in
							// milliseconds.
							notifyIcon.ShowBalloonTip(MainForm.BALLOON_TIME);
						}
					}
					else if((int)msg.WParam == 100)
					{
						// --------------------------------------------------------------------
						//   ヘルプインデックス表示イベント
						// --------------------------------------------------------------------

						string sHelpHtmlFile = "";

						// lParam carries a HELP_KEYINDEX code, and each known code selects its
						// page. The codes do not follow the page order: for example, 300 is the
						// dialog page and 310 is the folder page.
						switch((int) msg.LParam)
						{
							// ***** フォルダリスト画面 *****
							case MainForm.HELP_KEYINDEX_FOLDER_LIST:
								sHelpHtmlFile = MainForm.HELP_HTML_FOLDER_LIST;
								break;
							case MainForm.HELP_KEYINDEX_HOWTO_FOLDER_LIST_TOOLBAR:
								sHelpHtmlFile = MainForm.HELP_HTML_HOWTO_FOLDER_LIST_TOOLBAR;
								break;
							case MainForm.HELP_KEYINDEX_HOWTO_UPDATE_CHECK:
								sHelpHtmlFile = MainForm.HELP_HTML_HOWTO_UPDATE_CHECK;
								break;

							// ***** 設定 *****
							case MainForm.HELP_KEYINDEX_SETTING_DISPLAY:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_DISPLAY;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_LIST:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_LIST;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_FOLDER:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_FOLDER;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_DIALOG:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_DIALOG;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_CONTROL:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_CONTROL;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_PROGRAM:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_PROGRAM;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_HISTORY:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_HISTORY;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_FAVORITE:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_FAVORITE;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_URL:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_URL;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_TOOLBAR:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_TOOLBAR;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_SYSTEM:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_SYSTEM;
								break;

							case MainForm.HELP_KEYINDEX_SETTING_INFO:
								sHelpHtmlFile = MainForm.HELP_HTML_SETTING_INFO;
								break;
						}

						// Codes that match no page, such as HELP_KEYINDEX_TOP (0), which the tray
						// Help item posts, leave the file name empty and open the help file at its
						// default page.
						if(sHelpHtmlFile.Length == 0)
						{
							Help.ShowHelp(this, Program.HELP_FILE_NAME);
						}
						else
						{
							// Opens the named page inside Program.HELP_FILE_NAME through the
							// Help.ShowHelp overload that takes a URL within the file.
							Help.ShowHelp(this, 
								Program.HELP_FILE_NAME, 
								sHelpHtmlFile);
						}
					}
					else if((int)msg.WParam == 11000)
					{
						// Clearing the counter before enabling the timer restarts the animation
						// from its first frame, even if an animation is already running.
						MainForm.nIconFlashCounter = 0;
						timerIconFlash.Enabled = true;
					}
					else if((int)msg.WParam == 20000)
					{
						// Polls for the 64-bit window up to ten times with 100 ms pauses, about
						// one second in all, and the UI thread is blocked while it waits.
						for(int i=0; i<10; i++)
						{
							// 100ミリ秒待機
							Thread.Sleep(100);

							// **************************************************************
							//   
							//   目印としてウインドウタイトルを確認する
							//
							// **************************************************************
							IntPtr pX64MainForm = clsWinAPI.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, Program.APP_NAME_64);

							// As soon as a window titled APP_NAME_64 exists, it is posted command
							// 20001 with Program.hFolderList in lParam, and polling stops. If the
							// window never appears within the ten tries, nothing is sent.
							if(pX64MainForm.ToInt32() > 0)
							{
								// **************************************************************
								//   
								//   64bitメモリ取得メッセージ送信
								//
								// **************************************************************
								clsWinAPI.PostMessage(pX64MainForm, (uint)clsWinAPI.WM.COMMAND, 
									20001, 
									(uint)Program.hFolderList);
								break;
							}
						}
					}
					else if((int)msg.WParam == 20003)
					{
						// --------------------------------------------------------------------
						//   64bit版を起動
						// --------------------------------------------------------------------
						Thread.Sleep(1000);
						// The Sleep(1000) above blocks the UI thread for a second before the
						// launch. The executable path is built from the folder that holds this
						// program's executable. If Process.Start throws, the catch discards the
						// exception.
						System.Diagnostics.Process.Start(Application.StartupPath + Path.DirectorySeparatorChar + Program.X64_EXE_NAME);
					}
					else if((int)msg.WParam == 90000)
					{
						// --------------------------------------------------------------------
						//   32bit側のプロセスの終了
						// --------------------------------------------------------------------
						Program.bExitMain = true;

						// Same steps, in the same order, as the Exit menu item: bExitMain is set,
						// the two static forms are closed, then the message loop is ended, which
						// in turn runs FormClosing and its settings save.
						fFolderList.Close();
						fWebUpdateCheck.Close();

						Application.Exit();
					}
				}
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region "関数: InitTaskTrayMenu"
		/// <summary>
		/// タスクトレイメニュー初期化
		/// </summary>
		public void InitTaskTrayMenu()
		{
			// Builds the tray menu from scratch. It creates new instances for every static menu
			// item, replacing the ones from the field initializers, clears the strip and adds the
			// items in display order with separators. Items start blank, hidden or unchecked, and
			// UpdateTaskTrayMenu fills in their labels, tags and state.
			try
			{
				menuItemLastFolderOpen = new System.Windows.Forms.ToolStripMenuItem();
				menuItemExplorer = new System.Windows.Forms.ToolStripMenuItem();
				// Both submenus get nine slots, matching the (&1) to (&9) accelerators and the
				// nine-favorite cap in UpdateTaskTrayMenu.
				menuItemExplorerSub = new System.Windows.Forms.ToolStripMenuItem[9];
				menuItemFavoriteFolder = new System.Windows.Forms.ToolStripMenuItem();
				menuItemFavoriteFolderSub = new System.Windows.Forms.ToolStripMenuItem[9];
				menuItemAutoPopup = new System.Windows.Forms.ToolStripMenuItem();
				menuItemLearnHistory = new System.Windows.Forms.ToolStripMenuItem();
				menuItemUrlRuleCheck = new System.Windows.Forms.ToolStripMenuItem();
				menuItemSetting = new System.Windows.Forms.ToolStripMenuItem();
				menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
				menuItemVersion = new System.Windows.Forms.ToolStripMenuItem();
				menuItemExit = new System.Windows.Forms.ToolStripMenuItem();


				// WindowsXP スタイルの初期化
				contextMenuStrip.Items.Clear();
				contextMenuStrip.ImageScalingSize = new Size(16, 16);

				// **************************************************************
				//   
				//   を開くメニュー
				//
				// **************************************************************
				menuItemLastFolderOpen.Name = "MENU_TEXT_LAST_FOLDER_OPEN";
				// The text stays empty and the item hidden until UpdateTaskTrayMenu finds a last
				// used folder with a non-empty title.
				menuItemLastFolderOpen.Text = "";
				// MenuItemProc dispatches on the Tag string, not on Name or Text.
				menuItemLastFolderOpen.Tag = "MENU_TEXT_LAST_FOLDER_OPEN";
				menuItemLastFolderOpen.Image = MainResource.IconLastUse_16.ToBitmap();
				menuItemLastFolderOpen.Visible = false;
				menuItemLastFolderOpen.Click += new System.EventHandler(MenuItemProc);
				contextMenuStrip.Items.Add(menuItemLastFolderOpen);


				// **************************************************************
				//   
				//   履歴メニュー
				//
				// **************************************************************
				menuItemExplorer.Name = "MENU_TEXT_EXPLORER";
				// The History parent item gets no Tag and no Click handler; only its submenu slots
				// act.
				menuItemExplorer.Text = MENU_TEXT_EXPLORER;


				// --------------------------------------------------------------------
				//   サブメニュー
				// --------------------------------------------------------------------
				for(int i=0; i<menuItemExplorerSub.Length; i++)
				{
					menuItemExplorerSub[i] = new System.Windows.Forms.ToolStripMenuItem();
					// Each slot starts with an empty Tag, which MenuItemProc ignores, so a slot
					// does nothing until UpdateTaskTrayMenu gives it a MENU_TEXT_EXPLORER_n tag.
					menuItemExplorerSub[i].Name = "MENU_TEXT_EXPLORER_" + i.ToString();
					menuItemExplorerSub[i].Text = "";
					menuItemExplorerSub[i].Tag = "";
					menuItemExplorerSub[i].Visible = false;
					// All slots share the single MenuItemProc handler; the slot is identified by
					// its tag at click time.
					menuItemExplorerSub[i].Click += new System.EventHandler(MenuItemProc);
					menuItemExplorer.DropDownItems.Add(menuItemExplorerSub[i]);
				}
				contextMenuStrip.Items.Add(menuItemExplorer);


				// **************************************************************
				//   
				//   お気に入りフォルダメニュー
				//
				// **************************************************************
				menuItemFavoriteFolder.Name = "MENU_TEXT_FAVORITE_FOLDER";
				menuItemFavoriteFolder.Text = MENU_TEXT_FAVORITE_FOLDER;

				if(Program.nOsVersion == 3)
				{
					// Uses the same nOsVersion == 3 switch as the tray icon to pick the matching
					// folder image.
					menuItemFavoriteFolder.Image = MainResource.IconFavoriteFolder2000Yellow_16.ToBitmap();
				}
				else
				{
					menuItemFavoriteFolder.Image = MainResource.IconFavoriteFolderYellow_16.ToBitmap();
				}


				// --------------------------------------------------------------------
				//   サブメニュー
				// --------------------------------------------------------------------
				for(int i=0; i<menuItemFavoriteFolderSub.Length; i++)
				{
					// Favorite slots follow the same pattern as the history slots: blank, hidden
					// and untagged until UpdateTaskTrayMenu gives them a
					// MENU_TEXT_FAVORITE_FOLDER_n tag.
					menuItemFavoriteFolderSub[i] = new System.Windows.Forms.ToolStripMenuItem();
					menuItemFavoriteFolderSub[i].Name = "MENU_TEXT_FAVORITE_FOLDER_" + i.ToString();
					menuItemFavoriteFolderSub[i].Text = "";
					menuItemFavoriteFolderSub[i].Tag = "";
					menuItemFavoriteFolderSub[i].Visible = false;
					menuItemFavoriteFolderSub[i].Click += new System.EventHandler(MenuItemProc);
					menuItemFavoriteFolder.DropDownItems.Add(menuItemFavoriteFolderSub[i]);
				}
				contextMenuStrip.Items.Add(menuItemFavoriteFolder);

				// Adding the text "-" to a drop-down menu's item collection creates a separator
				// instead of a menu item.
				contextMenuStrip.Items.Add("-");


				// **************************************************************
				//   
				//   自動ポップアップメニュー
				//
				// **************************************************************
				menuItemAutoPopup.Name = "MENU_TEXT_AUTO_POPUP";
				menuItemAutoPopup.Text = MENU_TEXT_AUTO_POPUP;
				menuItemAutoPopup.Tag = "MENU_TEXT_AUTO_POPUP";
				menuItemAutoPopup.Click += new System.EventHandler(MenuItemProc);
				// The initial check comes from settingData.bOpenAutoList. The two toggles below
				// start unchecked and get their real state from UpdateTaskTrayMenu.
				menuItemAutoPopup.Checked = Program.settingData.bOpenAutoList;
				contextMenuStrip.Items.Add(menuItemAutoPopup);


				// **************************************************************
				//   
				//   履歴登録メニュー
				//
				// **************************************************************
				menuItemLearnHistory.Name = "MENU_TEXT_LEARN_HISTORY";
				menuItemLearnHistory.Checked = false;
				menuItemLearnHistory.Text = MENU_TEXT_LEARN_HISTORY;
				menuItemLearnHistory.Tag = "MENU_TEXT_LEARN_HISTORY";
				menuItemLearnHistory.Click += new System.EventHandler(MenuItemProc);
				contextMenuStrip.Items.Add(menuItemLearnHistory);


				// **************************************************************
				//   
				//   URLルール有効メニュー
				//
				// **************************************************************
				menuItemUrlRuleCheck.Name = "MENU_TEXT_URL_RULE_CHECK";
				menuItemUrlRuleCheck.Checked = false;
				menuItemUrlRuleCheck.Text = MENU_TEXT_URL_RULE_CHECK;
				menuItemUrlRuleCheck.Tag = "MENU_TEXT_URL_RULE_CHECK";
				menuItemUrlRuleCheck.Click += new System.EventHandler(MenuItemProc);
				contextMenuStrip.Items.Add(menuItemUrlRuleCheck);


				// **************************************************************
				//   
				//   設定メニュー
				//
				// **************************************************************
				menuItemSetting.Name = "MENU_TEXT_SETTING";
				menuItemSetting.Text = MENU_TEXT_SETTING;
				menuItemSetting.Tag = "MENU_TEXT_SETTING";
				menuItemSetting.Click += new System.EventHandler(MenuItemProc);
				contextMenuStrip.Items.Add(menuItemSetting);

				contextMenuStrip.Items.Add("-");


				// **************************************************************
				//   
				//   ヘルプメニュー
				//
				// **************************************************************
				menuItemHelp.Name = "MENU_TEXT_HELP";
				menuItemHelp.Text = MENU_TEXT_HELP;
				menuItemHelp.Tag = "MENU_TEXT_HELP";
				menuItemHelp.Image = MainResource.IconHelp_16.ToBitmap();
				menuItemHelp.Click += new System.EventHandler(MenuItemProc);
				contextMenuStrip.Items.Add(menuItemHelp);


				// **************************************************************
				//   
				//   バージョン情報
				//
				// **************************************************************
				menuItemVersion.Name = "MENU_TEXT_VERSION";
				menuItemVersion.Text = MENU_TEXT_VERSION;
				menuItemVersion.Tag = "MENU_TEXT_VERSION";
				menuItemVersion.Click += new System.EventHandler(MenuItemProc);
				contextMenuStrip.Items.Add(menuItemVersion);

				contextMenuStrip.Items.Add("-");


				// **************************************************************
				//   
				//   フォルダの足あとを終了するメニュー
				//
				// **************************************************************
				menuItemExit.Name = "MENU_TEXT_EXIT";
				menuItemExit.Text = MENU_TEXT_EXIT;
				menuItemExit.Tag = "MENU_TEXT_EXIT";
				menuItemExit.Click += new System.EventHandler(MenuItemProc);
				contextMenuStrip.Items.Add(menuItemExit);
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion
		#region "関数: UpdateTaskTrayMenu"
		/// <summary>
		/// タスクトレイメニュー更新
		/// </summary>
		public static void UpdateTaskTrayMenu()
		{
			// Static so other code can refresh the menu after changing history, favorites or
			// settings. It works on the static menu fields and needs InitTaskTrayMenu to have
			// filled the submenu arrays first; otherwise the first slot access throws and the
			// catch ends the update.
			try
			{
				// **************************************************************
				//   
				//   を開くメニュー
				//
				// **************************************************************
				if(Program.sLastUseFolder == null)
				{
					// A null or empty last folder hides the item, so the menu then starts with
					// History.
					menuItemLastFolderOpen.Visible = false;
				}
				else if(Program.sLastUseFolder.Length <= 0)
				{
					menuItemLastFolderOpen.Visible = false;
				}
				else
				{
					string sFolderTitle = "";
					// GetItemTitle supplies the display title under the current display settings.
					// When it returns false, GetFolderMenuLabel builds a label from the raw path
					// instead.
					bool bExists = frmFolderList.GetItemTitle(Program.sLastUseFolder, 
						Program.settingData.bDisplayFolderPath, 
						Program.settingData.bDisplaySpecialFolder,
						Program.settingData.bShortPath, 
						Program.settingData.nShortPathLen,
						out sFolderTitle);

					if(!bExists)
					{
						sFolderTitle = GetFolderMenuLabel(Program.sLastUseFolder,
							Program.settingData.bShortPath, 
							Program.settingData.nShortPathLen);
					}

					// An empty title, which GetFolderMenuLabel returns when it fails, leaves the
					// item exactly as it was, neither updated nor hidden.
					if(sFolderTitle.Length > 0)
					{
						menuItemLastFolderOpen.Name = "MENU_TEXT_LAST_FOLDER_OPEN";
						// The folder title comes first, so the item reads as the title followed by
						// " を開く(&O)".
						menuItemLastFolderOpen.Text = sFolderTitle + MENU_TEXT_LAST_FOLDER_OPEN;
						menuItemLastFolderOpen.Tag = "MENU_TEXT_LAST_FOLDER_OPEN";
						menuItemLastFolderOpen.Visible = true;
					}
				}


				// **************************************************************
				//   
				//   履歴メニュー
				//
				// **************************************************************
				for(int i=0; i<menuItemExplorerSub.Length; i++)
				{
					// All nine slots are cleared and hidden first, so entries from an earlier,
					// longer history do not stay in the menu.
					menuItemExplorerSub[i].Text = "";
					menuItemExplorerSub[i].Tag = "";
					menuItemExplorerSub[i].Visible = false;
				}

				if(Program.sUseFolderHistory.Length <= 0)
				{
					// An empty history shows a single "(なし)" slot, and its empty Tag makes
					// clicking it do nothing.
					menuItemExplorerSub[0].Text = "(なし)";
					menuItemExplorerSub[0].Tag = "";
					menuItemExplorerSub[0].Visible = true;
				}
				else
				{
					// Slot i mirrors history index i. Null or empty entries leave their slot
					// hidden, so the numbering can skip: if entry 1 is empty, (&1) and (&3) are
					// shown without (&2).
					for(int i=0; i<Program.sUseFolderHistory.Length; i++)
					{
						string sFolderTitle = "";
						if(Program.sUseFolderHistory[i] != null)
						{
							if(Program.sUseFolderHistory[i].Length > 0)
							{
								bool bExists = frmFolderList.GetItemTitle(Program.sUseFolderHistory[i], 
									Program.settingData.bDisplayFolderPath, 
									Program.settingData.bDisplaySpecialFolder,
									Program.settingData.bShortPath, 
									Program.settingData.nShortPathLen,
									out sFolderTitle);

								if(!bExists)
								{
									sFolderTitle = GetFolderMenuLabel(Program.sUseFolderHistory[i],
										Program.settingData.bShortPath, 
										Program.settingData.nShortPathLen);
								}

								// The accelerator is the one-based position: index 0 shows (&1)
								// and is tagged MENU_TEXT_EXPLORER_0, which MenuItemProc maps back
								// to history index 0.
								menuItemExplorerSub[i].Text = sFolderTitle + " (&" + (i+1) + ")";
								menuItemExplorerSub[i].Tag = "MENU_TEXT_EXPLORER_" + i;
								menuItemExplorerSub[i].Visible = true;
							}
						}
					}
				}


				// **************************************************************
				//   
				//   お気に入りフォルダメニュー
				//
				// **************************************************************
				for(int i=0; i<menuItemFavoriteFolderSub.Length; i++)
				{
					menuItemFavoriteFolderSub[i].Text = "";
					menuItemFavoriteFolderSub[i].Tag = "";
					menuItemFavoriteFolderSub[i].Visible = false;
				}

				// An empty favorites list shows one "(なし)" slot with an empty Tag, the same as the
				// empty history case.
				if(Program.settingData.FavoriteFolder.Length <= 0)
				{
					menuItemFavoriteFolderSub[0].Text = "(なし)";
					menuItemFavoriteFolderSub[0].Tag = "";
					menuItemFavoriteFolderSub[0].Visible = true;
				}
				else
				{
					// ***** 最大表示ブックマーク数の制限 *****
					int nMax = Program.settingData.FavoriteFolder.Length;
					// Only the first nine favorites get slots, matching the array size; the tenth
					// and later favorites are not shown in the tray menu.
					if(nMax > 9)
					{
						nMax = 9;
					}


					for(int i=0; i<nMax; i++)
					{
						string sFolderTitle = "";
						if(Program.settingData.FavoriteFolder[i].sFolderPath != null)
						{
							if(Program.settingData.FavoriteFolder[i].sFolderPath.Length > 0)
							{
								// ***** ブックマーク名 *****
								if(Program.settingData.FavoriteFolder[i].sFavoriteName.Trim().Length > 0)
								{
									// A non-blank favorite name, trimmed, takes priority over any
									// title derived from the folder path.
									sFolderTitle = Program.settingData.FavoriteFolder[i].sFavoriteName.Trim();
								}
									// ***** フォルダ名 *****
								else if(!frmFolderList.GetItemTitle(
									Program.settingData.FavoriteFolder[i].sFolderPath, 
									Program.settingData.bDisplayFolderPath, 
									Program.settingData.bDisplaySpecialFolder,
									Program.settingData.bShortPath, 
									Program.settingData.nShortPathLen,
									out sFolderTitle))
								{
									// Last step of the fallback chain: favorite name, then
									// GetItemTitle, then the label built from the raw path.
									sFolderTitle = GetFolderMenuLabel(
										Program.settingData.FavoriteFolder[i].sFolderPath, 
										Program.settingData.bShortPath, Program.settingData.nShortPathLen);
								}

								menuItemFavoriteFolderSub[i].Text = sFolderTitle + " (&" + (i+1) + ")";
								menuItemFavoriteFolderSub[i].Tag = "MENU_TEXT_FAVORITE_FOLDER_" + i;
								menuItemFavoriteFolderSub[i].Visible = true;
							}
						}
					}
				}


				// **************************************************************
				//   
				//   自動ポップアップメニュー
				//
				// **************************************************************
				menuItemAutoPopup.Checked = Program.settingData.bOpenAutoList;


				// **************************************************************
				//   
				//   履歴登録メニュー
				//
				// **************************************************************
				if(Program.settingData.bLearnHistory)
				{
					// Check marks are rewritten from settingData on every update, so a toggle
					// changed elsewhere shows on the next refresh.
					menuItemLearnHistory.Checked = true;
				}
				else
				{
					menuItemLearnHistory.Checked = false;
				}


				// **************************************************************
				//   
				//   URLルール有効メニュー
				//
				// **************************************************************
				if(Program.settingData.bUrlRuleCheck)
				{
					menuItemUrlRuleCheck.Checked = true;
				}
				else
				{
					menuItemUrlRuleCheck.Checked = false;
				}
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion
		#region "関数: MenuItemProc　クリックイベントハンドラ"
		/// <summary>
		/// タスクトレイメニューの各メニュークリックイベントハンドラ
		/// </summary>
		private void MenuItemProc(object sender, System.EventArgs e)
		{
			// Single click handler for every tray item, dispatching on the item's Tag string.
			// Fixed items are matched by their exact tag, and any other tag is treated as a
			// numbered history or favorite slot.
			try
			{
				string sTag = "";
				// A null Tag, as on the two parent items, or an empty one, as on blank and "(なし)"
				// slots, makes the click do nothing.
				if(((ToolStripItem)sender).Tag != null)
				{
					sTag = ((ToolStripItem)sender).Tag.ToString();
					if(sTag.Length <= 0)
					{
						return;
					}


					// **************************************************************
					//   
					//   を開く
					//
					// **************************************************************
					if(sTag.CompareTo("MENU_TEXT_LAST_FOLDER_OPEN") == 0)
					{
						if(Program.sLastUseFolder != null)
						{
							if(Program.sLastUseFolder.Length > 0)
							{
								Program.RunExplorerProcess(Program.sLastUseFolder, 
									Program.settingData.bTreeShow, Program.settingData.bNormalWindow);
							}
						}
					}

					// **************************************************************
					//   
					//   自動ポップアップ
					//
					// **************************************************************
					else if(sTag.CompareTo("MENU_TEXT_AUTO_POPUP") == 0)
					{
						// Each toggle flips its flag in settingData and calls UpdateTaskTrayMenu
						// to redraw the check mark. The change reaches disk only when FormClosing
						// saves the settings.
						if(Program.settingData.bOpenAutoList)
						{
							Program.settingData.bOpenAutoList = false;
						}
						else
						{
							Program.settingData.bOpenAutoList = true;
						}
						UpdateTaskTrayMenu();
					}

					// **************************************************************
					//   
					//   履歴登録
					//
					// **************************************************************
					else if(sTag.CompareTo("MENU_TEXT_LEARN_HISTORY") == 0)
					{
						if(Program.settingData.bLearnHistory)
						{
							Program.settingData.bLearnHistory = false;
						}
						else
						{
							Program.settingData.bLearnHistory = true;
						}
						UpdateTaskTrayMenu();
					}

					// **************************************************************
					//   
					//   URLルール有効
					//
					// **************************************************************
					else if(sTag.CompareTo("MENU_TEXT_URL_RULE_CHECK") == 0)
					{
						if(Program.settingData.bUrlRuleCheck)
						{
							Program.settingData.bUrlRuleCheck = false;
						}
						else
						{
							Program.settingData.bUrlRuleCheck = true;
						}
						UpdateTaskTrayMenu();
					}

					// **************************************************************
					//   
					//   設定
					//
					// **************************************************************
					else if(sTag.CompareTo("MENU_TEXT_SETTING") == 0)
					{
						// Opening settings from the tray selects tab 0 and clears the two preset
						// values, so the dialog opens without a program path or default URL
						// carried over from elsewhere.
						Program.settingData.nSelectTab = 0;

						sSettingProgramPath = "";
						sSettingDefaultUrl = "";

						frmSettingDailog.Instance().Show();
					}
					// **************************************************************
					//   
					//   ヘルプ
					//
					// **************************************************************
					else if(sTag.CompareTo("MENU_TEXT_HELP") == 0)
					{
						// Help is posted to this form's own handle with lParam 0, which matches no
						// page in WndProc's help branch, so the help file opens at its default
						// page.
						clsWinAPI.PostMessage(hMainForm, (uint)clsWinAPI.WM.COMMAND, 100, 0);
					}

					// **************************************************************
					//   
					//   バージョン情報
					//
					// **************************************************************
					else if(sTag.CompareTo("MENU_TEXT_VERSION") == 0)
					{
						frmAboutDialog.Instance().Show();
					}

					// **************************************************************
					//   
					//   フォルダの足あとを終了
					//
					// **************************************************************
					else if(sTag.CompareTo("MENU_TEXT_EXIT") == 0)
					{
						// Ends the program: the flag is set, the two static forms created at type
						// initialization are closed, and Application.Exit then triggers
						// FormClosing, which saves the settings.
						Program.bExitMain = true;

						fFolderList.Close();
						fWebUpdateCheck.Close();

						Application.Exit();
					}
					else
					{
						// **************************************************************
						//   
						//   履歴
						//
						// **************************************************************
						string MENU_EXPLORER_ROOT = "MENU_TEXT_EXPLORER_";

						// **************************************************************
						//   
						//   お気に入りフォルダ
						//
						// **************************************************************
						string MENU_FAVORITE_ROOT = "MENU_TEXT_FAVORITE_FOLDER_";


						// The history prefix is tested first. A favorite tag such as
						// MENU_TEXT_FAVORITE_FOLDER_2 fails this test because its first 19
						// characters differ, so it falls through to the favorite branch.
						if(sTag.Substring(0, MENU_EXPLORER_ROOT.Length).CompareTo(MENU_EXPLORER_ROOT) == 0)
						{
							// The index is recovered by comparing the tag with each slot tag; for
							// example, MENU_TEXT_EXPLORER_4 opens Program.sUseFolderHistory[4].
							// The history is read again at click time, so an entry that is null or
							// empty by then does nothing.
							for(int i=0; i<menuItemExplorerSub.Length; i++)
							{
								string sTemp = MENU_EXPLORER_ROOT + i;
								if(sTag.CompareTo(sTemp) == 0)
								{
									if(Program.sUseFolderHistory[i] == null)
									{
										break;
									}
									else if(Program.sUseFolderHistory[i].Length <= 0)
									{
										break;
									}
									else
									{
										Program.RunExplorerProcess(Program.sUseFolderHistory[i], 
											Program.settingData.bTreeShow, Program.settingData.bNormalWindow);
									}
									break;
								}
							}
						}
						else if(sTag.Substring(0, MENU_FAVORITE_ROOT.Length).CompareTo(MENU_FAVORITE_ROOT) == 0)
						{
							for(int i=0; i<menuItemFavoriteFolderSub.Length; i++)
							{
								string sTemp = MENU_FAVORITE_ROOT + i;
								if(sTag.CompareTo(sTemp) == 0)
								{
									// Index i addresses settingData.FavoriteFolder directly, the
									// same index UpdateTaskTrayMenu used when it tagged the slot.
									if(Program.settingData.FavoriteFolder[i].sFolderPath == null)
									{
										break;
									}
									else if(Program.settingData.FavoriteFolder[i].sFolderPath.Length <= 0)
									{
										break;
									}
									else
									{
										Program.RunExplorerProcess(Program.settingData.FavoriteFolder[i].sFolderPath, 
											Program.settingData.bTreeShow, Program.settingData.bNormalWindow);
									}
									break;
								}
							}
						}
					}
				}
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
			}
		}
		#endregion

		#region "関数: GetFolderMenuLabel -> string"
		/// <summary>
		/// フォルダ名取得
		/// </summary>
		/// <param name="sFolderPath">フォルダパス</param>
		/// <param name="bCutPath">省略表示状態</param>
		/// <param name="nCutLen">省略表示文字数</param>
		/// <returns>フォルダ名</returns>
		public static string GetFolderMenuLabel(string sFolderPath, bool bCutPath, int nCutLen)
		{
			// Shortens a path for menu display. It keeps the root and the last folder, adds parent
			// folders back from the end while a length budget allows, and inserts "..." when any
			// were dropped. When bCutPath is false the path is returned untouched.
			try
			{
				if(!bCutPath)
				{
					return sFolderPath;
				}
				else
				{
					// ***** サイズが小さい場合 *****
					if(sFolderPath.Length <= nCutLen)
					{
						// Paths whose length is already at most nCutLen are returned unchanged.
						return sFolderPath;
					}

					// ***** フォルダの階層に分解 *****
					string[] saPath = sFolderPath.Split(Path.DirectorySeparatorChar);

					// ***** ルートドライブのみの場合 *****
					if(saPath.Length <= 1)
					{
						// A path with no separator, such as "C:", splits into one part and is
						// returned as it is.
						return sFolderPath;
					}

					// ***** ルートドライブ取得 *****
					string sRoot = saPath[0] + Path.DirectorySeparatorChar;

					// ***** UNCの場合 *****
					int nStart = 0;
					// A leading double separator marks a UNC path, whose split begins with two
					// empty parts; for example, \\srv\share\a gives "", "", srv, share, a.
					if(sFolderPath.Substring(0, 2).CompareTo(
						(Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar.ToString())) == 0)
					{
						// ***** サーバ名のみの場合 *****
						if(saPath.Length <= 3)
						{
							// With only a server name, which gives three parts, the label is \\
							// followed by the server.
							return (Path.DirectorySeparatorChar.ToString() + 
										Path.DirectorySeparatorChar.ToString()) + saPath[2];
						}
						// ***** ルートドライブ取得 *****
						else
						{
							// For longer UNC paths the root becomes \\server\, and nStart 2 keeps
							// the loop from adding the server or the empty parts again; the share
							// name is handled as a middle folder.
							sRoot = Path.DirectorySeparatorChar.ToString() + 
								Path.DirectorySeparatorChar.ToString() +
								saPath[2] + Path.DirectorySeparatorChar;
							nStart = 2;
						}
					}

					// ***** 現在のフォルダ名を初期化 *****
					string sCurrentFolder = saPath[saPath.Length - 1];


					// ***** 間のフォルダ名 *****
					string sMiddleFolder = "";


					// ***** 省略判定 *****
					bool bBreak = false;

					// Walks from the parent of the last folder back toward the root, prepending
					// each folder. Example: C:\aaa\bbb\ccc\ddd with nCutLen 12 has root C:\ and
					// last folder ddd; ccc\ is added (6<12), then bbb\ (10<12), then 14>=12 stops
					// the loop, giving C:\...\bbb\ccc\ddd.
					for(int i=saPath.Length-2; i>nStart; i--)
					{
						// The length test runs before a folder is added, so the last folder added
						// can push the label past nCutLen, and the "..." marker adds four more
						// characters.
						if((sRoot.Length + sMiddleFolder.Length + sCurrentFolder.Length) >= nCutLen)
						{
							bBreak = true;
							break;
						}
						else
						{
							sMiddleFolder = saPath[i] + Path.DirectorySeparatorChar + sMiddleFolder;
						}
					}
					// When the loop runs out of folders without breaking, the path is rebuilt from
					// its parts with nothing left out.
					string sResultFolder = sRoot + sMiddleFolder + sCurrentFolder;
					if(bBreak)
					{
						sResultFolder = sRoot + "..." + Path.DirectorySeparatorChar +
							sMiddleFolder + sCurrentFolder;
					}
					return sResultFolder;
				}
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
				// On any exception the label is empty; for the last-folder item,
				// UpdateTaskTrayMenu then leaves the item unchanged.
				return "";
			}
		}
		#endregion
		#region "関数: GetFolderTitle -> string"
		/// <summary>
		/// フォルダタイトル取得
		/// </summary>
		/// <param name="sFolderPath">フォルダパス</param>
		/// <returns>フォルダタイトル</returns>
		public static string GetFolderTitle(string sFolderPath)
		{
			// Returns the last path component after removing one trailing separator; for example,
			// C:\aaa\bbb\ gives bbb.
			try
			{
				// ***** '\'を削除 *****
				string sTemp = sFolderPath;
				if(sTemp.Length > 0)
				{
					string sCutTail = sTemp.Substring(sTemp.Length - 1);
					if(sCutTail.CompareTo(Path.DirectorySeparatorChar.ToString()) == 0)
					{
						sTemp = sTemp.Substring(0, sTemp.Length - 1);
					}
				}

				string[] saPath = sTemp.Split(Path.DirectorySeparatorChar);
				// With fewer than two parts, as when C:\ is trimmed to C:, the original input is
				// returned, so a drive root keeps its separator. An empty string also comes back
				// empty.
				if(saPath.Length >= 2)
				{
					sTemp = saPath[saPath.Length-1];
				}
				else
				{
					sTemp = sFolderPath;
				}
				return sTemp;
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
				// On an exception, such as a null path, the input is returned unchanged.
				return sFolderPath;
			}
		}
		#endregion
		#region "関数: GetShortCutMenuString -> string"
		/// <summary>
		/// ショートカットキー作成（フォルダパスの後に付加する）
		/// </summary>
		public static string GetShortCutMenuString(int nIndex)
		{
			try
			{
				string sResult = "";
				// Indexes 0 to 9 give digit accelerators, (&0) to (&9).
				if(0 <= nIndex && nIndex <= 9)
				{
					sResult = "(&" + nIndex + ")";
				}
				else if(0 <= (nIndex - 10) && (nIndex - 10) <= (90 - 65))
				{
					byte[] baStr = new byte[2];
					// The two bytes form one UTF-16 little-endian code unit, so Encoding.Unicode
					// decodes them to a single letter; for example, nIndex 12 gives 65 + 2 = 67,
					// shown as (&C).
					baStr[0] = (byte) (65 + (nIndex - 10));
					baStr[1] = 0;

					sResult = "(&" + Encoding.Unicode.GetString(baStr) + ")";
				}
				// Any other index, negative or above 35, gives an empty string.
				return sResult;
			}
			catch(System.Exception eif)
			{
				StackTrace objStackTrace = new System.Diagnostics.StackTrace();
				return "";
			}
		}
		#endregion

		/// <summary>
		/// このフォームで使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds the notify icon, context menu and timer, so disposing it
				// releases all three, including the tray icon.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.timerIconFlash = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();

			// 
			// notifyIcon
			// 
			this.notifyIcon.ContextMenuStrip = this.contextMenuStrip;
			this.notifyIcon.Visible = true;

			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.ShowItemToolTips = false;
			this.contextMenuStrip.Size = new System.Drawing.Size(153, 26);

			
			// 
			// timerIconFlash
			// 
			this.timerIconFlash.Tick += new System.EventHandler(this.timerIconFlash_Tick);


			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 150);
			this.Name = "MainForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion

		#region "メニューアイテム"
		/// <summary>
		///  メニューアイテム： 最後に使ったフォルダを開く
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemLastFolderOpen = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： エクスプローラーを開く
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemExplorer = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： エクスプローラーを開く（サブメニュー）
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem[] menuItemExplorerSub = new System.Windows.Forms.ToolStripMenuItem[9];

		/// <summary>
		///  メニューアイテム： お気に入りリストを開く
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemFavoriteFolder = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： お気に入りリストを開く（サブメニュー）
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem[] menuItemFavoriteFolderSub = new System.Windows.Forms.ToolStripMenuItem[9];

		/// <summary>
		///  メニューアイテム： 自動ポップアップ
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemAutoPopup = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： 履歴登録
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemLearnHistory = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： URLルール有効
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemUrlRuleCheck = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： 設定
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemSetting = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： ヘルプ
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： バージョン情報
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemVersion = new System.Windows.Forms.ToolStripMenuItem();

		/// <summary>
		///  メニューアイテム： フォルダの足あとを終了
		/// </summary>
		private static System.Windows.Forms.ToolStripMenuItem menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
		
		#endregion
	}
}
