/*
 * Declares the shared state of the folder-list feature. FolderListManager describes one watched
 * file dialog, while ColumnHeaderProperty and CacheFolderList describe list columns and a saved
 * folder list. The FF_* values are message codes exchanged with the hook DLL. Static fields hold
 * every watched dialog, the icon lists, and work variables for sorting and the history search
 * threads. These statics are shared by all code in frmFolderList and across threads, so a write in
 * one place changes what every other reader sees.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// 監視中のファイル選択ダイアログ１件分の情報
	/// </summary>
	public struct FolderListManager
	{
		/// <summary>
		/// FolderListManager is a value type, so editing a copy taken out of folderListManager does
		/// not change the array. The code therefore updates entries through folderListManager[n]
		/// directly.
		/// </summary>
		public frmFolderListParts fFolderListParts;		// フォルダ一覧フォーム
		public IntPtr hDialog;							// ダイアログのハンドル
		public IntPtr hFileName;						// ファイル名入力コントロールのハンドル
		/// <summary>
		/// When this is nonzero the folder list is parented into that window, and it is detached
		/// with SetParent before it closes.
		/// </summary>
		public IntPtr hFolderListBase;					// フォルダ一覧の親ウィンドウ (0:単独表示)
		public IntPtr hFolderListParts;					// フォルダ一覧フォームのハンドル
		public IntPtr hProgramWnd;						// プログラムのメインウィンドウ
		public string sProgramPath;						// プログラムのパス
		public string sCurrentFolder;					// ダイアログの現在フォルダ
		public string sUrlString;						// 取得したURL
		public string sInputFileName;					// ファイル名入力内容
		public bool b64bitProgram;						// 64bitプログラム
		public bool bGetUrlFlag;						// URL取得要求中
		public bool bUrlRuleCheck;						// URLルールを使用する
		public bool bUrlRuleCheckEnable;				// URLルールの切替可否
		public DateTime dtDialogPopupTime;				// ダイアログ表示日時
		public DateTime dtPrgBeforeDate;				// プログラムの前回使用日時
		public DateTime dtUpdateTime;					// ステータス更新日時
		/// <summary>
		/// This field is overwritten on every hook notification for the dialog, together with
		/// dtUpdateTime.
		/// </summary>
		public int nDialogStatus;						// ダイアログのステータス (DIALOG_STATUS_*)
		public int nFolderGroupType;					// グループ表示の種類
		public int nGetUrl;								// URL取得 (GET_URL_*)
		public int nGroupSort;							// グループの並び順
		public int nListFilterPos;						// 絞込み位置
		public int nPrgRegistCount;						// プログラムの登録フォルダ数
		public int nProgramType;						// プログラムの種類 (PRG_TYPE_*)
		public int nSortColumn;							// 並び替えの列
	}

	public partial class frmFolderList
	{
		#region 構造体

		/// <summary>
		/// 一覧の列見出し情報
		/// </summary>
		public struct ColumnHeaderProperty
		{
			public int nItem;							// 列の項目 (COLUMN_ITEM_*)
			public string sHeaderTitle;					// 見出し
			public int nWidth;							// 幅
			public HorizontalAlignment Align;			// 配置
			public bool bSortInitAsc;					// 初期の並び順
		}

		/// <summary>
		/// 抽出したフォルダ一覧のキャッシュ
		/// </summary>
		public struct CacheFolderList
		{
			public string sProgramPath;
			public int nListFilterPos;
			public int nSortColumn;
			public string sUrlString;
			public string sSearchWord;
			public int nFavoriteFolderType;
			public bool bLikeProgramMatch;
			public int nUrlSearchLevel;
			public bool bDisplayFolderPath;
			public bool bDisplaySpecialFolder;
			public bool bShortPath;
			public int nShortPathLen;
			public bool bUrlRuleCheck;
			public bool bFolderGroupView;
			public int nFolderGroupType;
			public DateTime dtCreateTime;
			public DateTime dtLastAccess;
			public string sStatusbarMsg;
			public int nPrgRegistCount;
			public bool bUrlRule;
			public string sUrlRuleName;
			public string sUrlRuleString;
			public int nUrlRuleType;
			public bool bUrlRuleUpper;
			public SelectFolderList[] sflData;
			public SelectFolderList[] sflFavorite;
			public SelectFolderGroupList[] sfGroup;
		}

		#endregion

		#region フックDLLとのメッセージ
		/// <summary>
		/// The codes start at 0x8000, the first value of the WM_APP range, so they stay clear of
		/// system message numbers.
		/// </summary>
		public const uint FF_SET_PROGRAM_SETTING = 0x8000;		// プログラム設定の転送
		public const uint FF_SET_DLL_CONTROL = 0x8001;			// DLL制御情報の転送
		public const uint FF_SET_FOCUS_FILENAME = 0x8002;		// ファイル名入力へのフォーカス
		public const uint FF_CHANGE_FOLDER = 0x8003;			// フォルダ移動 (共有メモリのパス)
		public const uint FF_GET_FILENAME_TEXT = 0x8004;		// ファイル名入力内容の取得 (共有メモリへ)
		public const uint FF_UPD_FILENAME = 0x8005;				// ファイル名入力内容の更新 (共有メモリから)

		/// <summary>
		/// Two on/off pairs expressed as 0 and 1 values, alongside the DLL message codes.
		/// </summary>
		public const uint IME_OPACITY_NO = 0;
		public const uint IME_OPACITY_YES = 1;
		public const uint CHILD_FLW_NO = 0;
		public const uint CHILD_FLW_YES = 1;
		#endregion

		#region 共有データ
		/// <summary>
		/// Starts empty. CreateFolderListManager appends one entry per watched dialog, and
		/// RemoveFolderListManager deletes by shifting later entries down, so positions change
		/// after a removal.
		/// </summary>
		public static FolderListManager[] folderListManager = new FolderListManager[0];
		/// <summary>
		/// A single-entry slot that RegistDialogFolder and StartOfficeRegist each fill with a copy
		/// of the dialog to register, so a second fill overwrites the first.
		/// </summary>
		public static FolderListManager folderListManagerRegist;
		public static CacheFolderList[] cacheFolderList = new CacheFolderList[0];
		public static SelectFolderGroupList[] folderGroupDriveLetter = new SelectFolderGroupList[0];
		public static SpecialFolderList[] specialFolderList = new SpecialFolderList[0];
		public static string[] sFolderHistoryUrlList = new string[0];

		// アイコン
		public static ImageList imageSmallIcon = new ImageList();
		public static ImageList imageLargeIcon = new ImageList();
		/// <summary>
		/// Thumbnail cache entries store positions in this list, and SearchIconCache rejects any
		/// position not below its current image count.
		/// </summary>
		public static ImageList imageThumbIcon = new ImageList();
		public static int[] nIconFolderIndex = new int[0];
		public static int[] nFavoriteIconIndex = new int[0];
		public static int[] nFavariteFolderIconIndex = new int[0];
		public static int[] nFolderGroupIconIndex = new int[0];
		public static int nIgnoreIconFolderIndex;
		public static int nImageNull;
		public static int nImageSortAscIndex;
		public static int nImageSortDescIndex;
		public static bool bGetColumnHeight;
		public static int nColumnHeight;

		public static bool bSettingComplate;
		public static IntPtr hActiveWindow = IntPtr.Zero;					// 前面に戻すプログラムのウィンドウ
		public static IntPtr pKeyboardHookID = IntPtr.Zero;
		public static clsWinAPI.LowLevelKeyboardProc procKeyboardLowLevel = procKeyboardHookCallback;	// フック中に解放されないよう保持する
		/// <summary>
		/// Holds at most one Office registration thread, because StartOfficeRegist aborts a live
		/// one before starting the next.
		/// </summary>
		public static Thread threadOfficeRegist;

		// 回復ファイル検索
		public static bool bRecoverItem;
		public static bool bReplace;
		public static bool bOriginalURL;
		/// <summary>
		/// Starts as an empty string, unlike the uninitialized string statics here, which start as
		/// null.
		/// </summary>
		public static string sSearchPath = "";

		// 並び替え作業領域
		public static SelectFolderList[] sflMargeWork = new SelectFolderList[0];
		public static SelectFolderList sflWorkCompareSwap;

		// 履歴検索スレッド
		public static Thread[] threadSearchFolderHistory;
		public static SelectFolderList[] sflThreadWork = new SelectFolderList[0];
		public static SelectFolderGroupList[] sfThreadGroup = new SelectFolderGroupList[0];
		/// <summary>
		/// These work arrays are fixed at eight slots, so any index used with them must stay below
		/// 8.
		/// </summary>
		public static int[] nThreadStartPos = new int[8];
		public static int[] nThreadEndPos = new int[8];
		public static int[] nThreadPrgRegistCount = new int[8];
		public static int[] nThreadMaxMatchPoint = new int[8];
		public static DateTime[] dtFolderGroupDivideYMD = new DateTime[5];
		public static bool bThreadLikeProgramSearch;
		public static bool bThreadSearchBoxWordInput;
		public static bool bThreadUrlRuleUpper;
		public static bool bThreadUrlRule;
		public static bool bThreadFolderGroupView;
		public static bool bThreadUrlCompare;
		public static string sThreadProgramFileName;
		public static string sThreadProgramPath;
		public static string sThreadProgramPathUpper;
		public static string sThreadSearchBoxWord;
		public static string sThreadUrlString;
		public static string sThreadUrlRuleName;
		public static string sThreadUrlRuleString;
		public static string sThreadConvUrlRuleString;
		public static int nThreadProgramFileNameLen;
		public static int nThreadListFilter;
		public static int nThreadUrlRuleType;
		public static int nThreadUrlSearchLevel;
		public static int nThreadFolderGroupType;
		public static string[] sThreadArgUrlParts;
		#endregion
	}
}
