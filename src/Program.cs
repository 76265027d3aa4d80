/*
 * Starts the resident folder-history tool and defines its shared settings model. Main maps the
 * Windows version to an OS code. A copy becomes resident only if it owns the named mutex and finds
 * no window titled APP_NAME; otherwise it forwards -OPEN or -EXIT to that window. The resident
 * copy fills defaults with InitSettingData, then overlays SettingData.dat or migrates the older
 * XML file. It then runs RegistKeyAssign, the newest-first history sort, UpdateUseFolderHistory
 * and CheckSettingData in that order, before the DLL version check, the daily backup and the main
 * form. The static fields hold state the rest of the program reads.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Drawing;
using System.Security.Cryptography;
using System.Globalization;

using NorriTo;

namespace f_footmark
{
    static class Program
    {
        /// <summary>
        /// Imported from f_footmarkHook.dll. Main passes the running version truncated to two
        /// decimals and the current number of folder-history entries. A false result stops startup
        /// with a reinstall message.
        /// </summary>
        [DllImport("f_footmarkHook.dll")]
        private static extern bool CheckDllVersion(double nVersion , Int32 nRegistCount);
        /// <summary>
        /// Set only in the Vista, 7 and 8 branch of Main, when the native system info architecture
        /// value has both bits of 9 set. On every other supported version it keeps its false
        /// default.
        /// </summary>
        public static bool b64bitOs = false;
		public static IntPtr hFolderList = IntPtr.Zero;

		// 共用Const
		public const string APP_NAME = "f_footmark_by_sample-soft";
		public const string APP_NAME_64 = "f_footmark64_by_sample-soft";
        /// <summary>
        /// Caption used by every message box that Main shows.
        /// </summary>
        public const string APP_TITLE = "フォルダの足あと";
		/// <summary>
		/// The four key parts are never used alone: Main interleaves them with APP_NAME to build
		/// sSettingKey. The loop runs once per character of SETTING_KEY_A. SETTING_KEY_C and
		/// SETTING_KEY_D must therefore be at least that long, and APP_NAME at least twice that
		/// length minus one. Otherwise Substring throws and startup ends in the general error
		/// message.
		/// </summary>
		public const string SETTING_KEY_A                  = "KEYPART1";
		public const string SETTING_KEY_B                  = "KEYPART2";
		public const string SETTING_KEY_C                  = "KEYPART3";
		public const string SETTING_KEY_D                  = "KEYPART4";
		/// <summary>
		/// Folder under the roaming application-data folder. It holds SettingData.dat, the older
		/// SettingData.cfg, FolderHistroy.dat, Icon.dat and the .bak copies made at startup.
		/// </summary>
		public const string CFGFILE_DIR                    = "Folder Footmark";
		public const string HELP_FILE_NAME                 = "f_footmark.chm";
		public const string WEB_ADDRESS                    = "http://sample-soft.example/";
		public const string X64_EXE_NAME                   = "f_footmark_x64.exe";

		// OSバージョン定数
		public const Int32 OS_VER_WIN_XP    = 0;
		/// <summary>
		/// Codes stored in nOsVersion. Main maps the detected version onto one of these, and
		/// OS_VER_ETC marks anything unmapped, which makes Main stop with the unsupported-Windows
		/// message. InitSettingData and CheckSettingData branch on the 2000 and Vista codes.
		/// </summary>
		public const Int32 OS_VER_WIN_XP64  = 1;
		public const Int32 OS_VER_WIN_VISTA = 2;
		public const Int32 OS_VER_WIN_2000  = 3;
		public const Int32 OS_VER_WIN_7     = 4;
		public const Int32 OS_VER_WIN_8     = 5;
		public const Int32 OS_VER_ETC       = 9;

		// 機能キー定数
		public const Int32    FUNC_WINDOW_TOGGLE             = 0;
		/// <summary>
		/// Each function has a numeric code and a label, and GetFunctionKeyDefine pairs them with
		/// default keys. The codes are what KeyAssign.nFunctionCode saves. Renumbering one makes
		/// CheckSettingData drop the saved key for it and fall back to the default.
		/// </summary>
		public const string   FUNC_WINDOW_TOGGLE_LABEL       = "フォルダリスト表示/非表示";
		public const Int32    FUNC_WINDOW_OPEN               = 1;
		public const string   FUNC_WINDOW_OPEN_LABEL         = "フォルダリストを開く";
		public const Int32    FUNC_WINDOW_CLOSE              = 2;
		public const string   FUNC_WINDOW_CLOSE_LABEL        = "フォルダリストを閉じる";
		public const Int32    FUNC_SELECT_LIST_NEXT          = 11;
		public const string   FUNC_SELECT_LIST_NEXT_LABEL    = "フォルダリスト 次選択";
		public const Int32    FUNC_SELECT_LIST_PREV          = 12;
		public const string   FUNC_SELECT_LIST_PREV_LABEL    = "フォルダリスト 前選択";
		public const Int32    FUNC_FILTER_TOGGLE             = 21;
		public const string   FUNC_FILTER_TOGGLE_LABEL       = "フィルタ切替";
		public const Int32    FUNC_SEARCH_BOX                = 22;
		public const string   FUNC_SEARCH_BOX_LABEL          = "検索";
		public const Int32    FUNC_WINDOW_TOGGLE_FOCUS       = 30;
		public const string   FUNC_WINDOW_TOGGLE_FOCUS_LABEL = "フォルダリスト表示/非表示(フォーカス)";
		public const Int32    FUNC_WINDOW_OPEN_FOCUS         = 31;
		public const string   FUNC_WINDOW_OPEN_FOCUS_LABEL   = "フォルダリストを開く(フォーカス)";
		public const Int32    FUNC_DIALOG_MENU_OPEN          = 32;
		public const string   FUNC_DIALOG_MENU_OPEN_LABEL    = "ダイアログメニューを開く";
		public const Int32    FUNC_SELECT_LIST_1             = 101;
		public const string   FUNC_SELECT_LIST_1_LABEL       = "フォルダリスト 1番目選択";
		public const Int32    FUNC_SELECT_LIST_2             = 102;
		public const string   FUNC_SELECT_LIST_2_LABEL       = "フォルダリスト 2番目選択";
		public const Int32    FUNC_SELECT_LIST_3             = 103;
		public const string   FUNC_SELECT_LIST_3_LABEL       = "フォルダリスト 3番目選択";
		public const Int32    FUNC_SELECT_LIST_4             = 104;
		public const string   FUNC_SELECT_LIST_4_LABEL       = "フォルダリスト 4番目選択";
		public const Int32    FUNC_SELECT_LIST_5             = 105;
		public const string   FUNC_SELECT_LIST_5_LABEL       = "フォルダリスト 5番目選択";
		public const Int32    FUNC_SELECT_LIST_6             = 106;
		public const string   FUNC_SELECT_LIST_6_LABEL       = "フォルダリスト 6番目選択";
		public const Int32    FUNC_SELECT_LIST_7             = 107;
		public const string   FUNC_SELECT_LIST_7_LABEL       = "フォルダリスト 7番目選択";
		public const Int32    FUNC_SELECT_LIST_8             = 108;
		public const string   FUNC_SELECT_LIST_8_LABEL       = "フォルダリスト 8番目選択";
		public const Int32    FUNC_SELECT_LIST_9             = 109;
		public const string   FUNC_SELECT_LIST_9_LABEL       = "フォルダリスト 9番目選択";

        // プログラム定数
		public const string NO_PATH_MODULE = "(なし)";
		/// <summary>
		/// Values for nGetUrl in ProgramSetting and DefaultProgramUrl. The upgrade steps in Main
		/// raise matching programs to GET_URL_YES. CheckSettingData turns GET_URL_YES back into
		/// GET_URL_NO for programs that match a default entry marked GET_URL_NO.
		/// </summary>
		public const Int32 GET_URL_IGNORE = 0;
		public const Int32 GET_URL_YES = 1;
		public const Int32 GET_URL_NO = 2;
		/// <summary>
		/// Limits for nFolderHistoryMax, applied unevenly by CheckSettingData. A value below
		/// FOLDER_HISTORY_MIN is reset to FOLDER_HISTORY_INIT rather than raised to the minimum,
		/// while a value above FOLDER_HISTORY_MAX is clamped to it. For example, 50 becomes 1000
		/// and 20000 becomes 10000.
		/// </summary>
		public const Int32 FOLDER_HISTORY_INIT = 1000;
		public const Int32 FOLDER_HISTORY_MAX = 10000;
		public const Int32 FOLDER_HISTORY_MIN = 100;
        /// <summary>
        /// CheckSettingData enforces these caps by truncating arrays: program settings, search-box
        /// history, URL rules and folder groups each to their own maximum, keeping the first
        /// entries. USE_FOLDER_HISTORY_MAX instead sizes sUseFolderHistory in
        /// UpdateUseFolderHistory.
        /// </summary>
        public const Int32 PROGRAM_SETTING_MAX = 100;
        public const Int32 USE_FOLDER_HISTORY_MAX = 9;
        public const Int32 SEARCH_BOX_HISTORY_MAX = 10;
        /// <summary>
        /// Upper bound for nCacheMaxCount; CheckSettingData clamps that setting into 0 to 99.
        /// </summary>
        public const Int32 CACHE_FOLDER_LIST_MAX = 99;
        public const Int32 THUMB_MAX_COUNT = 1000;
        public const Int32 FOLDER_GROUP_MAX = 100;
        public const Int32 FOLDER_GROUP_NAME_MAX_LEN = 30;
        public const Int32 URL_RULE_MAX = 100;
        public const Int32 URL_RULE_NAME_MAX_LEN = 256;
        public const Int32 URL_RULE_MAX_LEN = 1024;
        public const Int32 TOOLBAR_SEPARATOR_MAX = 10;
        public const Int32 THREAD_RUN_MAX = 8;
        /// <summary>
        /// CheckSettingData also uses this value, 20, as the replacement for an out-of-range
        /// nShortPathLen.
        /// </summary>
        public const Int32 DIALOG_MENU_HISTORY_MAX = 20;


		// 表示スタイル定数
		public const Int32 VIEW_TYPE_ICON = 0;
		/// <summary>
		/// View styles for nViewType. CheckSettingData replaces any other value with
		/// VIEW_TYPE_THUMB. On Windows 2000, both InitSettingData and CheckSettingData turn the
		/// thumbnail style into VIEW_TYPE_ICON.
		/// </summary>
		public const Int32 VIEW_TYPE_LIST = 1;
		public const Int32 VIEW_TYPE_DETAIL = 2;
		public const Int32 VIEW_TYPE_TILE = 3;
		public const Int32 VIEW_TYPE_THUMB = 4;
        /// <summary>
        /// The only thumbnail sizes CheckSettingData accepts; any other nThumbSize becomes
        /// THUMB_SIZE_72. The THUMB_PICTURE values are checked the same way and fall back to
        /// THUMB_PICTURE_NONE.
        /// </summary>
        public const Int32 THUMB_SIZE_32 = 32;
        public const Int32 THUMB_SIZE_48 = 48;
        public const Int32 THUMB_SIZE_64 = 64;
        public const Int32 THUMB_SIZE_72 = 72;
        public const Int32 THUMB_SIZE_96 = 96;
        public const Int32 THUMB_SIZE_256 = 256;
        public const Int32 THUMB_PICTURE_NONE = 0;
        public const Int32 THUMB_PICTURE_1 = 1;
        public const Int32 THUMB_PICTURE_4 = 4;

        // URL取得空間深さ定数
        public const Int32 URL_SEARCH_LEVEL_0 = 0;
        /// <summary>
        /// Valid nUrlSearchLevel values. CheckSettingData resets anything else to level 0, and
        /// migration from the XML settings file also turns level 2 into level 0.
        /// </summary>
        public const Int32 URL_SEARCH_LEVEL_1 = 1;
        public const Int32 URL_SEARCH_LEVEL_2 = 2;

        // 設定初期値 定数
        public const Int32 FLW_INIT_WIDTH        = 542;
        /// <summary>
        /// Default size and column widths of the folder list window, used by InitSettingData.
        /// </summary>
        public const Int32 FLW_INIT_HEIGHT       = 200;
		public const Int32 FLW_INIT_SIDE_WIDTH   = 300;
		public const Int32 FLW_INIT_GROUP_WIDTH  = 100;

		// 結合固定位置定義
		public const Int32 JOIN_POS_LEFT    = 0;
		/// <summary>
		/// Valid nJoinPos values. InitSettingData writes 3, the value of JOIN_POS_BOTTOM, and
		/// CheckSettingData falls back to JOIN_POS_BOTTOM.
		/// </summary>
		public const Int32 JOIN_POS_TOP     = 1;
		public const Int32 JOIN_POS_RIGHT   = 2;
		public const Int32 JOIN_POS_BOTTOM  = 3;

		// 移動表示位置定義
		public const Int32 DIALOG_POS_NONE    = 0;
		/// <summary>
		/// nDialogPosition must be one of these three, and CheckSettingData resets other values to
		/// DIALOG_POS_NONE. The delay range below bounds nDialogMoveDelayTime, which is clamped
		/// rather than reset.
		/// </summary>
		public const Int32 DIALOG_POS_CENTER  = 1;
		public const Int32 DIALOG_POS_MANUAL  = 2;

		// 移動表示遅延秒数定義
		public const Int32 DIALOG_MOVE_TIME_MIN = 0;
		public const Int32 DIALOG_MOVE_TIME_MAX = 10;

		// お気に入りフォルダ動作タイプ
		public const Int32 FAVORITE_FOLDER_TYPE_NONE  = 0;
		/// <summary>
		/// Valid nFavoriteFolderType values. InitSettingData writes 3, which equals
		/// FAVORITE_FOLDER_TYPE_ZERO, and CheckSettingData uses the same value as its fallback.
		/// </summary>
		public const Int32 FAVORITE_FOLDER_TYPE_FIRST = 1;
		public const Int32 FAVORITE_FOLDER_TYPE_LAST  = 2;
		public const Int32 FAVORITE_FOLDER_TYPE_ZERO  = 3;

		// お気に入りフォルダアイコンデフォルト位置
		public const Int32 FAVORITE_FOLDER_ICON_TYPE_RESOURCE  = 0;
		/// <summary>
		/// A favorite folder whose icon type is neither of these two is reset by CheckSettingData
		/// to the resource type with the yellow index, an empty file path and file index -1.
		/// </summary>
		public const Int32 FAVORITE_FOLDER_ICON_TYPE_FILE      = 1;
		public const Int32 FAVORITE_ICON_YELLOW                = 0;
		public const Int32 FAVORITE_ICON_WHITE                 = 1;
		public const Int32 FAVORITE_ICON_BLUE                  = 2;
		public const Int32 FAVORITE_ICON_CYAN                  = 3;
		public const Int32 FAVORITE_ICON_GREEN                 = 4;
		public const Int32 FAVORITE_ICON_MAGENTA               = 5;
		public const Int32 FAVORITE_ICON_PURPLE                = 6;
		public const Int32 FAVORITE_ICON_RED                   = 7;

		// お気に入りフォルダ、お気に入りプログラム最大数
		public const Int32 FAVORITE_FOLDER_MAX   = 100;
		/// <summary>
		/// FAVORITE_FOLDER_MAX also caps the program list of each favorite folder.
		/// FAVORITE_PROGRAM_MAX, 50, is the lower bound CheckSettingData applies to nOpacity.
		/// </summary>
		public const Int32 FAVORITE_FOLDER_MENU_MAX = 9;
		public const Int32 FAVORITE_PROGRAM_MAX  = 50;

        // よく使うフォルダ最大数
        public const Int32 EXPLOLER_FOLDER_MENU_MAX = 10;

        // よく使うフォルダ最大数(ダイアログメニュー)
        public const Int32 FOLDER_HISTORY_MENU_MAX = 9;

        // フォルダグループ/ルール タイプ定義
        public const Int32 FOLDER_GROUP_TYPE_GROUP = 0;
        /// <summary>
        /// Values for FolderGroup.nGroupType, matching the 0 to 4 list in that field's comment.
        /// CheckSettingData resets unknown types to FOLDER_GROUP_TYPE_GROUP and unknown icon types
        /// to FOLDER_GROUP_ICON_TYPE_NONE.
        /// </summary>
        public const Int32 FOLDER_GROUP_TYPE_RULE = 1;
        public const Int32 FOLDER_GROUP_TYPE_FAVORITE = 2;
        public const Int32 FOLDER_GROUP_TYPE_URL = 3;
        public const Int32 FOLDER_GROUP_TYPE_DATE = 4;

		// フォルダグループ アイコンデフォルト位置
        public const Int32 FOLDER_GROUP_ICON_TYPE_NONE     = 0;
        public const Int32 FOLDER_GROUP_ICON_TYPE_RESOURCE = 1;
        public const Int32 FOLDER_GROUP_ICON_TYPE_FILE     = 2;
        public const Int32 FOLDER_ICON_YELLOW              = 0;
        public const Int32 FOLDER_ICON_WHITE               = 1;
        public const Int32 FOLDER_ICON_BLUE                = 2;
        public const Int32 FOLDER_ICON_CYAN                = 3;
        public const Int32 FOLDER_ICON_GREEN               = 4;
        public const Int32 FOLDER_ICON_MAGENTA             = 5;
        public const Int32 FOLDER_ICON_PURPLE              = 6;
        public const Int32 FOLDER_ICON_RED                 = 7;

        // プログラム並び順定義
        public const Int32 GROUP_SORT_ASC = 0;
        public const Int32 GROUP_SORT_DESC = 1;
        public const Int32 GROUP_SORT_MATCH_ASC = 2;
        public const Int32 GROUP_SORT_MATCH_DESC = 3;

        // URLルールデフォルト定義
        public const Int32 URL_RULE_TYPE_WILD_CARD = 0;
        /// <summary>
        /// URL rule types; CheckSettingData turns an unknown nRuleType into
        /// URL_RULE_TYPE_WILD_CARD.
        /// </summary>
        public const Int32 URL_RULE_TYPE_REGULAR = 1;
        public const Int32 URL_RULE_TYPE_STRING = 2;

        // WEBURLチェック設定
        public const Int32 WEB_UPDATE_CHECK_INIT = 0;
        /// <summary>
        /// CheckSettingData resets an unknown nWebUpdateCheck to WEB_UPDATE_CHECK_IGNORE and an
        /// unknown nWebCheckStatus to WEB_UPD_STATUS_WAIT. It also caps nUpdateCheckFailCount at
        /// WEB_UPDATE_FAIL_MAX.
        /// </summary>
        public const Int32 WEB_UPDATE_CHECK_DONE = 1;
        public const Int32 WEB_UPDATE_CHECK_IGNORE = 2;

        // WEBURLチェック 状態
        public const Int32 WEB_UPD_STATUS_WAIT = 0;
        public const Int32 WEB_UPD_STATUS_ACCESS = 1;
        public const Int32 WEB_UPD_STATUS_ERROR = 2;
        public const Int32 WEB_UPD_STATUS_NONE = 3;

        // WEBURLチェック 失敗回数MAX
        public const Int32 WEB_UPDATE_FAIL_MAX = 10;

        // ツールバーボタン定義
        public const Int32 TOOLBAR_ID_FILTER = 0;
        /// <summary>
        /// Toolbar button IDs stored in nToolbarButton; CheckSettingData removes any ID not listed
        /// here. Some of these values also act as sizes and indexes in this class. TOOLBAR_ID_HELP
        /// (15) sizes defaultProgramUrl, TOOLBAR_ID_CLOSE and TOOLBAR_ID_RELOAD index its last two
        /// entries, and TOOLBAR_ID_RELOAD (14) sizes the default layout in InitToolbarButton.
        /// Renumbering an ID therefore changes those arrays.
        /// </summary>
        public const Int32 TOOLBAR_ID_VIEW = 1;
        public const Int32 TOOLBAR_ID_SORT = 2;
        public const Int32 TOOLBAR_ID_FAVORITE = 3;
        public const Int32 TOOLBAR_ID_EXPLOLER = 4;
        public const Int32 TOOLBAR_ID_GROUP_LIST = 5;
        public const Int32 TOOLBAR_ID_INFOICON = 6;
        public const Int32 TOOLBAR_ID_PROGRAMTITLE = 7;
		public const Int32 TOOLBAR_ID_SEPARATOR = 10;
        public const Int32 TOOLBAR_ID_DELETE = 11;
        public const Int32 TOOLBAR_ID_COPY = 12;
        public const Int32 TOOLBAR_ID_CLOSE = 13;
        public const Int32 TOOLBAR_ID_RELOAD = 14;
		public const Int32 TOOLBAR_ID_HELP = 15;
		public const Int32 TOOLBAR_ID_SETTING = 16;
        public const Int32 TOOLBAR_ID_URL_CHECK = 17;

		#region メイン処理

		// 変数
		private static Mutex mutexObject;
		/// <summary>
		/// Name of the mutex that marks the resident copy; Main sets it to APP_NAME on every path.
		/// </summary>
		private static string sAppGlobalName;

		/// <summary>
		/// Key passed to the XML loader when migrating SettingData.cfg. It stays empty until Main
		/// builds it, which happens after InitSettingData and before any settings file is read.
		/// </summary>
		public static string sSettingKey = "";
		/// <summary>
		/// Set by UpdateUseFolderHistory to the folder of the newest history entry, or to empty
		/// when there is no history.
		/// </summary>
		public static string sLastUseFolder = "";
		/// <summary>
		/// Holds up to USE_FOLDER_HISTORY_MAX distinct recent folders other than sLastUseFolder.
		/// UpdateUseFolderHistory rebuilds it and shrinks its length to the number of folders
		/// found.
		/// </summary>
		public static string[] sUseFolderHistory = new string[USE_FOLDER_HISTORY_MAX];
		/// <summary>
		/// Built-in table of program file names and window classes, filled at the start of Main.
		/// CheckSettingData reads it, so Main must fill it before that call.
		/// </summary>
		public static DefaultProgramUrl[] defaultProgramUrl = new DefaultProgramUrl[0];
		/// <summary>
		/// Grows by one entry for each new program path GetCacheProgramIcon sees; this class never
		/// removes entries.
		/// </summary>
		public static CacheProgramIcon[] cacheProgramIcon = new CacheProgramIcon[0];
		public static CacheThumbImage[] cacheThumbImage = new CacheThumbImage[0];
		public static bool bExitMain = false;
		/// <summary>
		/// Settings shared by the whole program. Because it is a struct, assigning it copies the
		/// value fields, while the arrays inside are still shared references.
		/// </summary>
		public static SettingData settingData = new SettingData();
		/// <summary>
		/// Path of Icon.dat in the settings folder; Main sets it and includes the file in the daily
		/// backup.
		/// </summary>
		public static string sIconDataFileName = "";
		/// <summary>
		/// Main overwrites this initial value before anything else reads it. InitSettingData and
		/// CheckSettingData both branch on it, so OS detection has to run first.
		/// </summary>
		public static Int32 nOsVersion = OS_VER_WIN_XP;

		// プログラム起動日時
		public static DateTime dtStartDate = DateTime.Now;
		/// <summary>
		/// UI culture LCID; Main reads it again at startup.
		/// </summary>
		public static Int32 nLanguageNumber = CultureInfo.CurrentUICulture.LCID;
		/// <summary>
		/// Main stamps this right after the folder history is sorted and the recent list rebuilt.
		/// </summary>
		public static DateTime dtUpdateFolderHistory = DateTime.Now;
		public static DateTime dtUpdateSetting = DateTime.Now;

		/// <summary>
		/// Swap buffer used by QSortFolderHistoryDate_Partition. Because it is static, it holds the
		/// last swapped element after any quicksort call.
		/// </summary>
		private static FolderHistory fhWorkCompareSwap = new FolderHistory();

		// 初期処理
		[STAThread]
		static void Main(string[] sArgs)
		{
			string sWorkString;
			object objWork;
            double version;
            Boolean bHookResult;
            IntPtr hWork;
			string sCKey;

			try
			{
				// OS情報の取得
				OperatingSystem osInfo = Environment.OSVersion;
				// Start from the unsupported code, so any platform or version not matched below
				// ends startup.
				nOsVersion = OS_VER_ETC;
				if (osInfo.Platform == PlatformID.Win32NT)
				{
					switch (osInfo.Version.Major)
					{
						// For any major version other than 6, only the minor number decides.
						// Minors 0, 1 and 2 map to the 2000, XP and 64-bit XP codes; any other
						// minor leaves OS_VER_ETC.
						default:
							switch (osInfo.Version.Minor)
							{
								case 0:		// 2000
									nOsVersion = OS_VER_WIN_2000;
									break;
								case 1:		// XP 32bit
									nOsVersion = OS_VER_WIN_XP;
									break;
								case 2:		// XP 64bit
									nOsVersion = OS_VER_WIN_XP64;
									break;
							}
							break;
						case 6:
							switch (osInfo.Version.Minor)
							{
								case 0:		// Vista
									nOsVersion = OS_VER_WIN_VISTA;
									break;
								case 1:		// 7
									nOsVersion = OS_VER_WIN_7;
									break;
								case 2:		// 8
									nOsVersion = OS_VER_WIN_8;
									break;
							}
							break;
					}
				}
				// Only the six mapped versions continue. For example, major 6 minor 3 matches no
				// case in the inner switch, keeps OS_VER_ETC and shows the unsupported message.
				if (nOsVersion != OS_VER_WIN_2000 &&
					nOsVersion != OS_VER_WIN_XP &&
					nOsVersion != OS_VER_WIN_XP64 &&
					nOsVersion != OS_VER_WIN_VISTA &&
					nOsVersion != OS_VER_WIN_7 &&
					nOsVersion != OS_VER_WIN_8)
				{
					sWorkString = "未対応のWindowsです";
					MessageBox.Show(sWorkString, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// OSのタイプを取得
				if (nOsVersion == OS_VER_WIN_7 ||
					nOsVersion == OS_VER_WIN_8 ||
					nOsVersion == OS_VER_WIN_VISTA)
				{
					// GetNativeSystemInfo is called only on Vista, 7 and 8; on 2000 and XP,
					// b64bitOs keeps its false default.
					clsWinAPI.SYSTEM_INFO sInfo = new clsWinAPI.SYSTEM_INFO();
					clsWinAPI.GetNativeSystemInfo(ref sInfo);
					if ((sInfo.dwOemId.wProcessorArchitecture & 9) == 9) 
					{
						// x64アーキテクチャーのOS
						b64bitOs = true;
					} 
					else 
					{
						// x86アーキテクチャーのOS
						b64bitOs = false;
					}
				}

				// 起動時の待ち時間
				if (sArgs.Length > 0 && sArgs[0].Length > 6 && sArgs[0].Substring(0, 6).ToUpper().CompareTo("-DELAY") == 0)
				{
					// -DELAYn sleeps n seconds before anything else: "-DELAY30" gives Substring(6)
					// = "30" and a 30000 ms wait. The argument must be longer than six characters.
					// A non-numeric remainder makes Convert.ToInt32 throw, which the outer catch
					// reports as a startup error. Zero or negative values skip the wait.
					Int32 nWaitTime;
					nWaitTime = Convert.ToInt32(sArgs[0].Substring(6));
					if (nWaitTime > 0)
					{
						Thread.Sleep((nWaitTime * 1000));
					}
				}

				// 変数初期化
				nLanguageNumber = CultureInfo.CurrentUICulture.LCID;
				dtStartDate = DateTime.Now;

				// 対象プログラム初期データの登録
				Array.Resize(ref defaultProgramUrl, TOOLBAR_ID_HELP);
				// The table is sized by TOOLBAR_ID_HELP (15) and filled at indexes 0 to 14, the
				// last two through TOOLBAR_ID_CLOSE (13) and TOOLBAR_ID_RELOAD (14). Each entry
				// pairs a module or program file name with the window class name it is matched
				// against.
				defaultProgramUrl[0].sProgramName = "IEFRAME.dll";
				defaultProgramUrl[0].sClassName = "IEFrame";
				defaultProgramUrl[0].nGetUrl = GET_URL_YES;
				defaultProgramUrl[1].sProgramName = "BROWSEUI.dll";
				defaultProgramUrl[1].sClassName = "IEFrame";
				defaultProgramUrl[1].nGetUrl = GET_URL_YES;
				defaultProgramUrl[2].sProgramName = "xul.dll";
				defaultProgramUrl[2].sClassName = "MozillaUIWindowClass";
				defaultProgramUrl[2].nGetUrl = GET_URL_YES;
				defaultProgramUrl[3].sProgramName = "Opera.dll";
				defaultProgramUrl[3].sClassName = "OpWindow";
				defaultProgramUrl[3].nGetUrl = GET_URL_YES;
				defaultProgramUrl[4].sProgramName = "Sleipnir.exe";
				defaultProgramUrl[4].sClassName = "SleipnirMainWindow";
				defaultProgramUrl[4].nGetUrl = GET_URL_YES;
				defaultProgramUrl[5].sProgramName = "Donut.exe";
				defaultProgramUrl[5].sClassName = "WTL:DonutRAPT";
				defaultProgramUrl[5].nGetUrl = GET_URL_YES;
				// This is the only entry marked GET_URL_NO. It is therefore the one the final loop
				// of CheckSettingData uses to switch matching saved programs off.
				defaultProgramUrl[6].sProgramName = "MSOE.DLL";
				defaultProgramUrl[6].sClassName = "Outlook Express Browser Class";
				defaultProgramUrl[6].nGetUrl = GET_URL_NO;
				defaultProgramUrl[7].sProgramName = "shdoclc.dll";
				defaultProgramUrl[7].sClassName = "#32770";
				defaultProgramUrl[7].nGetUrl = GET_URL_YES;
				defaultProgramUrl[8].sProgramName = "ieframe.dll";
				defaultProgramUrl[8].sClassName = "#32770";
				defaultProgramUrl[8].nGetUrl = GET_URL_YES;
				defaultProgramUrl[9].sProgramName = "#32770";
				defaultProgramUrl[9].sClassName = "#32770";
				defaultProgramUrl[9].nGetUrl = GET_URL_YES;
				defaultProgramUrl[10].sProgramName = "chrome.exe";
				defaultProgramUrl[10].sClassName = "Chrome_WidgetWin_0";
				defaultProgramUrl[10].nGetUrl = GET_URL_YES;
				defaultProgramUrl[11].sProgramName = "chrome.exe";
				defaultProgramUrl[11].sClassName = "Chrome_WindowImpl_0";
				defaultProgramUrl[11].nGetUrl = GET_URL_YES;
				defaultProgramUrl[12].sProgramName = "xul.dll";
				defaultProgramUrl[12].sClassName = "MozillaWindowClass";
				defaultProgramUrl[12].nGetUrl = GET_URL_YES;
				defaultProgramUrl[TOOLBAR_ID_CLOSE].sProgramName = "Opera.dll";
				defaultProgramUrl[TOOLBAR_ID_CLOSE].sClassName = "OperaWindowClass";
				defaultProgramUrl[TOOLBAR_ID_CLOSE].nGetUrl = GET_URL_YES;
				defaultProgramUrl[TOOLBAR_ID_RELOAD].sProgramName = "firefox.exe";
				defaultProgramUrl[TOOLBAR_ID_RELOAD].sClassName = "MozillaWindowClass";
				defaultProgramUrl[TOOLBAR_ID_RELOAD].nGetUrl = GET_URL_YES;

				// セマフォの設定
				osInfo = Environment.OSVersion;
				// Both branches choose APP_NAME, so the mutex name does not depend on this
				// platform check.
				if (osInfo.Platform == PlatformID.Win32NT &&
					osInfo.Version.Major >= 5)
				{
					sAppGlobalName = APP_NAME;
				}
				else
				{
					sAppGlobalName = APP_NAME;
				}
				try
				{
					// The mutex is created without taking ownership; ownership is tested below
					// with a zero-timeout WaitOne. Only ApplicationException is handled here, and
					// other exceptions reach the outer catch.
					mutexObject = new Mutex(false, sAppGlobalName);
				}
				catch (ApplicationException)
				{
					sWorkString = "起動中にエラーが発生しました";
					MessageBox.Show(sWorkString, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// Looks for a top-level window titled APP_NAME, which is how a running copy is
				// detected and later addressed.
				hWork = clsWinAPI.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, APP_NAME);
				// A copy becomes resident only if it gets the mutex at once and no window with the
				// APP_NAME title exists. If either test fails, it acts as a launcher for the
				// running copy.
				if (mutexObject.WaitOne(0, false) && hWork.ToInt32() <= 0)
				{
					// 起動にセマフォを使用、引数に[-EXIT]の指定がある場合は常駐しない
					if (sArgs.Length == 1 && sArgs[0].Length > 0 && sArgs[0].CompareTo("-EXIT") == 0)
					{
						// When no copy is resident, -EXIT given as the only argument simply ends
						// the process. This comparison is case-sensitive, unlike the uppercased
						// -OPEN and -EXIT checks in the launcher branch.
						return;
					}

					#region --- 変数・初期データセット ---

					// 設定情報初期化
					if (InitSettingData(ref settingData) == false)
					{
						// InitSettingData fills every field with a default before any file is
						// read, so a missing or unreadable settings file still leaves a complete
						// structure. It returns false only when an exception occurs.
						sWorkString = "初期化処理でエラーが発生しました(設定情報)";
						MessageBox.Show(sWorkString, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

					// 初期化データファイル名セット
					sIconDataFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
												Path.DirectorySeparatorChar +
												CFGFILE_DIR +
												Path.DirectorySeparatorChar +
												"Icon.dat";

                    // 設定情報ファイル名
                    string sSettingFileNameOld;
                    // The older XML settings file is read only when SettingData.dat is absent.
                    // After a successful migration it is renamed with a _Ver0.96.bak suffix, so it
                    // is not read again.
                    sSettingFileNameOld = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                              Path.DirectorySeparatorChar +
                                              CFGFILE_DIR +
                                              Path.DirectorySeparatorChar +
                                              "SettingData.cfg";

                    // 設定情報XML暗号化キー、文字数分ループ
					sSettingKey = "";
					// Builds the key by interleaving characters. For each index i of SETTING_KEY_A
					// it appends the character of SETTING_KEY_C counted from the end, the i-th
					// character of SETTING_KEY_A, the character of APP_NAME at Length - 2i - 1,
					// and the character of SETTING_KEY_D counted from the end. With n characters
					// in SETTING_KEY_A, the key has 4n characters.
					for (Int32 nLoop = SETTING_KEY_A.Length, nLoop2 = 0; nLoop2 < nLoop; nLoop2++)
					{
						sSettingKey = sSettingKey + SETTING_KEY_C.Substring((nLoop - nLoop2 - 1), 1);
						sSettingKey = sSettingKey + SETTING_KEY_A.Substring((nLoop2), 1);
						sSettingKey = sSettingKey + APP_NAME.Substring((APP_NAME.Length - nLoop2 * 2 - 1), 1);
						sSettingKey = sSettingKey + SETTING_KEY_D.Substring((nLoop - nLoop2 - 1), 1);
					}

					// テンポラリフォルダのチェック(フォルダがとれないときがあるので、リトライをかけてみる)
					try
					{
						// The temp folder is checked up to six times, 10 seconds apart, so for
						// about a minute at most. It is then checked once more through a fresh
						// GetTempPath call, and only that last check decides whether startup
						// stops. Any exception in this block is swallowed and startup goes on.
						sCKey = Path.GetTempPath();
						for (Int32 nLoop = 0; nLoop < 6; nLoop++)
						{
							if (Directory.Exists(sCKey) == true)
							{
								break;
							}
							Thread.Sleep(10000);
						}
						if (Directory.Exists(Path.GetTempPath()) == false)
						{
							MessageBox.Show(("テンポラリフォルダ(" + Path.GetTempPath() + ")が無効のため、" + Environment.NewLine + "フォルダの足あとの常駐を中止しました。"), APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					catch (Exception e)
					{
						StackTrace sTrace = new StackTrace(e, true);

					}

					// 設定情報読み込み
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                                    Path.DirectorySeparatorChar +
                                    CFGFILE_DIR +
                                    Path.DirectorySeparatorChar +
                                    "SettingData.dat") == true)
                    {
                        // The current format is loaded into a separate structure, so a failed load
                        // leaves the defaults from InitSettingData in settingData.
                        SettingData r;
                        string sErr;
                        r = new SettingData();
                        sErr = "";
                        // On failure the loader's message is shown and startup continues with the
                        // defaults.
                        if (clsSettingData.Load(ref r, out sErr) == false)
                        {
							MessageBox.Show((sErr + Environment.NewLine + "初期状態でフォルダの足あとを起動します。"), APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }
                        else
                        {
                            // The version is folded into one number as Major + Minor/10 +
                            // Build/100; for example, assembly version 1.4.7 gives 1.47. The saved
                            // nVersionNumber uses the same form, so the two compare directly.
                            double nVersion = Assembly.GetAssembly(typeof(Program)).GetName().Version.Major + 
                                              Assembly.GetAssembly(typeof(Program)).GetName().Version.Minor / 10d +
                                              Assembly.GetAssembly(typeof(Program)).GetName().Version.Build / 100d;
                            // A file saved by a newer version needs confirmation. Cancel ends
                            // startup without adopting the file; OK adopts it and restamps it with
                            // the running version.
                            if (r.nVersionNumber > nVersion)
                            {
                                DialogResult r3;
                                r3 = MessageBox.Show(("新しいバージョンの設定ファイルです。上書きしてよろしいですか？" + Environment.NewLine + Environment.NewLine + "フォルダの足あと バージョン" + nVersion.ToString("#0.00") + Environment.NewLine + "設定ファイル バージョン" + r.nVersionNumber.ToString("#0.00")), APP_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                                if (r3 != DialogResult.OK)
                                {
                                    MessageBox.Show("フォルダの足あとの常駐を中止しました。", APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                            // Upgrade steps run in ascending order, each only for files older than
                            // its threshold, so a file from before 1.1 goes through all five. An
                            // exception inside them is caught silently and skips the remaining
                            // steps, but the loaded data is still adopted below.
                            try
                            {
                                // Ver 1.1へのバージョンアップ対応
                                if (r.nVersionNumber < 1.1d)
                                {
                                    // Sets GET_URL_YES on the first program whose file name
                                    // matches the listed executable, then stops looking; later
                                    // matches keep their value.
                                    for (Int32 i = 0 ; i < r.ProgramSetting.Length ; i++)
                                    {
                                        if (Path.GetFileName(r.ProgramSetting[i].sProgramPath).CompareTo("chrome.exe") == 0)
                                        {
                                            r.ProgramSetting[i].nGetUrl = GET_URL_YES;
                                            break;
                                        }
                                    }
                                    clsWinAPI.VersionRun();
                                }

                                // Ver 1.4へのバージョンアップ対応
                                if (r.nVersionNumber < 1.4d)
                                {
                                    // Window class names are passed through Path.GetFileName,
                                    // which returns a name without path separators unchanged. Only
                                    // the first program matching either listed class is changed.
                                    for (Int32 i = 0 ; i < r.ProgramSetting.Length ; i++)
                                    {
                                        if (Path.GetFileName(r.ProgramSetting[i].sClassName).CompareTo("MozillaWindowClass") == 0 ||
                                            Path.GetFileName(r.ProgramSetting[i].sClassName).CompareTo("MozillaUIWindowClass") == 0)
                                        {
                                            r.ProgramSetting[i].nGetUrl = GET_URL_YES;
                                            break;
                                        }
                                    }
                                }

                                // Ver 1.45へのバージョンアップ対応
                                if (r.nVersionNumber < 1.45d)
                                {
                                    // Two separate searches, each changing only the first program
                                    // with its class name.
                                    for (Int32 i = 0 ; i < r.ProgramSetting.Length ; i++)
                                    {
                                        if (Path.GetFileName(r.ProgramSetting[i].sClassName).CompareTo("Chrome_WidgetWin_0") == 0)
                                        {
                                            r.ProgramSetting[i].nGetUrl = GET_URL_YES;
                                            break;
                                        }
                                    }
                                    for (Int32 i = 0 ; i < r.ProgramSetting.Length ; i++)
                                    {
                                        if (Path.GetFileName(r.ProgramSetting[i].sClassName).CompareTo("OperaWindowClass") == 0)
                                        {
                                            r.ProgramSetting[i].nGetUrl = GET_URL_YES;
                                            break;
                                        }
                                    }
                                }

                                // Ver 1.46へのバージョンアップ対応
                                if (r.nVersionNumber < 1.46d)
                                {
                                    // Same pattern as the previous step: the first match for each
                                    // of the two classes is set to GET_URL_YES.
                                    for (Int32 i = 0 ; i < r.ProgramSetting.Length ; i++)
                                    {
                                        if (Path.GetFileName(r.ProgramSetting[i].sClassName).CompareTo("Chrome_WidgetWin_1") == 0)
                                        {
                                            r.ProgramSetting[i].nGetUrl = GET_URL_YES;
                                            break;
                                        }
                                    }
                                    for (Int32 i = 0 ; i < r.ProgramSetting.Length ; i++)
                                    {
                                        if (Path.GetFileName(r.ProgramSetting[i].sClassName).CompareTo("MozillaUIWindowClass") == 0)
                                        {
                                            r.ProgramSetting[i].nGetUrl = GET_URL_YES;
                                            break;
                                        }
                                    }
                                }

                                // Ver 1.47へのバージョンアップ対応
                                if (r.nVersionNumber < 1.47d)
                                {
                                    // Unlike the earlier steps this loop has no break, so every
                                    // program with this class name is switched to GET_URL_YES.
                                    for (Int32 i = 0 ; i < r.ProgramSetting.Length ; i++)
                                    {
                                        if (Path.GetFileName(r.ProgramSetting[i].sClassName).CompareTo("Alternate Modal Top Most") == 0)
                                        {
                                            r.ProgramSetting[i].nGetUrl = GET_URL_YES;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // The loaded settings replace the defaults as a whole, and
                            // nVersionNumber is replaced by the running version.
                            settingData = r;
                            settingData.nVersionNumber = nVersion;
                        }
                    }
                    else if (File.Exists(sSettingFileNameOld) == true)
                    {
						// 設定情報読み込み
                        objWork = settingData;
                        // settingData is boxed into objWork, which copies the struct; the loader
                        // fills the boxed copy. The result reaches settingData only through the
                        // cast further down. sSettingKey is passed as the key, so it has to be
                        // built before this call.
                        if (clsControlXml.LoadXmlStruct(sSettingFileNameOld, true, ref objWork, sSettingKey, true) == false)
                        {
							MessageBox.Show("旧設定情報ファイルの読み込みに失敗しました。" + Environment.NewLine + "初期状態でフォルダの足あとを起動します。", APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
                            version = Assembly.GetAssembly(typeof(Program)).GetName().Version.Major +
                                         Assembly.GetAssembly(typeof(Program)).GetName().Version.Minor / 10d +
                                         Assembly.GetAssembly(typeof(Program)).GetName().Version.Build / 100d;
                            // Same version gate as for SettingData.dat: a newer file needs
                            // confirmation, and Cancel ends startup.
                            if (((Program.SettingData)objWork).nVersionNumber > version)
							{
								DialogResult r3;
								r3 = MessageBox.Show(("新しいバージョンの設定ファイルです。上書きしてよろしいですか？" + Environment.NewLine + Environment.NewLine + "フォルダの足あと バージョン" + version.ToString("#0.00") + Environment.NewLine + "設定ファイル バージョン" + ((Program.SettingData)objWork).nVersionNumber.ToString("#0.00")), APP_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
								if (r3 != DialogResult.OK)
								{
									MessageBox.Show("フォルダの足あとの常駐を中止しました。", APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
									return;
								}
							}
							settingData = (SettingData)objWork;
							settingData.nVersionNumber = version;

							// デフォルトのツールバー設定と一緒の場合はデフォルトに再設定する
							if (settingData.nToolbarButton.Length == 12 &&
								settingData.nToolbarButton[0] == TOOLBAR_ID_FILTER &&
								settingData.nToolbarButton[1] == TOOLBAR_ID_SEPARATOR &&
								settingData.nToolbarButton[2] == TOOLBAR_ID_VIEW &&
								settingData.nToolbarButton[3] == TOOLBAR_ID_SORT &&
								settingData.nToolbarButton[4] == TOOLBAR_ID_FAVORITE &&
								settingData.nToolbarButton[5] == TOOLBAR_ID_EXPLOLER &&
								settingData.nToolbarButton[6] == TOOLBAR_ID_SEPARATOR &&
								settingData.nToolbarButton[7] == TOOLBAR_ID_INFOICON &&
								settingData.nToolbarButton[8] == TOOLBAR_ID_PROGRAMTITLE &&
								settingData.nToolbarButton[9] == TOOLBAR_ID_SEPARATOR &&
								settingData.nToolbarButton[10] == TOOLBAR_ID_SETTING &&
								settingData.nToolbarButton[11] == TOOLBAR_ID_HELP)
							{
								// A layout that exactly matches the twelve entries checked above
								// is treated as the old default and replaced with the current
								// fourteen-entry default. Any customised layout is kept.
								InitToolbarButton(ref settingData.nToolbarButton);
							}

                            // URL取得空間深さ定数MAX対応
                            if (settingData.nUrlSearchLevel == URL_SEARCH_LEVEL_2)
                            {
                                // During migration, level 2 from the old file is reduced to level
                                // 0.
                                settingData.nUrlSearchLevel = URL_SEARCH_LEVEL_0;
                            }

							// 設定XML情報を保存
							if (clsSettingData.Save(settingData) == false)
							{
								MessageBox.Show("設定情報の保存に失敗しました。", APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
							{
                                // The migrated settings are saved in the new format first, and the
                                // old file is renamed only if that succeeds. An earlier backup is
                                // deleted first because File.Move fails when the target exists. If
                                // saving fails, the old file stays in place, so the next start
                                // repeats the migration.
                                if (File.Exists(sSettingFileNameOld + "_Ver0.96.bak") == true)
                                {
                                    File.Delete(sSettingFileNameOld + "_Ver0.96.bak");
                                }
                                File.Move(sSettingFileNameOld, sSettingFileNameOld + "_Ver0.96.bak");
                            }
						}
                    }


                    // 機能キー登録
					if (RegistKeyAssign(ref settingData.KeyAssign) == false)
					{
						// A failure only shows this message and startup continues. RegistKeyAssign
						// adds a default entry for every defined function that has no saved key,
						// so CheckSettingData later finds each code.
						sWorkString = "初期化処理でエラーが発生しました(機能キー登録)";
						MessageBox.Show(sWorkString, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					// 使用フォルダ履歴情報ソートする
					MargeSortFolderHistoryDate(ref settingData.FolderHistory, 0, (settingData.FolderHistory.Length - 1));
					// The sort above orders history newest first. UpdateUseFolderHistory takes
					// index 0 as the last used folder, and CheckSettingData keeps the first
					// nFolderHistoryMax entries, so both depend on this order.
					dtUpdateFolderHistory = DateTime.Now;
					UpdateUseFolderHistory();

					// 設定情報のデータチェック
					CheckSettingData(ref settingData);

                    #endregion

                    // DLLのバージョンチェック
                    version = Assembly.GetAssembly(typeof(Program)).GetName().Version.Major +
                          Assembly.GetAssembly(typeof(Program)).GetName().Version.Minor / 10d +
                          Assembly.GetAssembly(typeof(Program)).GetName().Version.Build / 100d;
					// Keeps two decimals by truncation: version * 100 is floored and divided back,
					// so 1.47 stays 1.47 and any further digits are cut.
					version = Math.Floor(version * 100) / 100;
					// The DLL also receives the history count as it stands before
					// CheckSettingData's trim, since that runs earlier in the code above. A false
					// result stops startup before the backup and the main form.
					bHookResult = CheckDllVersion(version, settingData.FolderHistory.Length);
                    if (bHookResult == false)
                    {
                        sWorkString = "DLLのバージョンが異なります。フォルダの足あとを再インストールしてください。";
                        MessageBox.Show(sWorkString, APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
					// With auto backup on, backups are made at most once a day, measured from
					// dtBeforeBackup.
					if (settingData.bAutoBackup)
					{
						DateTime dtBkDate;
						dtBkDate = DateTime.Now;
						try
						{
							// Round-trips the stored date through ToString and TryParse. If
							// parsing fails, TryParse leaves DateTime.MinValue, which counts as
							// more than a day old and forces a backup.
							DateTime.TryParse(settingData.dtBeforeBackup.ToString(), out dtBkDate);
						}
						catch { }
						// A backup runs when the last backup plus one day is earlier than now. For
						// example, a backup at 9:00 yesterday allows a new one after 9:00 today.
						if (dtBkDate.AddDays(1).CompareTo(DateTime.Now) < 0)
						{
							// 1日以上経過している場合は自動バックアップする。
							string sBackFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
																					Path.DirectorySeparatorChar +
																					CFGFILE_DIR +
																					Path.DirectorySeparatorChar +
																					"SettingData.dat";
							string sFolderHistoryFileName = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
																			Path.DirectorySeparatorChar +
																			CFGFILE_DIR +
																			Path.DirectorySeparatorChar +
																			"FolderHistroy.dat";
							// Each .bak is deleted before copying because File.Copy without
							// overwrite fails on an existing target, and File.Delete does nothing
							// when the file is missing. The history file is copied only together
							// with SettingData.dat.
							if (File.Exists(sBackFileName) == true)
							{
								File.Delete((sBackFileName + ".bak"));
								File.Copy(sBackFileName, (sBackFileName + ".bak"));

								if (File.Exists(sFolderHistoryFileName) == true)
								{
									File.Delete((sFolderHistoryFileName + ".bak"));
									File.Copy(sFolderHistoryFileName, (sFolderHistoryFileName + ".bak"));
								}

								// The backup date is updated only in the in-memory settings, and
								// only when SettingData.dat existed. The icon data below is copied
								// whenever its file exists.
								settingData.dtBeforeBackup = DateTime.Now;
							}
							if (File.Exists(sIconDataFileName) == true)
							{
								File.Delete((sIconDataFileName + ".bak"));
								File.Copy(sIconDataFileName, (sIconDataFileName + ".bak"));
							}
						}
					}

					// 起動
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					// Application.Run blocks until the main form closes; the mutex is released
					// afterwards so another copy can become resident.
					MainForm mFolderList = new MainForm(sArgs);
					Application.Run(mFolderList);

					// セマフォを解除する
					mutexObject.ReleaseMutex();
				}
				else
				{
					// 常駐中の場合の控え目起動処理
					hWork = clsWinAPI.FindWindowEx(IntPtr.Zero, IntPtr.Zero, null, APP_NAME);
					// Launcher branch. Compared without regard to case, -OPEN posts WM_COMMAND
					// with 10000 and -EXIT posts WM_COMMAND with 90000 to the resident window.
					// Other arguments, or a missing window, do nothing.
					if (hWork.ToInt32() > 0)
					{
						if (sArgs.Length > 0)
						{
							if (sArgs[0].ToUpper().CompareTo("-OPEN") == 0)
							{
								clsWinAPI.PostMessage(hWork, clsWinAPI.WM_COMMAND, 10000, 0);
							}
							else if (sArgs[0].ToUpper().CompareTo("-EXIT") == 0)
							{
								clsWinAPI.PostMessage(hWork, clsWinAPI.WM_COMMAND, 90000, 0);
							}
						}

					}
				}

				// セマフォの解除
				mutexObject.Close();
			}
			catch (Exception e)
			{
				// All startup exceptions end here and are shown before the process exits.
				StackTrace sTrace = new StackTrace(e, true);
				MessageBox.Show(("起動中にエラーが発生しました" + Environment.NewLine + e.Message), APP_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

			}

		}

		#endregion

		#region 初期設定データ情報

		// --- 設定情報 ---
		[Serializable]
		public struct SettingData
		{
			/// <summary>
			/// Version in the Major + Minor/10 + Build/100 form; Main compares it with the running
			/// version and overwrites it after loading.
			/// </summary>
			public double nVersionNumber;                    // 更新バージョン番号
			public bool bAutoBackup;
			public DateTime dtBeforeBackup;
			public bool bSettingFileCrypt;
			/// <summary>
			/// Kept newest first after Main's sort and trimmed to nFolderHistoryMax by
			/// CheckSettingData.
			/// </summary>
			public FolderHistory[] FolderHistory;            // 使用フォルダ履歴リスト
			public int nFolderHistoryMax;                    // 使用フォルダ履歴最大数
			public ProgramSetting[] ProgramSetting;          // 監視対象プログラム設定リスト
			public FavoriteFolder[] FavoriteFolder;          // お気に入りフォルダリスト
			public int nFavoriteFolderType;
			public int nLeft;                                // 一覧表示左端
			public int nTop;                                 // 一覧表示上端
			public int nWidth;                               // 一覧表示幅
			public int nHeight;                              // 一覧表示高
			public int nWidthFolder;                         // フォルダ欄の列幅
			public int nWidthProgramPath;                    // プログラムパス欄の列幅
			public int nWidthUpdateTime;                     // 更新時刻欄の列幅
			public int nWidthUrlString;                      // URL欄の列幅
			public int nWidthOrder;                          // 並び順欄の列幅
			public int nOpacity;                             // 不透明度
			public int nIntervalTime;                        // 移動表示遅延時間
			public bool bOpenAutoMove;                       // 自動位置調整
			public bool bOpenAutoList;                       // リスト開物を自動で開く
			public bool bOpenActive;                         // 使用プログラムの起動直後リスト表示
			public bool bLearnHistory;                       // 使用フォルダを履歴に学習させる
			public bool bJoinDialog;                         // プログラムに結合して自動位置調整する
			public Int32 nJoinPos;                           // 結合時のｳｨﾝﾄﾞｳ固定位置
			public Int32 nViewType;                          // 表示スタイル
			public Int32 nAdjustLeft;                        // ダイアログ調整左位置値
			public Int32 nAdjustTop;                         // ダイアログ調整上位置値
			public bool bChildFolderList;                    // 子フォルダを一覧に含める
			public bool bAdjustDlgSize;                      // 移動表示時にサイズも調整する
			public bool bDesktopInside;                      // デスクトップの内側に調整する
			public bool bDisplayFolderPath;                  // フォルダパスを表示する
			public bool bDisplaySpecialFolder;               // 特殊フォルダを表示する
			public bool bInitGetUrl;                         // 新しいURLの初期取得方法
			public bool bInitProgramIgnore;                  // 新規プログラムの初期値無視
			public bool bImeOpacityCtrl;                     // IMEの不透明度を100%に
			public bool bViewWndTitle;                       // ウィンドウのタイトルを表示
			public bool bViewToolbar;                        // ツールバーを表示する
			public bool bViewSearchBox;
			public bool bViewStatusLabel;
			public bool bShortPath;                          // フォルダパスを短縮表記する
			public Int32 nShortPathLen;                     // フォルダパスを短縮表記する文字制限
			/// <summary>
			/// Clamped to 0 to CACHE_FOLDER_LIST_MAX by CheckSettingData; defaults to 10.
			/// </summary>
			public Int32 nCacheMaxCount;
			public Int32 nThumbSize;                        // 画像ファイルのサムネール画像サイズ
			public Int32 nThumbPicture;					    // サムネール画像書庫フォルダ
            public bool bToolTipView;                        // フォルダの一覧でポインタを重ねると初めてのフォルダでもツールチップ表示時刻をゼロにする
            public bool bLikeProgramMatch;                   // 使用プログラムおすすめ順で類似プログラムを含めて並び替える
            public bool bShowPopupMessage;                   // URLを取得できないプログラム起動時に表示
            public Int32 nGroupListWidth;                    // グループ一覧ﾘｽﾄﾏﾈｰｼﾞｬｰｺﾝﾄﾛｰﾙの表示幅
            public bool bGroupListView;                      // グループ一覧ﾘｽﾄﾏﾈｰｼﾞｬｰｺﾝﾄﾛｰﾙの表示状態を保持する
            public bool bDialogMenu;                         // ダイアログにフォルダ名を入力するメニューを表示する
            public bool bDialogMenuOkBtn;                    // ダイアログメニューにOKの時だけアクティブにするボタンを表示する
            public Int32 nDialogPosition;                    // ダイアログメニューの表示位置
            public bool bDialogFlwSizeContain;               // 自フォームの移動固定値にダイアログメニューサイズを含める
            public Int32 nDialogPosX;                        // ダイアログメニューの指定表示位置X
            public Int32 nDialogPosY;                        // ダイアログメニューの指定表示位置Y
            public bool bDialogSize;                         // ダイアログメニューの表示サイズを保持するか
            public Int32 nDialogWidth;                       // ダイアログメニューの表示幅
            public Int32 nDialogHeight;                      // ダイアログメニューの表示高
            public bool bDialogButtonSet;                    // ダイアログメニューのボタン表示場所を保持するか
            public bool bDialogMoveDelay;                    // ダイアログメニューの移動表示で遅延処理を使用するか
            public Int32 nDialogMoveDelayTime;               // ダイアログメニューの移動表示を遅延させる秒数
            /// <summary>
            /// After CheckSettingData it holds exactly one entry per function from
            /// GetFunctionKeyDefine, in that order. A key code of 0 means no key.
            /// </summary>
            public KeyAssign[] KeyAssign;
            public bool bFileDropDownList;                   // ダイアログメニューのマウスドラッグ＆ドロップでリスト選択
            public bool bDClickMove;                         // ダイアログメニューのマウスダブルクリックで指定整理先へ移動
            public bool bDClickOkBtn;                        // ダイアログメニューのマウスダブルクリックでOKボタンにフォーカス
            public bool bSearchAllHistory;
            public string[] sSearchBoxHistory;
            /// <summary>
            /// One of the URL_SEARCH_LEVEL values; defaults to level 0.
            /// </summary>
            public Int32 nUrlSearchLevel;
            public bool bUrlRuleCheck;
            public UrlRule[] UrlRule;
            public bool bProgramInfoCenter;                    // 情報画面センタリング
            public Int32 nProgramInfoLeft;                     // 情報画面の一時保存位置(左端)
            public Int32 nProgramInfoTop;                      // 情報画面の一時保存位置(上端)
            public Int32 nSettingLeft;                         // 設定画面の一時保存位置(左端)
            public Int32 nSettingTop;                          // 設定画面の一時保存位置(上端)
            public Int32 nSelectTab;                           // 設定画面で最後に使用したタブN番号
            public Int32 nFolderGroupWidthName;                // フォルダグループ(グループ)列幅
            public Int32 nFolderGroupWidthPath;                // フォルダグループ(ルール)列幅
            public Int32 nFolderGroupWidthSubFolder;           // フォルダグループ(含む下位フォルダ)列幅
            public Int32 nFolderGroupWidthNoHistory;           // フォルダグループ(NO履歴)列幅
            public Int32 nListPrgWidthProgram;                 // 使用プログラム一覧リストビューコントロールの(プログラムパス)列幅
            public Int32 nListPrgWidthClassName;               // 使用プログラム一覧リストビューコントロールの(ウィンドウクラス)列幅
            public Int32 nListPrgWidthTitle;                   // 使用プログラム一覧リストビューコントロールの(ウィンドウタイトル)列幅
            public Int32 nListPrgWidthUrl;                     // 使用プログラム一覧リストビューコントロールの(URL取得)列幅
            public Int32 nListPrgWidthWait;                    // 使用プログラム一覧リストビューコントロールの(取得URL保留)列幅
            public Int32 nListPrgWidthIgnore;                  // 使用プログラム一覧リストビューコントロールの(履歴追加無視)列幅
            public Int32 nListPrgWidthRegistTime;              // 使用プログラム一覧リストビューコントロールの(登録日時)列幅
            public Int32 nListPrgWidthLastUseTime;             // 使用プログラム一覧リストビューコントロールの(最終使用日時)列幅
            public Int32 nListPrgWidthNoResize;                // 使用プログラム一覧リストビューコントロールの(リサイズしない)列幅
            public Int32 nListPrgSortColumn;                   // 使用プログラム一覧リストビューコントロールのソート列NO
            public bool bListPrgSortAsc;                       // 使用プログラム一覧リストビューコントロールのソート方向(上昇=true)
            public Int32 nListHistroyWidthFolder;              // 使用フォルダ履歴一覧の(使用フォルダ)列幅
            public Int32 nListHistroyWidthDate;                // 使用フォルダ履歴一覧の(更新日時)列幅
            public Int32 nListHistroyWidthProgram;             // 使用フォルダ履歴一覧の(使用プログラム)列幅
            public Int32 nListHistroyWidthUrl;                 // 使用フォルダ履歴一覧の(使用フォルダ)列幅
            public Int32 nListHistroySortColumn;               // 使用フォルダ履歴一覧のソート列NO
            public bool bListHistroySortAsc;                   // 使用フォルダ履歴一覧のソート方向(上昇=true)
            public Int32 nFavoriteFolderWidthPath;             // お気に入りフォルダ設定一覧の(フォルダパス)列幅
            public Int32 nFavoriteFolderWidthName;             // お気に入りフォルダ設定一覧の(お気に入り名)列幅
            public Int32 nFavoriteFolderWidthProgram;          // お気に入りフォルダ設定一覧の(使用プログラム)列幅
            public Int32 nUrlRuleWidthName;                    // URLルール一覧(ルール名)列幅
            public Int32 nUrlRuleWidthRule;                    // URLルール一覧(ルール)列幅
            public Int32 nUrlRuleWidthType;                    // URLルール一覧(ルールタイプ)列幅
            public Int32 nUrlRuleWidthUpper;                   // URLルール一覧(大文字小文字区別)列幅
            public Int32 nWebUpdateCheck;                      // WEBアップデートチェック設定
            public DateTime dtBeforeCheck;                     // 終了時刻(最後にWEBチェックを実施した時刻)
            public Int32 nWebCheckStatus;                      // WEBチェック 状態
            public double nLastCheckVersionNumber;             // 最後にチェックがあったバージョン番号
            public bool bWebUpdateNextInfo;                    // 次バージョンの情報を取得するか
            public Int32 nUpdateCheckFailCount;                // WEBアップデートハンドルエラー回数
            public bool bTreeShow;                             // ツリー開物の表示
            public bool bNormalWindow;                         // 通常ウィンドウで開く
            public bool bToolbarText;                          // ツールバーにテキスト表示
			/// <summary>
			/// Ordered list of TOOLBAR_ID values, in which TOOLBAR_ID_SEPARATOR may repeat.
			/// CheckSettingData drops unknown IDs and keeps the order of the rest.
			/// </summary>
			public int[] nToolbarButton;					   // ツールバーボタン配置
            public FolderGroup[] FolderGroupList;            // フォルダグループ一覧
        }

		// --- 使用フォルダ履歴情報 ---
		[Serializable]
		public struct FolderHistory
		{
			public string sProgramPath;                      // 使用プログラムパス
			public string sFolder;                           // 使用フォルダパス
			/// <summary>
			/// Sort key for both history sorts, compared by Ticks with the newest first.
			/// </summary>
			public DateTime dtUpdateTime;                    // 更新時刻
			public string sUrl;                              // 取得URL
		}

		// --- 監視対象プログラム ---
		[Serializable]
		public struct ProgramSetting
		{
			public string sProgramPath;                      // プログラム絶対パス
			public string sProgramTitle;                     // プログラムのウィンドウタイトル
			public string sClassName;                        // ウィンドウクラス名
			public Int32 nIntervalTime;                      // 移動表示遅延時間
			public Int32 nFilterSelectIndex;                 // 選択中のフォルダ表示フィルタ
			public Int32 nSortColumn;                        // 選択中の表示ソートカラム
			public bool bSortAsc;                            // ソートタイプ(昇順=true)
			public bool bFolderGroupView;                    // グループ一覧ﾘｽﾄﾏﾈｰｼﾞｬｰｺﾝﾄﾛｰﾙの表示/非表示状態
			public Int32 nFolderGroupType;                   // グループ一覧ﾘｽﾄﾏﾈｰｼﾞｬｰｺﾝﾄﾛｰﾙ表示タイプ
			public Int32 nGroupSort;                         // グループ整理のプログラム並び順
			public bool bIgnore;                             // 使用せず常に削除する
			public bool bNoResize;                           // ダイアログメニューのサイズを変更しない
			/// <summary>
			/// One of GET_URL_IGNORE, GET_URL_YES or GET_URL_NO.
			/// </summary>
			public Int32 nGetUrl;                            // プログラムのURLを取得する
			/// <summary>
			/// CheckSettingData treats a date before 1900-01-01 as unset. It fills an unset date
			/// from the other of these two dates when that one is set.
			/// </summary>
			public DateTime dtRegistTime;                    // 初期登録日時
			public DateTime dtLastUseTime;                   // 最終使用日時
		}

		// --- プログラムアイコン情報 ---
		public struct CacheProgramIcon
		{
			/// <summary>
			/// Cache key, compared without regard to case; the icons stay null when loading failed.
			/// </summary>
			public string sProgramPath;
			public Icon iconLarge;
			public Icon iconSmall;
		}

		// --- お気に入りフォルダ ---
		[Serializable]
		public struct FavoriteFolder
		{
			public string sFolderPath;                       // フォルダパス
			public string sFavoriteName;                     // ラベル名称
			/// <summary>
			/// Programs tied to the folder; CheckSettingData trims this list to FAVORITE_FOLDER_MAX
			/// entries.
			/// </summary>
			public string[] sProgramPath;                    // プログラムパス
			public DateTime dtRegistTime;                    // 登録日時
			public Int32 nFavoriteIconType;                  // お気に入りフォルダアイコン種類
			public Int32 nFavoriteIconResourceIndex;         // お気に入りフォルダアイコンフォルダ位置
			public string sFavoriteIconFilePath;             // お気に入りフォルダアイコンフォルダパス
			public Int32 nFavoriteIconFileIndex;             // お気に入りフォルダアイコンフォルダ位置
		}

		// --- フォルダグループ ---
		[Serializable]
		public struct FolderGroup
		{
			public string sGroupPath;                        // フォルダグループ フォルダパス 文字列
			public string sGroupName;                        // グループ名
			public Int32 nGroupType;                         // フォルダグループ値の種類 0:グループ 1:ルール 2:お気に入り 3:URL 4:日付
			public bool bSubFolder;                          // フォルダグループサブフォルダの取扱
			public bool bNoHistory;                          // フォルダグループ履歴なしフォルダ登録
			public Int32 nGroupIconType;                     // フォルダグループ アイコン種類 0:なし 1:格納 2:ファイル参照
			public Int32 nGroupIconResourceIndex;            // フォルダグループ アイコンフォルダ位置
			public string sGroupIconFilePath;                // フォルダグループ アイコンフォルダパス
			public Int32 nGroupIconFileIndex;                // フォルダグループ アイコンフォルダ位置
		}

		// --- URLルール ---
		[Serializable]
		public struct UrlRule
		{
			public string sRuleName;                         // ルール名
			public string sUrlRuleString;                    // URLルール文字列
			public Int32 nRuleType;                          // ルールタイプ
			public bool bUpper;                              // 英字大文字小文字を区別するか
		}

		// --- キー文言情報 ---
		[Serializable]
		public struct FunctionKeyDefine
		{
			/// <summary>
			/// Default key definition produced by GetFunctionKeyDefine. Inside CheckSettingData,
			/// nInitKeyCode and nInitKeyModCode are overwritten with the saved values.
			/// </summary>
			public Int32 nFunctionCode;                      // 機能キーコード
			public string sFunctionName;                     // 機能キー名称
			public Int32 nInitKeyCode;                       // 初期キーコード
			public Int32 nInitKeyModCode;                    // 初期入力項目情報
		}

		// --- 機能キー設定情報 ---
		[Serializable]
		public struct KeyAssign
		{
			/// <summary>
			/// Saved key for one function code. nKeyCode 0 means unassigned, and nKeyModCode holds
			/// a KeyModEnum value.
			/// </summary>
			public Int32 nFunctionCode;                      // 機能キーコード
			public Int32 nKeyCode;                           // キーコード
			public Int32 nKeyModCode;                        // 修飾キーコード
		}

		// --- サムネール画像情報 ---
		public struct CacheThumbImage
		{
			public string sFolderPath;
			public Int32 nListPos;
			public Int32 nSize;
			public DateTime dtFileDate;
			public DateTime dtCreateDate;
		}

		#endregion

		#region 初期処理メソッド

		/// <summary>
		/// Resets every field of the passed structure to its default. This includes empty arrays
		/// for history, programs, favorites, groups, URL rules, search history and keys, plus the
		/// default toolbar layout. The version uses Minor * 0.1 and Build * 0.01, the same value
		/// Main computes by division. Returns false only when an exception occurs.
		/// </summary>
		public static bool InitSettingData(ref SettingData sdTarget)
		{
			try
			{
				// バージョン番号
				sdTarget.nVersionNumber = (Assembly.GetAssembly(typeof(Program)).GetName().Version.Major) + (Assembly.GetAssembly(typeof(Program)).GetName().Version.Minor * 0.1d) +
							  (Assembly.GetAssembly(typeof(Program)).GetName().Version.Build * 0.01d);

				// バックアップ
				sdTarget.bAutoBackup = true;
				sdTarget.dtBeforeBackup = DateTime.Now;

				// 暗号化
				sdTarget.bSettingFileCrypt = true;

                // 使用フォルダ履歴リスト
				sdTarget.FolderHistory = new FolderHistory[0];

				// 使用フォルダ履歴最大数
				sdTarget.nFolderHistoryMax = FOLDER_HISTORY_INIT;

				// 監視対象プログラムリスト
				sdTarget.ProgramSetting = new ProgramSetting[0];

                // お気に入りフォルダリスト
				sdTarget.FavoriteFolder = new FavoriteFolder[0];

				// お気に入りフォルダ動作
				sdTarget.nFavoriteFolderType = 3;

                // 一覧表示左端
				sdTarget.nLeft = 0;

                // 一覧表示上端
				sdTarget.nTop = 0;

                // 一覧表示幅
				sdTarget.nWidth = FLW_INIT_WIDTH;

                // 一覧表示高
				sdTarget.nHeight = FLW_INIT_HEIGHT;

                // フォルダ欄の列幅
				sdTarget.nWidthFolder = FLW_INIT_SIDE_WIDTH;

                // プログラムパス欄の列幅
				sdTarget.nWidthProgramPath = 100;

                // 更新時刻欄の列幅
				sdTarget.nWidthUpdateTime = 150;

                // URL欄の列幅
				sdTarget.nWidthUrlString = 200;

                // 並び順欄の列幅
				sdTarget.nWidthOrder = 100;

                // 不透明度
				sdTarget.nOpacity = 100;

                // 移動表示遅延時間
				sdTarget.nIntervalTime = 0;

                // 自動位置調整
				sdTarget.bOpenAutoMove = false;

                // リスト開物を自動で開く
				sdTarget.bOpenAutoList = true;

                // 使用プログラムの起動直後リスト表示
				sdTarget.bOpenActive = false;

                // 使用フォルダを履歴に学習させる
				sdTarget.bLearnHistory = true;

                // プログラムに結合して自動位置調整する
				sdTarget.bJoinDialog = true;

                // 結合時のｳｨﾝﾄﾞｳ固定位置
				sdTarget.nJoinPos = 3;

				// 表示スタイル
				sdTarget.nViewType = VIEW_TYPE_THUMB;
                // Windows 2000 gets the icon style instead of thumbnails, so nOsVersion must
                // already be set when this runs.
                if (nOsVersion == OS_VER_WIN_2000)
                {
                    sdTarget.nViewType = VIEW_TYPE_ICON;
                }

                // ダイアログ調整左位置値
				sdTarget.nAdjustLeft = 0;

                // ダイアログ調整上位置値
				sdTarget.nAdjustTop = 0;

                // 子フォルダを一覧に含める
				sdTarget.bChildFolderList = true;

                // 移動時にサイズも調整する
				sdTarget.bAdjustDlgSize = true;

                // デスクトップの内側に調整する
				sdTarget.bDesktopInside = true;

                // フォルダパスを表示する
				sdTarget.bDisplayFolderPath = true;

                // 特殊フォルダを表示する
				sdTarget.bDisplaySpecialFolder = true;

                // 新しいURLの初期取得方法
				sdTarget.bInitGetUrl = false;

                // ダイアログ初期値で使用しない
				sdTarget.bInitProgramIgnore = false;

                // IMEの不透明度を表示前に100%する
				sdTarget.bImeOpacityCtrl = false;

                sdTarget.bViewWndTitle = false;

				// ツールバーを表示
				sdTarget.bViewToolbar = true;

				// 検索ボックスを表示
				sdTarget.bViewSearchBox = true;

				// ステータスラベルを表示
				sdTarget.bViewStatusLabel = true;

                // フォルダパスを短縮表記する
				sdTarget.bShortPath = true;

                // フォルダパスを短縮表記する文字制限
				sdTarget.nShortPathLen = 20;

                // 画像ファイルのキャッシュファイル最大数
				sdTarget.nCacheMaxCount = 10;

                // 画像ファイルのサムネール画像サイズ
				sdTarget.nThumbSize = THUMB_SIZE_72;

				// サムネール画像書庫フォルダ初期値
				sdTarget.nThumbPicture = THUMB_PICTURE_NONE;

                // ツールチップ非表示ボタンを表示する
				sdTarget.bToolTipView = true;

                // 使用プログラムおすすめ順で類似プログラムを含めて並び替える
				sdTarget.bLikeProgramMatch = true;

                // 一覧表示時のメッセージ表示
				sdTarget.bShowPopupMessage = true;

                // グループ列幅
				sdTarget.nGroupListWidth = 100;

                // グループ一覧表示状態
				sdTarget.bGroupListView = true;

                // ダイアログメニュー表示状態
				sdTarget.bDialogMenu = true;

                // ダイアログメニュー起動時のボタン表示
				sdTarget.bDialogMenuOkBtn = true;

                // ダイアログメニューの表示位置
				sdTarget.nDialogPosition = DIALOG_POS_NONE;

                // ダイアログメニュー表示サイズを設定する
				sdTarget.bDialogSize = false;

                // ダイアログメニュー表示幅
				sdTarget.nDialogWidth = 700;

                // ダイアログメニュー表示高
				sdTarget.nDialogHeight = 500;

                // ダイアログメニューの表示位置可動構成位置
				sdTarget.bDialogFlwSizeContain = true;

                // ダイアログメニューの表示位置可動横位置
				sdTarget.nDialogPosX = 0;

                // ダイアログメニューの表示位置可動縦位置
				sdTarget.nDialogPosY = 0;

                // ダイアログメニューの表示ボタン位置
				sdTarget.bDialogButtonSet = false;

                // ダイアログメニュー移動表示遅延処理
				sdTarget.bDialogMoveDelay = true;

                // ダイアログメニュー移動表示遅延処理秒数
				sdTarget.nDialogMoveDelayTime = 5;

                // ダイアログメニューマウスドラッグでドロップダウンリスト
				sdTarget.bFileDropDownList = false;

                // ダイアログメニュー マウスダブルクリックで直上フォルダへ移動
				sdTarget.bDClickMove = false;

                // ダイアログメニュー マウスダブルクリックでOKボタンフォーカス
				sdTarget.bDClickOkBtn = false;

                // 検索ボックスの絞り込み元
				sdTarget.bSearchAllHistory = true;

                // 検索ボックスの条件履歴
				sdTarget.sSearchBoxHistory = new string[0];

                // 使用フォルダ履歴情報グループリスト
                sdTarget.FolderGroupList = new FolderGroup[0];

                // URL取得空間深さ
				sdTarget.nUrlSearchLevel = URL_SEARCH_LEVEL_0;

                // URLルールを使用する
				sdTarget.bUrlRuleCheck = true;

                // URLルール
				sdTarget.UrlRule = new UrlRule[0];

                // 情報画面の位置はセンタリング
				sdTarget.bProgramInfoCenter = true;

                // 情報画面の一時保存位置(左端)
				sdTarget.nProgramInfoLeft = 400;

                // 情報画面の一時保存位置(上端)
				sdTarget.nProgramInfoTop = 0;

                // 設定画面の一時保存位置(左端)
				sdTarget.nSettingLeft = ((Screen.PrimaryScreen.WorkingArea.Width - 635) / 2);

                // 設定画面の一時保存位置(上端)
				sdTarget.nSettingTop = ((Screen.PrimaryScreen.WorkingArea.Height - 451) / 2);

                // 設定画面で最後に使用したタブN番号
				sdTarget.nSelectTab = 0;
                
                // フォルダグループ列幅(グループ)
				sdTarget.nFolderGroupWidthName = 120;

                // フォルダグループ列幅(ルール)
				sdTarget.nFolderGroupWidthPath = 160;

                // フォルダグループ列幅(下位フォルダ)
				sdTarget.nFolderGroupWidthSubFolder =  90;

                // フォルダグループ列幅(履歴NO)
                sdTarget.nFolderGroupWidthNoHistory = 90;
                
                // 使用プログラム一覧の(プログラム)列幅
				sdTarget.nListPrgWidthProgram = 160;

                // 使用プログラム一覧の(ウィンドウクラス)列幅
                sdTarget.nListPrgWidthClassName = 80;

                // 使用プログラム一覧の(タイトル)列幅
				sdTarget.nListPrgWidthTitle = 80;

                // 使用プログラム一覧の(ＵＲＬ)列幅
				sdTarget.nListPrgWidthUrl = 80;

                // 使用プログラム一覧の(取得URL保留)列幅
				sdTarget.nListPrgWidthWait = 80;

                // 使用プログラム一覧の(履歴追加無視)列幅
				sdTarget.nListPrgWidthIgnore = 80;

                // 使用プログラム一覧の(登録)列幅
				sdTarget.nListPrgWidthRegistTime = 120;

                // 使用プログラム一覧の(終了)列幅
				sdTarget.nListPrgWidthLastUseTime = 120;

                // 使用プログラム一覧の(リサイズしない)列幅
				sdTarget.nListPrgWidthNoResize = 120;

                // 使用プログラム一覧のソートした列番号
				sdTarget.nListPrgSortColumn = 7;

                // 使用プログラム一覧のソート方法
				sdTarget.bListPrgSortAsc = false;

                // 使用フォルダ履歴一覧の(使用フォルダ)列幅
				sdTarget.nListHistroyWidthFolder = 200;

                // 使用フォルダ履歴一覧の(更新日時)列幅
				sdTarget.nListHistroyWidthDate = 140;

                // 使用フォルダ履歴一覧の(使用プログラム)列幅
				sdTarget.nListHistroyWidthProgram = 90;

                // 使用フォルダ履歴一覧の(取得URL)列幅
				sdTarget.nListHistroyWidthUrl = 80;

                // 使用フォルダ履歴一覧のソートした列番号
				sdTarget.nListHistroySortColumn = 1;

                // 使用フォルダ履歴一覧のソート方法
				sdTarget.bListHistroySortAsc = false;

                // お気に入りフォルダ設定一覧の(フォルダパス)列幅
				sdTarget.nFavoriteFolderWidthPath = 150;

                // お気に入りフォルダ設定一覧の(ラベル名称)列幅
				sdTarget.nFavoriteFolderWidthName = 120;

                // お気に入りフォルダ設定一覧の(使用プログラム)列幅
				sdTarget.nFavoriteFolderWidthProgram = 150;

				// URLルール一覧(ルール名)列幅
				sdTarget.nUrlRuleWidthName = 100;

				// URLルール一覧(ルール)列幅
				sdTarget.nUrlRuleWidthRule = 170;

				// URLルール一覧(ルールタイプ)列幅
				sdTarget.nUrlRuleWidthType = 90;

				// URLルール一覧(大文字小文字区別)列幅
				sdTarget.nUrlRuleWidthUpper = 80;

                // WEBアップデートチェック設定
				sdTarget.nWebUpdateCheck = WEB_UPDATE_CHECK_INIT;

                // 終了時刻を記録 
				sdTarget.dtBeforeCheck = DateTime.Now;

                // WEBチェック 状態
				sdTarget.nWebCheckStatus = WEB_UPD_STATUS_WAIT;

                // 最後にチェックがあったバージョン番号
				sdTarget.nLastCheckVersionNumber = sdTarget.nVersionNumber;

                // 次バージョンの情報を取得するか
				sdTarget.bWebUpdateNextInfo = true;

                // WEBアップデートハンドルエラー回数
				sdTarget.nUpdateCheckFailCount = 0;

				// 開く時にツリー表示で開く
				sdTarget.bTreeShow = true;

				// 開く標準ウインドウモード
				sdTarget.bNormalWindow = true;

				// ツールバーにテキスト表示
				sdTarget.bToolbarText = false;

				// 機能キーリストの初期化
				sdTarget.KeyAssign = new KeyAssign[0];

				// ツールバーボタン配置を初期化
				InitToolbarButton(ref sdTarget.nToolbarButton);

                // The settings-window position assigned above centers a 635 by 451 area on the
                // primary screen's working area. For example, a 1920-wide area gives left (1920 -
                // 635) / 2 = 642.
                return true;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);
				
			}
			return false;
		}

        #region メソッド(機能キー情報初期化)

        /// <summary>
        /// Appends the nineteen function definitions, in a fixed order, to whatever array is
        /// passed, without clearing it first; callers pass an empty array. The order matters:
        /// CheckSettingData rewrites KeyAssign in this order, and when two functions share a key
        /// the earlier one keeps it. The two focus variants have key 0 and modifier 0, meaning no
        /// default key.
        /// </summary>
        public static bool GetFunctionKeyDefine(ref FunctionKeyDefine[] functionKeyDefine)
        {
            try
            {
                Int32 nRecNo = 0;

				// フォルダリスト表示/非表示
				nRecNo = functionKeyDefine.Length;
				// nRecNo holds the old length, so after Array.Resize it indexes the newly added
				// last slot.
				Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_WINDOW_TOGGLE;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_WINDOW_TOGGLE_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.F12;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				// フォルダリスト表示/非表示(フォーカス)
				nRecNo = functionKeyDefine.Length;
				Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_WINDOW_TOGGLE_FOCUS;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_WINDOW_TOGGLE_FOCUS_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = 0;
				functionKeyDefine[nRecNo].nInitKeyModCode = 0;

				// フォルダリストを開く
				nRecNo = functionKeyDefine.Length;
				Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_WINDOW_OPEN;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_WINDOW_OPEN_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.F7;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				// フォルダリストを開く(フォーカス)
				nRecNo = functionKeyDefine.Length;
				Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_WINDOW_OPEN_FOCUS;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_WINDOW_OPEN_FOCUS_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = 0;
				functionKeyDefine[nRecNo].nInitKeyModCode = 0;

				// フォルダリストを閉じる
				nRecNo = functionKeyDefine.Length;
				Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_WINDOW_CLOSE;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_WINDOW_CLOSE_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.F8;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				// フォルダリスト 次選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_NEXT;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_NEXT_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.F6;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				// フォルダリスト 前選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_PREV;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_PREV_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.F5;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フィルタ切替
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_FILTER_TOGGLE;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_FILTER_TOGGLE_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.F9;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				// 検索
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SEARCH_BOX;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SEARCH_BOX_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.F3;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				// ダイアログメニューを開く
				nRecNo = functionKeyDefine.Length;
				Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_DIALOG_MENU_OPEN;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_DIALOG_MENU_OPEN_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.Home;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				// フォルダリスト 1番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_1;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_1_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D1;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 2番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_2;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_2_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D2;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 3番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_3;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_3_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D3;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 4番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_4;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_4_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D4;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 5番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_5;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_5_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D5;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 6番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_6;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_6_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D6;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 7番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_7;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_7_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D7;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 8番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_8;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_8_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D8;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;
				
				// フォルダリスト 9番目選択
                nRecNo = functionKeyDefine.Length;
                Array.Resize(ref functionKeyDefine, (nRecNo + 1));
				functionKeyDefine[nRecNo].nFunctionCode = FUNC_SELECT_LIST_9;
				functionKeyDefine[nRecNo].sFunctionName = FUNC_SELECT_LIST_9_LABEL;
				functionKeyDefine[nRecNo].nInitKeyCode = (int)Keys.D9;
				functionKeyDefine[nRecNo].nInitKeyModCode = (int)KeyModEnum.Ctrl;

				return true;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);
				return false;
			}
		}

        /// <summary>
        /// Adds a KeyAssign entry with the default key for each defined function whose code is
        /// missing from the saved array. Existing entries, including codes that are no longer
        /// defined, are left as they are. For example, a saved array holding only FUNC_SEARCH_BOX
        /// grows by 18 entries.
        /// </summary>
        public static bool RegistKeyAssign(ref KeyAssign[] KeyAssign)
        {
            try
            {
                FunctionKeyDefine[] functionKeyDefine = new FunctionKeyDefine[0];

                // 機能キー情報の読み込み
                if (GetFunctionKeyDefine(ref functionKeyDefine) == false)
                {
                    return false;
                }

                Int32 nMax1 = 0;
                Int32 nMax2 = 0;
                bool bExist = false;

                // 登録された機能のチェック
                nMax1 = functionKeyDefine.Length;
                // For every defined function, scan the saved array for the same code; any match
                // counts as present.
                for (Int32 nLoop1 = 0; nLoop1 < nMax1; nLoop1++)
                {
                    bExist = false;
                    nMax2 = KeyAssign.Length;
                    for (Int32 nLoop2 = 0; nLoop2 < nMax2; nLoop2++)
                    {
                        if (functionKeyDefine[nLoop1].nFunctionCode == KeyAssign[nLoop2].nFunctionCode)
                        {
                            bExist = true;
                            break;
                        }
                    }
                    if (bExist == false)
                    {
                        // Array.Resize keeps the existing entries and appends one zeroed slot,
                        // which is then filled with the defaults.
                        nMax2 = (KeyAssign.Length + 1);
                        Array.Resize(ref KeyAssign, nMax2);
                        KeyAssign[(nMax2 - 1)].nFunctionCode = functionKeyDefine[nLoop1].nFunctionCode;
                        KeyAssign[(nMax2 - 1)].nKeyCode = functionKeyDefine[nLoop1].nInitKeyCode;
                        KeyAssign[(nMax2 - 1)].nKeyModCode = functionKeyDefine[nLoop1].nInitKeyModCode;
                    }
                }

                return true;
            }
            catch (Exception err)
            {
                StackTrace sTrace = new StackTrace(err, true);
                
            }
            return false;
        }

        #endregion

        #region メソッド(設定情報チェック)

        /// <summary>
        /// Repairs settings in place after loading. It clamps or resets out-of-range numbers,
        /// truncates arrays to their caps, fills unset dates, rebuilds the key table and drops
        /// unknown toolbar IDs. Main ignores the return value. A false result means an exception
        /// stopped the checks part-way, and repairs made before that point are kept.
        /// </summary>
        public static bool CheckSettingData(ref SettingData sdTarget)
        {
            try
            {
                // バックアップ日付
                if (sdTarget.dtBeforeBackup.CompareTo(DateTime.Now) > 0)
                {
                    // A backup date in the future would hold off the next daily backup, so it is
                    // pulled back to now.
                    sdTarget.dtBeforeBackup = DateTime.Now;
                }

                // 使用フォルダ履歴情報最大件数
                if (sdTarget.nFolderHistoryMax < FOLDER_HISTORY_MIN)
				{
                    sdTarget.nFolderHistoryMax = FOLDER_HISTORY_INIT;
				}
                else if (sdTarget.nFolderHistoryMax > FOLDER_HISTORY_MAX)
				{
                    sdTarget.nFolderHistoryMax = FOLDER_HISTORY_MAX;
				}
                if (sdTarget.FolderHistory.Length > sdTarget.nFolderHistoryMax)
                { 
                    // Main sorts the history newest first before this call, so truncation drops
                    // the oldest entries.
                    Array.Resize(ref sdTarget.FolderHistory, sdTarget.nFolderHistoryMax);
                }

                // 監視対象プログラムエラー時数制限
                if (sdTarget.ProgramSetting.Length > PROGRAM_SETTING_MAX)
                {
                    // Programs beyond the first PROGRAM_SETTING_MAX are dropped.
                    Array.Resize(ref sdTarget.ProgramSetting, PROGRAM_SETTING_MAX);
                }

                // 1900-01-01 is the threshold for an unset date. A default DateTime is year 1, so
                // a never-set date falls below it and is filled from the other date if that one is
                // later. If both dates are unset, both stay as they are.
                DateTime dtWork = new DateTime(1900, 1, 1);
                for (Int32 nLoop = 0; nLoop < sdTarget.ProgramSetting.Length; nLoop++)
                {
                    if (sdTarget.ProgramSetting[nLoop].dtRegistTime.CompareTo(dtWork) < 0)
                    {
                        if (sdTarget.ProgramSetting[nLoop].dtLastUseTime.CompareTo(dtWork) > 0)
                        {
                            sdTarget.ProgramSetting[nLoop].dtRegistTime = sdTarget.ProgramSetting[nLoop].dtLastUseTime;
                        }
                    }
                    if (sdTarget.ProgramSetting[nLoop].dtLastUseTime.CompareTo(dtWork) < 0)
                    {
                        if (sdTarget.ProgramSetting[nLoop].dtRegistTime.CompareTo(dtWork) > 0)
                        {
                            sdTarget.ProgramSetting[nLoop].dtLastUseTime = sdTarget.ProgramSetting[nLoop].dtRegistTime;
                        }
                    }
                }

                // お気に入りフォルダ項目数
                if (sdTarget.FavoriteFolder.Length > FAVORITE_FOLDER_MAX)
                {
                    // Favorites beyond FAVORITE_FOLDER_MAX are dropped before each one is checked.
                    Array.Resize(ref sdTarget.FavoriteFolder, FAVORITE_FOLDER_MAX);
                }

                for (Int32 nLoop = 0; nLoop < sdTarget.FavoriteFolder.Length; nLoop++)
                {
                    // お気に入りフォルダ紐づけプログラム数
                    if (sdTarget.FavoriteFolder[nLoop].sProgramPath.Length > FAVORITE_FOLDER_MAX)
                    {
                        // The limit on programs tied to one favorite folder is
                        // FAVORITE_FOLDER_MAX, the same 100 as the folder cap.
                        Array.Resize(ref sdTarget.FavoriteFolder[nLoop].sProgramPath, FAVORITE_FOLDER_MAX);
                    }

                    // お気に入りフォルダアイコンタイプ
                    if (sdTarget.FavoriteFolder[nLoop].nFavoriteIconType != FAVORITE_FOLDER_ICON_TYPE_RESOURCE &&
                        sdTarget.FavoriteFolder[nLoop].nFavoriteIconType != FAVORITE_FOLDER_ICON_TYPE_FILE)
                    {
                        sdTarget.FavoriteFolder[nLoop].nFavoriteIconType = FAVORITE_FOLDER_ICON_TYPE_RESOURCE;
                        sdTarget.FavoriteFolder[nLoop].nFavoriteIconResourceIndex = FAVORITE_ICON_YELLOW;
                        sdTarget.FavoriteFolder[nLoop].sFavoriteIconFilePath = "";
                        sdTarget.FavoriteFolder[nLoop].nFavoriteIconFileIndex = -1;
                    }

                    // お気に入りタイプ
                    if (sdTarget.nFavoriteFolderType != FAVORITE_FOLDER_TYPE_NONE &&
                        sdTarget.nFavoriteFolderType != FAVORITE_FOLDER_TYPE_FIRST &&
                        sdTarget.nFavoriteFolderType != FAVORITE_FOLDER_TYPE_LAST &&
                        sdTarget.nFavoriteFolderType != FAVORITE_FOLDER_TYPE_ZERO)
                    {
                        // This type check sits inside the loop over favorites, so it runs only
                        // when at least one favorite folder exists.
                        sdTarget.nFavoriteFolderType = FAVORITE_FOLDER_TYPE_ZERO;
                    }
                }

                // 不透明度
				if (sdTarget.nOpacity < FAVORITE_PROGRAM_MAX || sdTarget.nOpacity > 100)
				{
					// Opacity must lie from FAVORITE_PROGRAM_MAX (50) to 100; for example, 30 or
					// 120 becomes 100.
					sdTarget.nOpacity = 100;
				}

                // 移動表示遅延時間
				if (sdTarget.nIntervalTime < 0 || sdTarget.nIntervalTime > 999)
				{
					// The accepted range is 0 to 999; anything else becomes 0.
					sdTarget.nIntervalTime = 0;
				}

                // 結合時のウィンドウ固定位置
				if (sdTarget.nJoinPos != JOIN_POS_LEFT &&
					sdTarget.nJoinPos != JOIN_POS_TOP &&
					sdTarget.nJoinPos != JOIN_POS_RIGHT &&
					sdTarget.nJoinPos != JOIN_POS_BOTTOM)
				{
					// Any other join position falls back to bottom.
					sdTarget.nJoinPos = JOIN_POS_BOTTOM;
				}

                // 表示スタイル
				if (sdTarget.nViewType != VIEW_TYPE_ICON &&
					sdTarget.nViewType != VIEW_TYPE_LIST &&
					sdTarget.nViewType != VIEW_TYPE_DETAIL &&
					sdTarget.nViewType != VIEW_TYPE_TILE && 
					sdTarget.nViewType != VIEW_TYPE_THUMB)
				{
					sdTarget.nViewType = VIEW_TYPE_THUMB;
				}
                if (nOsVersion == OS_VER_WIN_2000)
				{
					if (sdTarget.nViewType == VIEW_TYPE_THUMB)
					{
						// On Windows 2000 thumbnails are replaced by the icon style, matching the
						// default chosen in InitSettingData.
						sdTarget.nViewType = VIEW_TYPE_ICON;
					}

				}

                // 2000
				if (nOsVersion == OS_VER_WIN_2000 || nOsVersion == OS_VER_WIN_VISTA)
				{
					// On 2000 and Vista, child folders are excluded whatever was saved.
					sdTarget.bChildFolderList = false;
				}

                // フォルダパスを短縮表記する文字数
				if (sdTarget.nShortPathLen < 0 || sdTarget.nShortPathLen > 999)
				{
					// The accepted range is 0 to 999. Anything else becomes
					// DIALOG_MENU_HISTORY_MAX, which is 20, the same as the InitSettingData
					// default.
					sdTarget.nShortPathLen = DIALOG_MENU_HISTORY_MAX;
				}

                // 画像ファイルフォルダ最大キャッシュ数チェック
				if (sdTarget.nCacheMaxCount > CACHE_FOLDER_LIST_MAX)
				{
					// Values above 99 become 99, and negative values become 0.
					sdTarget.nCacheMaxCount = CACHE_FOLDER_LIST_MAX;
				}
				else if (sdTarget.nCacheMaxCount < 0)
				{
					sdTarget.nCacheMaxCount = 0;
				}

                // 画像ファイルのサムネールのサイズ
				if (sdTarget.nThumbSize != THUMB_SIZE_32 &&
					sdTarget.nThumbSize != THUMB_SIZE_48 &&
					sdTarget.nThumbSize != THUMB_SIZE_64 &&
					sdTarget.nThumbSize != THUMB_SIZE_72 &&
					sdTarget.nThumbSize != THUMB_SIZE_96 &&
					sdTarget.nThumbSize != THUMB_SIZE_256)
				{
					sdTarget.nThumbSize = THUMB_SIZE_72;
				}

				// サムネール画像書庫フォルダ
				if (sdTarget.nThumbPicture != THUMB_PICTURE_NONE &&
					sdTarget.nThumbPicture != THUMB_PICTURE_1 &&
					sdTarget.nThumbPicture != THUMB_PICTURE_4)
				{
					sdTarget.nThumbPicture = THUMB_PICTURE_NONE;
				}

                // ダイアログメニュー表示位置
				if (sdTarget.nDialogPosition != DIALOG_POS_NONE &&
				sdTarget.nDialogPosition != DIALOG_POS_CENTER &&
				sdTarget.nDialogPosition != DIALOG_POS_MANUAL)
				{
					sdTarget.nDialogPosition = DIALOG_POS_NONE;
				}

                // ダイアログメニュー移動表示遅延処理秒数
				if (sdTarget.nDialogMoveDelayTime < DIALOG_MOVE_TIME_MIN)
				{
					// Clamped to 0 to 10 seconds: 15 becomes 10 and -1 becomes 0.
					sdTarget.nDialogMoveDelayTime = DIALOG_MOVE_TIME_MIN;
				}
				else if (sdTarget.nDialogMoveDelayTime > DIALOG_MOVE_TIME_MAX)
				{
					sdTarget.nDialogMoveDelayTime = DIALOG_MOVE_TIME_MAX;
				}

				// Rebuilds the key table from the current definitions. The definitions' default
				// keys are overwritten with the saved ones, conflicts are cleared, and the result
				// replaces KeyAssign.
				FunctionKeyDefine[] functionKeyDefine = new FunctionKeyDefine[0];
				// 機能キー情報の読み込み
				if (GetFunctionKeyDefine(ref functionKeyDefine) == true)
				{
					// 同一キーの確認
					for (Int32 nLoop1 = 0; nLoop1 < functionKeyDefine.Length; nLoop1++)
					{
						// FUNC_WINDOW_TOGGLE keeps its default key, Ctrl+F12, whatever was saved.
						// Its saved entry is overwritten with that default when KeyAssign is
						// rewritten.
						if (functionKeyDefine[nLoop1].nFunctionCode != FUNC_WINDOW_TOGGLE)		// フォルダリスト表示/非表示は除く
						{
							for (Int32 nLoop2 = 0; nLoop2 < sdTarget.KeyAssign.Length; nLoop2++)
							{
								if (functionKeyDefine[nLoop1].nFunctionCode == sdTarget.KeyAssign[nLoop2].nFunctionCode)
								{
									// The saved key code is copied before the modifier is checked.
									// An entry with an unknown modifier therefore keeps the saved
									// key with the default modifier. Only None, Alt, Ctrl and
									// Shift are accepted as modifiers.
									functionKeyDefine[nLoop1].nInitKeyCode = sdTarget.KeyAssign[nLoop2].nKeyCode;

									// 基本機能キーチェック
									if (sdTarget.KeyAssign[nLoop2].nKeyModCode != (int)KeyModEnum.None &&
									   sdTarget.KeyAssign[nLoop2].nKeyModCode != (int)KeyModEnum.Alt &&
									   sdTarget.KeyAssign[nLoop2].nKeyModCode != (int)KeyModEnum.Ctrl &&
									   sdTarget.KeyAssign[nLoop2].nKeyModCode != (int)KeyModEnum.Shift)
									{
										break;
									}
									functionKeyDefine[nLoop1].nInitKeyModCode = sdTarget.KeyAssign[nLoop2].nKeyModCode;

									break;
								}
							}
						}
					}
					// Removes duplicate combinations: an earlier entry with a non-zero key keeps
					// it, and every later entry with the same key and modifier gets key 0. For
					// example, say FUNC_FILTER_TOGGLE was saved as Ctrl+F7 while FUNC_WINDOW_OPEN
					// still has its default Ctrl+F7. The open function comes first, so the filter
					// function loses its key.
					for (Int32 nLoop1 = 0; nLoop1 < (functionKeyDefine.Length - 1); nLoop1++)
					{
						if (functionKeyDefine[nLoop1].nInitKeyCode != 0)
						{
							for (Int32 nLoop2 = (nLoop1 + 1); nLoop2 < functionKeyDefine.Length; nLoop2++)
							{
								if (functionKeyDefine[nLoop1].nInitKeyCode == functionKeyDefine[nLoop2].nInitKeyCode &&
									functionKeyDefine[nLoop1].nInitKeyModCode == functionKeyDefine[nLoop2].nInitKeyModCode)
								{
									functionKeyDefine[nLoop2].nInitKeyCode = 0;
								}
							}
						}
					}

					// KeyAssign ends with exactly one entry per defined function, in definition
					// order; saved entries for unknown codes disappear.
					Array.Resize(ref sdTarget.KeyAssign, functionKeyDefine.Length);
					for (Int32 nLoop = 0; nLoop < functionKeyDefine.Length; nLoop++)
					{
						sdTarget.KeyAssign[nLoop].nFunctionCode = functionKeyDefine[nLoop].nFunctionCode;
						sdTarget.KeyAssign[nLoop].nKeyCode = functionKeyDefine[nLoop].nInitKeyCode;
						sdTarget.KeyAssign[nLoop].nKeyModCode = functionKeyDefine[nLoop].nInitKeyModCode;
					}
					Array.Resize(ref functionKeyDefine, 0);
				}

                // フォルダ履歴履歴保存数
                if (sdTarget.sSearchBoxHistory.Length > SEARCH_BOX_HISTORY_MAX)
                {
                    // Keeps the first SEARCH_BOX_HISTORY_MAX search entries.
                    Array.Resize(ref sdTarget.sSearchBoxHistory, SEARCH_BOX_HISTORY_MAX);
                }

                // URL取得空間深さ定数MAX対応
                if (sdTarget.nUrlSearchLevel != URL_SEARCH_LEVEL_0 &&
                    sdTarget.nUrlSearchLevel != URL_SEARCH_LEVEL_1 &&
                    sdTarget.nUrlSearchLevel != URL_SEARCH_LEVEL_2)
                {
                    sdTarget.nUrlSearchLevel = URL_SEARCH_LEVEL_0;
                }

                // URLルールの件数制限
                if (sdTarget.UrlRule.Length > URL_RULE_MAX)
                {
                    // Rules beyond URL_RULE_MAX are dropped before their types are checked.
                    Array.Resize(ref sdTarget.UrlRule, URL_RULE_MAX);
                }

                // URLルールタイプの制限
                for (Int32 nLoop = 0; nLoop < sdTarget.UrlRule.Length; nLoop++)
                {
                    if (sdTarget.UrlRule[nLoop].nRuleType != URL_RULE_TYPE_WILD_CARD &&
                        sdTarget.UrlRule[nLoop].nRuleType != URL_RULE_TYPE_REGULAR &&
                        sdTarget.UrlRule[nLoop].nRuleType != URL_RULE_TYPE_STRING)
                    {
                        sdTarget.UrlRule[nLoop].nRuleType = URL_RULE_TYPE_WILD_CARD;
                    }
                }

                // WEBアップデートチェック設定
                if (sdTarget.nWebUpdateCheck != WEB_UPDATE_CHECK_INIT &&
                    sdTarget.nWebUpdateCheck != WEB_UPDATE_CHECK_DONE &&
                    sdTarget.nWebUpdateCheck != WEB_UPDATE_CHECK_IGNORE)
                {
                    sdTarget.nWebUpdateCheck = WEB_UPDATE_CHECK_IGNORE;
                }

                // 終了時刻(最後にWEBチェックを実施した時刻)
                if (sdTarget.dtBeforeCheck.CompareTo(DateTime.Now) > 0)
                {
                    // A last-check time in the future is pulled back to now.
                    sdTarget.dtBeforeCheck = DateTime.Now;
                }

                // WEBチェック状態
                if (sdTarget.nWebCheckStatus != WEB_UPD_STATUS_WAIT &&
                    sdTarget.nWebCheckStatus != WEB_UPD_STATUS_ACCESS &&
                    sdTarget.nWebCheckStatus != WEB_UPD_STATUS_ERROR &&
                    sdTarget.nWebCheckStatus != WEB_UPD_STATUS_NONE)
                {
                    sdTarget.nWebCheckStatus = WEB_UPD_STATUS_WAIT;
                }

                // 最後にチェックがあったバージョン番号
                if (sdTarget.nLastCheckVersionNumber < sdTarget.nVersionNumber)
                {
                    // The last checked version never stays below the running version.
                    sdTarget.nLastCheckVersionNumber = sdTarget.nVersionNumber;
                }

                // WEBアップデートハンドルエラー回数
                if (sdTarget.nUpdateCheckFailCount > WEB_UPDATE_FAIL_MAX)
                {
                    sdTarget.nUpdateCheckFailCount = WEB_UPDATE_FAIL_MAX;
                }
				// ツールバーボタンの配置初期化(存在しないボタンが配置されていたら除去する)
				Int32[] nToolbarButton = new Int32[100];
				// Valid IDs are copied in order into a 100-slot buffer, then nToolbarButton is cut
				// to that count and refilled from the buffer. More than 100 valid entries would
				// index past the buffer, and the resulting exception ends the checks with false.
				Int32 nMaxCount = 0;
				for (Int32 nLoop = 0; nLoop < sdTarget.nToolbarButton.Length; nLoop++)
				{
					if (sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_FILTER ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_VIEW ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_SORT ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_FAVORITE ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_EXPLOLER ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_GROUP_LIST ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_INFOICON ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_PROGRAMTITLE ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_SEPARATOR ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_DELETE ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_COPY ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_CLOSE ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_RELOAD ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_HELP ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_SETTING ||
						sdTarget.nToolbarButton[nLoop] == TOOLBAR_ID_URL_CHECK)
					{
						nToolbarButton[nMaxCount] = sdTarget.nToolbarButton[nLoop];
						nMaxCount++;
					}
				}
				Array.Resize(ref sdTarget.nToolbarButton, nMaxCount);
				for (Int32 nLoop = 0; nLoop < sdTarget.nToolbarButton.Length; nLoop++)
				{
					sdTarget.nToolbarButton[nLoop] = nToolbarButton[nLoop];
				}
				Array.Resize(ref nToolbarButton, 0);

                // フォルダグループ数
                if (sdTarget.FolderGroupList.Length > FOLDER_GROUP_MAX)
                {
                    // Groups beyond FOLDER_GROUP_MAX are dropped before each one is checked.
                    Array.Resize(ref sdTarget.FolderGroupList, FOLDER_GROUP_MAX);
                }

                // フォルダグループ情報チェック
                for (Int32 nLoop = 0; nLoop < sdTarget.FolderGroupList.Length; nLoop++)
                {
                    // フォルダグループ値の種類
                    if (sdTarget.FolderGroupList[nLoop].nGroupType != FOLDER_GROUP_TYPE_GROUP &&
                        sdTarget.FolderGroupList[nLoop].nGroupType != FOLDER_GROUP_TYPE_RULE &&
                        sdTarget.FolderGroupList[nLoop].nGroupType != FOLDER_GROUP_TYPE_FAVORITE &&
                        sdTarget.FolderGroupList[nLoop].nGroupType != FOLDER_GROUP_TYPE_URL &&
                        sdTarget.FolderGroupList[nLoop].nGroupType != FOLDER_GROUP_TYPE_DATE)
                    {
                        sdTarget.FolderGroupList[nLoop].nGroupType = FOLDER_GROUP_TYPE_GROUP;
                    }

                    // フォルダグループアイコン種類
                    if (sdTarget.FolderGroupList[nLoop].nGroupIconType != FOLDER_GROUP_ICON_TYPE_NONE &&
                        sdTarget.FolderGroupList[nLoop].nGroupIconType != FOLDER_GROUP_ICON_TYPE_RESOURCE &&
                        sdTarget.FolderGroupList[nLoop].nGroupIconType != FOLDER_GROUP_ICON_TYPE_FILE)
                    {
                        sdTarget.FolderGroupList[nLoop].nGroupIconType = FOLDER_GROUP_ICON_TYPE_NONE;
                    }
                }

                // プログラム取得初期値設定
                for (Int32 nLoop1 = 0; nLoop1 < defaultProgramUrl.Length; nLoop1++)
                {
                    // Only default entries marked GET_URL_NO take part. A saved program is
                    // switched from GET_URL_YES to GET_URL_NO when three things hold: its file
                    // exists, its file name matches the default name ignoring case, and its class
                    // name matches exactly.
                    if (defaultProgramUrl[nLoop1].nGetUrl == GET_URL_NO)
                    {
                        for (Int32 nLoop2 = 0; nLoop2 < sdTarget.ProgramSetting.Length; nLoop2++)
                        {
                            if (System.IO.File.Exists(sdTarget.ProgramSetting[nLoop2].sProgramPath) == true)
                            {
                                FileInfo pPathInfo = new FileInfo(sdTarget.ProgramSetting[nLoop2].sProgramPath);
                                if (defaultProgramUrl[nLoop1].sProgramName.ToUpper().CompareTo(pPathInfo.Name.ToUpper()) == 0 &&
                                    defaultProgramUrl[nLoop1].sClassName.CompareTo(sdTarget.ProgramSetting[nLoop2].sClassName) == 0 &&
                                    sdTarget.ProgramSetting[nLoop2].nGetUrl == GET_URL_YES)
                                {
                                    sdTarget.ProgramSetting[nLoop2].nGetUrl = GET_URL_NO;
                                }
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception err)
            {
                StackTrace sTrace = new StackTrace(err, true);

            }
            return false;
        }

        #endregion

        #region メソッド(使用関連情報初期化/取得)

        /// <summary>
        /// Derives sLastUseFolder and sUseFolderHistory from settingData.FolderHistory, which must
        /// already be sorted newest first. The newest folder becomes sLastUseFolder. The list then
        /// takes the following distinct folders in order, comparing trimmed upper-case text, skips
        /// any equal to the newest, and stops at USE_FOLDER_HISTORY_MAX. Example: history C:\A,
        /// c:\a, C:\B, C:\A, C:\C gives last folder C:\A and list C:\B, C:\C.
        /// </summary>
        public static bool UpdateUseFolderHistory()
        {
            bool bExist;
            try
            {
                // With no history both results are emptied, and the method still reports success.
                if (settingData.FolderHistory.Length == 0)
                {
                    sLastUseFolder = "";
                    Array.Resize(ref sUseFolderHistory, 0);
                    return true;
                }

                Array.Resize(ref sUseFolderHistory, USE_FOLDER_HISTORY_MAX);
                sLastUseFolder = settingData.FolderHistory[0].sFolder;

                string sTarget;
                Int32 nWork;

                // 重複削除
                sTarget = settingData.FolderHistory[0].sFolder.ToUpper().Trim();
                nWork = 0;
                for (Int32 nLoop1 = 0; nLoop1 < settingData.FolderHistory.Length; nLoop1++)
                {
                    // Entries equal to the newest folder are skipped, so that folder never appears
                    // in the list.
                    if (sTarget.CompareTo(settingData.FolderHistory[nLoop1].sFolder.ToUpper().Trim()) == 0)
                    {
                        continue;
                    }

                    bExist = true;
                    // Only the slots filled so far are compared, since the rest of the resized
                    // array may still be null.
                    for (Int32 nLoop2 = 0; nLoop2 < nWork; nLoop2++)
                    {
                        if (sUseFolderHistory[nLoop2].ToUpper().Trim().CompareTo(settingData.FolderHistory[nLoop1].sFolder.ToUpper().Trim()) == 0)
                        {
                            bExist = false;
                            break;
                        }
                    }
                    if (bExist == true)
                    {
                        sUseFolderHistory[nWork] = settingData.FolderHistory[nLoop1].sFolder;
                        nWork++;
                    }
                    // Stop once every slot of the nine-entry array is filled.
                    if (nWork >= sUseFolderHistory.Length)
                    {
                        break;
                    }

                }
                if (nWork < sUseFolderHistory.Length)
                {
                    // Shrinks the array to the number of folders found, so callers can rely on its
                    // Length.
                    Array.Resize(ref sUseFolderHistory, nWork);
                }
                return true;
            }
            catch (Exception err)
            {
                StackTrace sTrace = new StackTrace(err, true);

            }
            return false;
        }


        #endregion


		#endregion

		// エクスプローラを起動する
		public static bool RunExplorerProcess(string sOpenFolderPath, bool bTreeShow, bool bNormalWindow)
		{
			try
			{
				// Opens a new Explorer window on the given folder. The arguments are "/n," plus
				// "/e," when the tree is wanted, plus the quoted path. For example, C:\Work with
				// the tree gives /n,/e,"C:\Work". bNormalWindow false starts the window maximised.
				ProcessStartInfo pInfo = new ProcessStartInfo();
				pInfo.FileName = "explorer.exe";
				pInfo.CreateNoWindow = true;
				if (bNormalWindow)
				{
					pInfo.WindowStyle = ProcessWindowStyle.Normal;
				}
				else
				{
					pInfo.WindowStyle = ProcessWindowStyle.Maximized;
				}
				string sArgs = "/n,";
				if (bTreeShow)
				{
					sArgs = sArgs + "/e,";
				}
				// An empty path returns false without starting a process; a null path throws, and
				// the catch also ends with false.
				if (sOpenFolderPath.Length > 0)
				{
					sArgs = sArgs + "\"" + sOpenFolderPath + "\"";
					pInfo.Arguments = sArgs;
					Process.Start(pInfo);
					return true;
				}
				return false;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			return false;
		}

		#region ソートメソッド

        /// <summary>
        /// Recursive merge sort of fhw[nStartPos..nEndPos], both ends inclusive, by dtUpdateTime
        /// with the newest first. Main passes 0 and Length - 1; for an empty array that is 0 and
        /// -1, which returns at once. The range is split at the midpoint, for example 0..4 into
        /// 0..2 and 3..4. Both halves are sorted, then merged. Returns false only on an exception.
        /// </summary>
        public static bool MargeSortFolderHistoryDate(ref FolderHistory[] fhw, Int32 nStartPos, Int32 nEndPos)
        { 
            Int32 center ;

            try
            {
                if (nStartPos >= nEndPos)
                {
                    return true;
                }

                center = (((nEndPos - nStartPos) / 2) + nStartPos);
                MargeSortFolderHistoryDate(ref fhw, nStartPos, center);
                MargeSortFolderHistoryDate(ref fhw, (center + 1), nEndPos);
                MargeSortFolderHistoryDate_Marge(ref fhw, nStartPos, center, (center + 1), nEndPos);
				return true;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			return false;
		}

        /// <summary>
        /// Merges two adjacent sorted runs, Alpha then Beta, into a temporary array and copies it
        /// back starting at nAlphaStartPos. It needs nBetaStartPos to be nAlphaEndPos + 1, because
        /// the buffer length spans nAlphaStartPos to nBetaEndPos.
        /// </summary>
        public static bool MargeSortFolderHistoryDate_Marge(ref FolderHistory[] fhw, Int32 nAlphaStartPos, Int32 nAlphaEndPos, Int32 nBetaStartPos, Int32 nBetaEndPos)
        {
            try
            {
				Int32 nAlphaCount = (nAlphaEndPos - nAlphaStartPos + 1);
				Int32 nBetaCount = (nBetaEndPos - nBetaStartPos + 1);
				FolderHistory[] fhwWork = new FolderHistory[(nBetaEndPos - nAlphaStartPos + 1)];
				Int32 nAlpha = 0;
                Int32 nBeta = 0;
                while (nAlpha < nAlphaCount || nBeta < nBetaCount)
                {
					// Once one run is used up, the rest of the other is copied unchanged.
					if( nBeta >= nBetaCount )
					{
						fhwWork[(nAlpha + nBeta)] = fhw[(nAlphaStartPos + nAlpha)];
						nAlpha++;
					}
					else if( nAlpha >= nAlphaCount )
					{
						fhwWork[(nAlpha + nBeta)] = fhw[(nBetaStartPos + nBeta)];
						nBeta++;
					}
					else if(fhw[(nAlphaStartPos + nAlpha)].dtUpdateTime.Ticks > fhw[(nBetaStartPos + nBeta)].dtUpdateTime.Ticks )
					{
						fhwWork[(nAlpha + nBeta)] = fhw[(nAlphaStartPos + nAlpha)];
						nAlpha++;
					}
					else
					{
						// The Alpha element is taken only when strictly newer. On equal timestamps
						// the Beta element goes first, so ties do not keep their original order.
						fhwWork[(nAlpha + nBeta)] = fhw[(nBetaStartPos + nBeta)];
						nBeta++;
					}
                }
                for (Int32 nLoop = 0; nLoop < fhwWork.Length; nLoop++)
                {
                    fhw[(nAlphaStartPos + nLoop)] = fhwWork[(nLoop)];
                }
				Array.Resize(ref fhwWork, 0);
				return true;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			return false;
		}


		/// <summary>
		/// Recursive quicksort of fh[nStartPos..nEndPos] by dtUpdateTime, newest first. A range
		/// whose entries all share one timestamp needs no work: SelectPivot returns -1 and the
		/// recursion stops. Otherwise the range is split at the index returned by Partition, with
		/// the newer part on the left and the older part on the right, and each part is sorted.
		/// </summary>
		public static bool QSortFolderHistoryDate(ref FolderHistory[] fh, Int32 nStartPos, Int32 nEndPos)
		{
			Int32 nPivotPos;
			Int32 nPartitionPos;
			try
			{
				if (nStartPos == nEndPos)
				{
					return true;
				}
				nPivotPos = QSortFolderHistoryDate_SelectPivot(fh, nStartPos, nEndPos);
				if (nPivotPos != (-1))
				{
					nPartitionPos = QSortFolderHistoryDate_Partition(ref fh, nStartPos, nEndPos, nPivotPos);
					QSortFolderHistoryDate(ref fh, nStartPos, (nPartitionPos - 1));
					QSortFolderHistoryDate(ref fh, nPartitionPos, nEndPos);
				}
				return true;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			return false;
		}
		/// <summary>
		/// Compares the first entry with the first later entry that has a different timestamp and
		/// returns whichever is newer. For example, ticks 5, 5, 8, 3 give index 2. Taking the
		/// larger of two differing values leaves at least one entry on each side of the partition,
		/// so every recursive call works on a smaller range.
		/// </summary>
		public static Int32 QSortFolderHistoryDate_SelectPivot(FolderHistory[] fh, Int32 nStartPos, Int32 nEndPos)
		{
			Int32 nLoop;
			try
			{
				for (nLoop = (nStartPos + 1); nLoop <= nEndPos; nLoop++)
				{
					if (fh[nStartPos].dtUpdateTime.Ticks != fh[nLoop].dtUpdateTime.Ticks)
					{
						break;
					}
				}
				// No differing timestamp was found, so the whole range is already in order.
				if (nLoop > nEndPos)
				{
					return -1;
				}
				// On a tie with the start entry the loop would not have stopped, so >= here only
				// ever sees a strictly newer or strictly older start entry.
				if (fh[nStartPos].dtUpdateTime.Ticks >= fh[nLoop].dtUpdateTime.Ticks)
				{
					return nStartPos;
				}
				return nLoop;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			return -1;
		}
		/// <summary>
		/// Moves entries whose ticks are at least the pivot's to the front and smaller ones to the
		/// back, then returns the first index of the back part. nLeft scans forward for an entry
		/// older than the pivot, nRight scans back for one at least as new, and each out-of-place
		/// pair is swapped. Example: ticks 5, 8, 3, 8 with pivot 8 end as 8, 8, 3, 5, and the
		/// method returns 2.
		/// </summary>
		public static Int32 QSortFolderHistoryDate_Partition(ref FolderHistory[] fh, Int32 nStartPos, Int32 nEndPos, Int32 nPivodPos)
		{
			try
			{
				Int32 nLeft = nStartPos;
				Int32 nRight = nEndPos;
				Int64 nPivotTicks = fh[nPivodPos].dtUpdateTime.Ticks;
				while (nLeft <= nRight)
				{
					for (; nLeft <= nEndPos; nLeft++)
					{
						if (fh[nLeft].dtUpdateTime.Ticks < nPivotTicks)
						{
							break;
						}
					}
					for (; nStartPos <= nRight; nRight--)
					{
						if (fh[nRight].dtUpdateTime.Ticks >= nPivotTicks)
						{
							break;
						}
					}
					if (nLeft > nRight)
					{
						break;
					}
					// The swap uses the static fhWorkCompareSwap field as temporary storage.
					fhWorkCompareSwap = fh[nRight];
					fh[nRight] = fh[nLeft];
					fh[nLeft] = fhWorkCompareSwap;
					nLeft++;
					nRight--;
				}
				return nLeft;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			return -1;
		}
		#endregion

		#region アイコン描写メソッド

		/// <summary>
		/// Returns the icons cached for a program path, matched without regard to case. On a miss
		/// it appends an entry first, then asks clsCommonFunction.GetDefaultIcon to fill it. A path
		/// whose icons cannot be loaded is therefore cached with null icons, and later calls return
		/// true with nulls without trying again. Returns false only when an exception occurs.
		/// </summary>
		public static bool GetCacheProgramIcon(string sProgramPath, out Icon iconLarge, out Icon iconSmall)
		{
			try
			{
				iconLarge = null;
				iconSmall = null;
				for (Int32 nLoop = 0; nLoop < cacheProgramIcon.Length; nLoop++)
				{
					if (cacheProgramIcon[nLoop].sProgramPath.ToUpper().CompareTo(sProgramPath.ToUpper()) == 0)
					{
						iconLarge = cacheProgramIcon[nLoop].iconLarge;
						iconSmall = cacheProgramIcon[nLoop].iconSmall;
						return true;
					}
				}
				Int32 nMax = cacheProgramIcon.Length;
				Array.Resize(ref cacheProgramIcon, (nMax + 1));
				cacheProgramIcon[nMax].sProgramPath = sProgramPath;
				cacheProgramIcon[nMax].iconLarge = null;
				cacheProgramIcon[nMax].iconSmall = null;
				string sWork = "";
				bool bDynamicIcon = false;
				string sExpandPath = "";
				// The icons are written straight into the new cache entry through out parameters.
				// The other outputs of GetDefaultIcon are not used here.
				if (clsCommonFunction.GetDefaultIcon(sProgramPath, 4, out cacheProgramIcon[nMax].iconSmall, out cacheProgramIcon[nMax].iconLarge, out sWork, out bDynamicIcon, out sExpandPath))
				{
					iconLarge = cacheProgramIcon[nMax].iconLarge;
					iconSmall = cacheProgramIcon[nMax].iconSmall;
				}
				return true;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			iconLarge = null;
			iconSmall = null;
			return false;
		}

		#endregion

		#region プログラム情報関連メソッド

		// ツールバーボタン初期値
		public static bool InitToolbarButton(ref int[] nToolbarButtonList)
		{
			try
			{
				// The default layout has 14 entries, sized by TOOLBAR_ID_RELOAD, which is 14. It
				// runs: filter, separator, view, sort, favorite, explorer and group list,
				// separator, info icon and program title, separator, then URL check, settings and
				// help. Main calls this to replace a migrated layout that matches the older
				// twelve-entry default.
				Array.Resize(ref nToolbarButtonList, TOOLBAR_ID_RELOAD);
				nToolbarButtonList[0] = TOOLBAR_ID_FILTER;
				nToolbarButtonList[1] = TOOLBAR_ID_SEPARATOR;
				nToolbarButtonList[2] = TOOLBAR_ID_VIEW;
				nToolbarButtonList[3] = TOOLBAR_ID_SORT;
				nToolbarButtonList[4] = TOOLBAR_ID_FAVORITE;
				nToolbarButtonList[5] = TOOLBAR_ID_EXPLOLER;
				nToolbarButtonList[6] = TOOLBAR_ID_GROUP_LIST;
				nToolbarButtonList[7] = TOOLBAR_ID_SEPARATOR;
				nToolbarButtonList[8] = TOOLBAR_ID_INFOICON;
				nToolbarButtonList[9] = TOOLBAR_ID_PROGRAMTITLE;
				nToolbarButtonList[10] = TOOLBAR_ID_SEPARATOR;
				nToolbarButtonList[11] = TOOLBAR_ID_URL_CHECK;
                nToolbarButtonList[12] = TOOLBAR_ID_SETTING;
                nToolbarButtonList[13] = TOOLBAR_ID_HELP;
                return true;
			}
			catch (Exception err)
			{
				StackTrace sTrace = new StackTrace(err, true);

			}
			return false;
		}

		// 監視対象プログラムの設定
		public struct DefaultProgramUrl
        {
			/// <summary>
			/// File name compared, without regard to case, against the file name of
			/// ProgramSetting.sProgramPath in CheckSettingData. sClassName must match there
			/// exactly.
			/// </summary>
			public string sProgramName;         // プログラム名
			public string sClassName;           // 本体のウィンドウクラス名
			public Int32 nGetUrl;               // プログラムのURLを取得する
		}

		#endregion
	}
}
