/*
 * Declares the shared state of the settings dialog: value structs for folder groups, favorites,
 * key assignments, key labels, history entries and per-program settings, plus static fields
 * holding working arrays of them, icon image lists and bitmaps, sort settings, and one scalar per
 * editable property. Every field is static, so the values belong to the class rather than to one
 * form instance. Arrays start empty rather than null, so their Length can be read before anything
 * is loaded.
 */
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace f_footmark
{
    internal sealed partial class frmSettingDailog : Form
    {
        /// <summary>
        /// As a struct, reading an element of favoriteFolderWork yields a copy, so field changes
        /// must be written back into the array. The Bitmap and array fields are references, so
        /// copies still share the same images and path array.
        /// </summary>
        private struct FavoriteFolderWork
        {
            public string sFolderPath;
            public string sFavoriteName;
            /// <summary>
            /// An array, so one favorite can hold several program paths, unlike the single string
            /// in FolderHistoryWork.
            /// </summary>
            public string[] sProgramPath;
            public DateTime dtRegistTime;
            public int nFavoriteIconType;
            public int nFavoriteIconResourceIndex;
            public string sFavoriteIconFilePath;
            public int nFavoriteIconFileIndex;
            public Bitmap bitmapIconSmall;
            public Bitmap bitmapIconLarge;
        }

        /// <summary>
        /// Carries the same icon fields as FavoriteFolderWork (type, resource index, file path,
        /// file index and two bitmaps), plus group type and two flags.
        /// </summary>
        private struct FolderGroupWork
        {
            public string sGroupPath;
            public string sGroupName;
            public int nGroupType;
            public bool bSubFolder;
            public bool bNoHistory;
            public int nGroupIconType;
            public int nGroupIconResourceIndex;
            public string sGroupIconFilePath;
            public int nGroupIconFileIndex;
            public Bitmap bitmapIconSmall;
            public Bitmap bitmapIconLarge;
        }

        /// <summary>
        /// The attribute lets serializers that honour it copy the struct, and all four fields are
        /// plain ints.
        /// </summary>
        [Serializable]
        public struct KeyAssignWork
        {
            public int nFunctionCode;
            public int nKeyCode;
            public int nKeyModCode;
            public int nSrcPos;
        }

        /// <summary>
        /// Pairs a display label with a key code; the keyCodeMap array of these starts empty.
        /// </summary>
        public struct KeyCodeMap
        {
            public string sKeyLabel;
            public int nKeyCode;
        }

        /// <summary>
        /// Holds one program path as a single string, alongside the folder, update time and URL
        /// text.
        /// </summary>
        public struct FolderHistoryWork
        {
            public string sFolder;
            public string sProgramPath;
            public DateTime dtUpdateTime;
            public string sUrlString;
        }

        /// <summary>
        /// Both DateTime fields default to DateTime.MinValue when an element is created without
        /// values.
        /// </summary>
        public struct ProgramSettingWork
        {
            public string sProgramPath;
            public string sClassName;
            public string sProgramTitle;
            public int nIntervalTime;
            public bool bIgnore;
            public bool bNoResize;
            public int nGetUrl;
            public DateTime dtRegistTime;
            public DateTime dtLastUseTime;
            public int nIconIndex;
        }

        /// <summary>
        /// Public static, so code outside this class can set or read these edit values without a
        /// reference to a dialog instance.
        /// </summary>
        public static string sEditFolderGroupTitle = "";
        public static string sEditFolderGroupPath = "";
        public static string sEditFolderGroupName = "";
        public static int nEditFolderGroupType = 0;
        public static bool bEditFolderGroupSubFolder = true;
        public static bool bEditFolderGroupNoHistory = false;
        public static int nEditFolderGroupIconType = 0;
        public static int nEditGroupIconResourceIndex = 0;
        public static string sEditGroupIconFilePath = "";
        /// <summary>
        /// Starts at -1, outside any zero-based index range, while the resource index beside it
        /// starts at 0.
        /// </summary>
        public static int nEditGroupIconFileIndex = -1;
        public static Bitmap bitmapEditFolderGroupSmall = null;
        public static Bitmap bitmapEditFolderGroupLarge = null;
        public static bool bEditFolderGroupIconChange = false;
        public static string sEditFavoriteTitle = "";
        public static string sEditFavoriteFolderPath = "";
        public static string sEditFavoriteName = "";
        /// <summary>
        /// An empty array rather than null, so a favorite with no programs reports Length 0.
        /// </summary>
        public static string[] sEditFavoriteProgramPath = new string[0];
        public static int nEditFavoriteIconType = 0;
        public static int nEditFavoriteIconResourceIndex = 0;
        public static string sEditFavoriteIconFilePath = "";
        public static int nEditFavoriteIconFileIndex = -1;
        public static Bitmap bitmapEditFavoriteSmall = null;
        public static Bitmap bitmapEditFavoriteLarge = null;
        public static bool bEditFavoriteIconChange = false;
        public static string sEditUrlRuleTitle = "";
        public static string sEditUrlRuleName = "";
        public static string sEditUrlRuleString = "";
        public static int nEditUrlRuleType = 0;
        public static bool bEditUrlRuleUpper = false;
        /// <summary>
        /// Created once when the class is initialized and shared by every dialog instance.
        /// </summary>
        private static ImageList imageSmallIcon = new ImageList();
        /// <summary>
        /// Four distinct fixed positions, 0 to 3.
        /// </summary>
        private static int nSortAscIndex = 0;
        private static int nSortDescIndex = 1;
        private static int nNoIconIndex = 2;
        private static int nFolderIconIndex = 3;
        /// <summary>
        /// Each working array starts with zero elements.
        /// </summary>
        private static frmSettingDailog.FolderGroupWork[] folderGroupWork = new frmSettingDailog.FolderGroupWork[0];
        private static ImageList imageSmallFolderGroupIcon = new ImageList();
        private static ImageList imageLargeFolderGroupIcon = new ImageList();
        /// <summary>
        /// Starts at 0, like nFavoriteIconBasePos.
        /// </summary>
        private static int nFolderGroupIconBasePos = 0;
        private static Bitmap[] bitmapFolderGroupSmall = new Bitmap[0];
        private static Bitmap[] bitmapFolderGroupLarge = new Bitmap[0];
        private static frmSettingDailog.KeyAssignWork[] keyAssignWork = new frmSettingDailog.KeyAssignWork[0];
        public static frmSettingDailog.ProgramSettingWork[] programSettingWork = new frmSettingDailog.ProgramSettingWork[0];
        /// <summary>
        /// Kept as a separate array from programSettingWork, both public and starting empty.
        /// </summary>
        public static frmSettingDailog.ProgramSettingWork[] programSettingDelete = new frmSettingDailog.ProgramSettingWork[0];
        private static int nPrgEditSortColumn = 0;
        /// <summary>
        /// Despite its prefix this holds a bool; with column 0 it gives an initial ascending sort
        /// on the first column.
        /// </summary>
        private static bool nPrgEditSortAsc = true;
        public static string sEditProgramPath = "";
        public static string sEditClassName = "";
        public static string sEditProgramTitle = "";
        public static int nEditIntervalTime = 0;
        public static bool bEditIgnore = false;
        public static bool bEditNoResize = false;
        /// <summary>
        /// Defaults to 1, unlike the other int edit values, which start at 0.
        /// </summary>
        public static int nEditGetUrl = 1;
        /// <summary>
        /// default(DateTime) equals DateTime.MinValue.
        /// </summary>
        public static DateTime dtEditRegistTime = default(DateTime);
        public static DateTime dtEditLastUseTime = default(DateTime);
        /// <summary>
        /// Typed as Program.FolderHistory, distinct from the FolderHistoryWork struct used by the
        /// two arrays below.
        /// </summary>
        private static Program.FolderHistory[] folderHistoryRead = new Program.FolderHistory[0];
        private static frmSettingDailog.FolderHistoryWork[] folderHistoryWork = new frmSettingDailog.FolderHistoryWork[0];
        private static frmSettingDailog.FolderHistoryWork[] folderHistoryDelete = new frmSettingDailog.FolderHistoryWork[0];
        /// <summary>
        /// The filter word starts empty, and history sorting starts ascending on column 0.
        /// </summary>
        private static string sHistoryEditFilterWord = "";
        private static int nHistoryEditSortColumn = 0;
        private static bool bHistoryEditSortAsc = true;
        /// <summary>
        /// Starts false.
        /// </summary>
        private static bool bLoadHistory = false;
        private static frmSettingDailog.FavoriteFolderWork[] favoriteFolderWork = new frmSettingDailog.FavoriteFolderWork[0];
        private static ImageList imageSmallFavoriteIcon = new ImageList();
        private static ImageList imageLargeFavoriteIcon = new ImageList();
        private static int nFavoriteIconBasePos = 0;
        private static Bitmap[] bitmapFavoriteSmall = new Bitmap[0];
        private static Bitmap[] bitmapFavoriteLarge = new Bitmap[0];
        /// <summary>
        /// Holds Program.UrlRule values directly rather than a local work struct.
        /// </summary>
        private static Program.UrlRule[] urlRuleWork = new Program.UrlRule[0];
        private static bool bSearchHistoryClear = false;
        private static frmSettingDailog.KeyCodeMap[] keyCodeMap = new frmSettingDailog.KeyCodeMap[0];
        /// <summary>
        /// History counterpart of the swap area below, starting as a default value with null
        /// strings and DateTime.MinValue.
        /// </summary>
        private static frmSettingDailog.FolderHistoryWork fhwWorkCompareSwap = default(frmSettingDailog.FolderHistoryWork);
        // プログラム一覧の並べ替えで使う入れ替え用の作業領域
        private static frmSettingDailog.ProgramSettingWork pswWorkCompareSwap = default(frmSettingDailog.ProgramSettingWork);
    }
}
