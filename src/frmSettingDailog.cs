/*
 * Holds part of a Windows Forms dialog class: constants for tab positions, menu item numbers,
 * image keys, input and list column positions, icon slider stops, drag-and-drop strings and a row
 * height, plus the fields for its menus and controls. Callers get the dialog through the static
 * Instance method. It keeps one live form in the static instance field, building a new one when
 * none exists or the old one has been disposed, and otherwise bringing the existing one to the
 * front. Two handle handlers copy the form's window handle into the static MainForm.hSettingDialog
 * while that handle exists, and set it back to IntPtr.Zero once it is destroyed. Exceptions in
 * these methods are caught and not passed on.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace f_footmark
{
    internal sealed partial class frmSettingDailog : Form
    {
        ////////////////////////////////////////////////////////////////////////
        ///  タブID取得用
        ////////////////////////////////////////////////////////////////////////
        #region TabIndex 取得用定数
        public const int TAB_DISPLAY_INDEX  = 0;   // 表示
        /// <summary>
        /// The tab constants run from 0 to 11 with no gaps, one per tab page in the order given by
        /// their trailing labels. Because they are public const, any code that uses them has the
        /// number built in, so moving or inserting a page means renumbering every later constant.
        /// For example, a page added after the folder one would push the dialog settings tab from 3
        /// to 4.
        /// </summary>
        public const int TAB_LIST_INDEX     = 1;   // タブ
        public const int TAB_FOLDER_INDEX   = 2;   // フォルダ管理
        public const int TAB_DIALOG_INDEX   = 3;   // フォルダー画面設定
        public const int TAB_CONTROL_INDEX  = 4;   // 操作
        public const int TAB_PROGRAM_INDEX  = 5;   // プログラム
        public const int TAB_HISTORY_INDEX  = 6;   // フォルダ情報
        public const int TAB_FAVORITE_INDEX = 7;   // 良く使うフォルダー
        public const int TAB_URL_INDEX      = 8;   // URLルール
        public const int TAB_TOOLBAR_INDEX  = 9;   // ツールバー
        public const int TAB_SYSTEM_INDEX   = 10;  // システム
        /// <summary>
        /// TAB_INFO_INDEX is the highest value, so twelve positions are described in all; a value
        /// above 11 matches none of these constants.
        /// </summary>
        public const int TAB_INFO_INDEX     = 11;  // 情報

        #endregion

        #region 追加メニューIDと配置された番号
        /// <summary>
        /// Per the region title, these pair added menu items with the number at which each is
        /// placed. The three values 3, 4 and 5 must stay distinct, or a comparison against one of
        /// them would also match another.
        /// </summary>
        public const int IDM_UPD_STATUS      = 3;   // ファイル情報更新機能
        public const int IDM_SETTING_PROGRAM = 4;   // 設定メニュープログラム登録
        public const int IDM_SETTING_URL_RULE= 5;   // 設定メニューURLルール登録
        #endregion

        #region 画像イメージ文字列
        /// <summary>
        /// Image keys are plain strings, so a lookup matches only the exact spelling and case. A
        /// renamed key must change in every place that uses it, or the lookup finds nothing.
        /// </summary>
        private const string IMAGE_SORT_ASC   = "SortAsc";
        private const string IMAGE_SORT_DESC  = "SortDesc";
        private const string IMAGE_NO_ICON    = "NoIcon";
        private const string IMAGE_FOLDER_ICON = "FolderIcon";           // フォルダ情報

        #endregion

        #region アプリプログラム登録情報入力用コントロールポジションデータ
        /// <summary>
        /// Per the region title, these are the positions of the input controls for program
        /// registration data, numbered 0 to 8 with no gaps, nine in all. Code that indexes a
        /// nine-entry set with them needs every slot filled. PRG_EDIT_ITEM_NO_RESIZE at 8 is the
        /// last valid position.
        /// </summary>
        private const int PRG_EDIT_ITEM_PATH = 0;
        private const int PRG_EDIT_ITEM_CLASS = 1;
        private const int PRG_EDIT_ITEM_TITLE = 2;
        private const int PRG_EDIT_ITEM_URL = 3;
        private const int PRG_EDIT_ITEM_WAIT = 4;
        private const int PRG_EDIT_ITEM_ENABLE = 5;
        private const int PRG_EDIT_ITEM_REGIST_DATE = 6;
        private const int PRG_EDIT_ITEM_LAST_USE_DATE = 7;
        private const int PRG_EDIT_ITEM_NO_RESIZE = 8;
        #endregion
        #region フォルダ情報入力用コントロールポジションデータ
        /// <summary>
        /// The four folder information positions run 0 to 3 in the order folder, time, path, url,
        /// so any row read with them needs at least four entries. HISTORY_ITEM_URL at 3 is the last
        /// one.
        /// </summary>
        private const int HISTORY_ITEM_FOLDER = 0;
        private const int HISTORY_ITEM_TIME = 1;
        private const int HISTORY_ITEM_PATH = 2;
        private const int HISTORY_ITEM_URL = 3;
        // フォルダ情報
        private const string HISTORY_FILENAME = "FolderFootmarkHistory";
        /// <summary>
        /// The extension has no leading dot, so joining it to HISTORY_FILENAME needs a dot in
        /// between. "FolderFootmarkHistory" + "." + "txt" gives FolderFootmarkHistory.txt, while
        /// plain concatenation would give FolderFootmarktxt-style names without a separator.
        /// </summary>
        private const string HISTORY_FILE_EXT = "txt";
        #endregion

        #region アイコン操作
        /// <summary>
        /// Six slider positions, 0 to 5, each tied to the number in its name: 32, 48, 64, 72, 96
        /// and 256. The gaps between those numbers are uneven, so a position can't be worked out
        /// from the number by arithmetic. For example, position 4 is the 96 entry and position 5
        /// jumps to 256, so a mapping has to go through these constants one by one.
        /// </summary>
        private const int TRACK_POS_ICON_32  = 0;
        private const int TRACK_POS_ICON_48  = 1;
        private const int TRACK_POS_ICON_64  = 2;
        private const int TRACK_POS_ICON_72  = 3;
        private const int TRACK_POS_ICON_96  = 4;
        private const int TRACK_POS_ICON_256 = 5;
        #endregion

        /// <summary>
        /// Both strings end in an underscore, so whatever is appended stays separated from the
        /// fixed part. The two differ at the word after DRAG_AND_DROP_, which lets a check on how a
        /// string starts tell an add from a delete.
        /// </summary>
        private const string DRAG_AND_DROP_ADD             = "DRAG_AND_DROP_ADD_";
        private const string DRAG_AND_DROP_DELETE          = "DRAG_AND_DROP_DELETE_";

        #region ツールバー配置用
        /// <summary>
        /// -1 lies below every zero-based index, so it can mark "no toolbar button" without
        /// clashing with a real position of 0 or more.
        /// </summary>
        private const int TOOLBAR_BTN_NONE = -1;
        #endregion

        #region リスト項目サイズ
        /// <summary>
        /// A single private constant, so each use inside this class shares the same height of 18;
        /// changing it changes all of them together.
        /// </summary>
        private const int ITEM_HEIGHT = 18;
        #endregion


        // クラスの定義

        #region 変数
        private ListView.ListViewItemCollection lviCollection;    // 選択リストコレクション
        /// <summary>
        /// Holds item positions rather than items, so each entry has to be looked up in an item
        /// collection such as lviCollection to reach the item itself.
        /// </summary>
        private ListView.SelectedIndexCollection lviSelect;       // 選択中リストのインデックス
        #endregion

        #region メニュー用オブジェクト
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// Per the region title, these are menu objects. Each ContextMenuStrip groups the
        /// ToolStripMenuItem and separator fields declared after it, up to the next
        /// ContextMenuStrip.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripKeyEdit;
        private System.Windows.Forms.ToolStripMenuItem MenuItemKeyEdit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFavorite;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFavoriteUp;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFavoriteDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFavoriteAdd;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFavoriteEdit;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFavoriteDel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripEdit;
        private System.Windows.Forms.ToolStripMenuItem MenuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDelete;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripHistory;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDeleteHistory;
        #endregion
        #region URLルール
        /// <summary>
        /// This URL rule menu pairs up with the btnUrlRule* buttons and lvUrlRule declared further
        /// down: up, down, add, delete and edit appear in both sets.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripUrlRule;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUrlRuleUp;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUrlRuleDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUrlRuleAdd;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUrlRuleDel;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUrlRuleEdit;
        #endregion

        #region フォルダグループ
        /// <summary>
        /// This folder group menu mirrors the btnFolderGroup* buttons and lvFolderGroup below with
        /// the same up, down, add, edit and delete actions. MenuItemFolderGroupInit is declared
        /// separately under the controls region.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFolderGroup;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFolderGroupUp;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFolderGroupDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFolderGroupAdd;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFolderGroupEdit;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFolderGroupDelete;
        #endregion

        #region コントロール
        private System.Windows.Forms.ToolStripMenuItem MenuItemFolderGroupInit;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ToolStripMenuItem MenuItemFavoriteInit;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem MenuItemUrlRuleInit;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem MenuItemInit;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem MenuItemHistoryInit;

        private System.Windows.Forms.CheckBox checkBoxCrypt;

        /// <summary>
        /// The TabPage fields below are named after the same areas as the TAB_*_INDEX constants:
        /// display, list items, folder, dialog, control, program, history, favorite folder, URL
        /// rule, toolbar, system and info.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlDisplay;
        private System.Windows.Forms.TabPage tabDisplay;
        private System.Windows.Forms.TabPage tabControl;
        private System.Windows.Forms.GroupBox groupBoxViewWindow;
        private System.Windows.Forms.RadioButton radioTop;
        private System.Windows.Forms.RadioButton radioRight;
        private System.Windows.Forms.RadioButton radioLeft;
        private System.Windows.Forms.RadioButton radioBefore;
        private System.Windows.Forms.RadioButton radioBottom;
        private System.Windows.Forms.GroupBox groupBoxViewOpacity;
        private System.Windows.Forms.TextBox txtOpacityLabel;
        private System.Windows.Forms.TrackBar trackBarOpacity;
        private System.Windows.Forms.GroupBox groupBoxControlKeySetting;
        private System.Windows.Forms.TabPage tabProgram;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnProgramDel;
        private System.Windows.Forms.Button btnProgramEdit;
        private System.Windows.Forms.ListView lvProgramSetting;
        private System.Windows.Forms.TabPage tabHistory;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btnDeleteHistory;
        private System.Windows.Forms.ListView lvFolderHistory;
        private System.Windows.Forms.GroupBox groupBoxControlAuto;
        private System.Windows.Forms.CheckBox checkOpenAutoList;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDownAdjustY;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDownAdjustX;
        private System.Windows.Forms.Label lblAdjustXY;
        private System.Windows.Forms.CheckBox checkBoxAdjustSize;
        private System.Windows.Forms.CheckBox checkBoxDesktop;
        private System.Windows.Forms.ComboBox cbFilterColumn;
        private System.Windows.Forms.Button btnFilterList;
        private System.Windows.Forms.TextBox txtFilterWord;
        private System.Windows.Forms.TextBox txtHistoryStatus;
        private System.Windows.Forms.GroupBox groupBoxControlMove;
        private System.Windows.Forms.CheckBox checkBoxbDClickOk;
        private System.Windows.Forms.RadioButton radioButtonDoubleClk;
        private System.Windows.Forms.RadioButton radioButtonSingleClk;
        private System.Windows.Forms.ListView lvKeyAssign;
        private System.Windows.Forms.Button btnKeyAssignEdit;
        private System.Windows.Forms.TabPage tabFavoriteFolder;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.RadioButton radioButtonFavariteNone;
        private System.Windows.Forms.RadioButton radioButtonFavariteZero;
        private System.Windows.Forms.RadioButton radioButtonFavariteLast;
        private System.Windows.Forms.RadioButton radioButtonFavariteFirst;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.ListView lvFavoriteFolderList;
        private System.Windows.Forms.ColumnHeader columnHeaderFolderPath;
        private System.Windows.Forms.ColumnHeader columnHeaderProgramPath;
        private System.Windows.Forms.Button btnFavoriteUp;
        private System.Windows.Forms.Button btnFavoriteAdd;
        private System.Windows.Forms.Button btnFavoriteDown;
        private System.Windows.Forms.Button btnFavoriteDel;
        private System.Windows.Forms.Button btnFavoriteEdit;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.CheckBox checkInitGetUrl;
        private System.Windows.Forms.CheckBox checkNoProgramRegist;
        private System.Windows.Forms.TabPage tabSystem;
        private System.Windows.Forms.GroupBox groupBoxExplorer;
        private System.Windows.Forms.CheckBox checkBoxTreeShow;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.RadioButton radioButtonWindowMax;
        private System.Windows.Forms.RadioButton radioButtonWindowNormal;
        private System.Windows.Forms.Button btnLoadHistory;
        private System.Windows.Forms.Button btnSaveHistory;
        private System.Windows.Forms.GroupBox groupBoxViewView;
        private System.Windows.Forms.CheckBox checkBoxStatusBar;
        private System.Windows.Forms.CheckBox checkBoxToolbar;
        private System.Windows.Forms.GroupBox groupBoxSettingFile;
        private System.Windows.Forms.Button btnSettingInit;
        private System.Windows.Forms.CheckBox checkBoxBackup;
        private System.Windows.Forms.TabPage tabInfo;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.Button btnWebUpdateCheck;
        private System.Windows.Forms.TextBox txtWebUpdStatus;
        private System.Windows.Forms.CheckBox checkBoxWebUpdateCheck;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkWebAddress;
        private System.Windows.Forms.GroupBox groupBoxHistory;
        /// <summary>
        /// trackBarMaxHistory sits with txtHistoryCount and with lblMaxHistoryMin and
        /// lblMaxHistoryMax. The same slider-plus-text-plus-limit-labels pattern repeats for
        /// trackBarUrlSearchLevel with its min, middle and max labels.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarMaxHistory;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtHistoryCount;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.Button btnSearchHistoryClear;
        private System.Windows.Forms.CheckBox checkBoxImeOpacityCtrl;
        private System.Windows.Forms.CheckBox checkBoxWndTitle;
        private System.Windows.Forms.GroupBox groupBoxViewJoin;
        private System.Windows.Forms.CheckBox checkBoxDialogChild;
        private System.Windows.Forms.TextBox txtProgramStatus;
        private System.Windows.Forms.Label lblChildWarning;
        private System.Windows.Forms.TextBox txtSliderCount;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label lblMaxHistoryMax;
        private System.Windows.Forms.Label lblMaxHistoryMin;
        private System.Windows.Forms.TabPage tabListItem;
        private System.Windows.Forms.GroupBox groupBoxListView;
        private System.Windows.Forms.RadioButton radioViewTile;
        private System.Windows.Forms.RadioButton radioViewThumb;
        private System.Windows.Forms.RadioButton radioViewDetail;
        private System.Windows.Forms.RadioButton radioViewList;
        private System.Windows.Forms.RadioButton radioViewIcon;
        private System.Windows.Forms.GroupBox groupBoxListThumbSize;
        private System.Windows.Forms.GroupBox groupBoxListToolTip;
        private System.Windows.Forms.CheckBox checkToolTipView;
        private System.Windows.Forms.GroupBox groupBoxListThumb;
        private System.Windows.Forms.RadioButton radioThumbPic4;
        private System.Windows.Forms.RadioButton radioThumbPic1;
        private System.Windows.Forms.RadioButton radioThumbPicNone;
        private System.Windows.Forms.Label lblThumb;
        private System.Windows.Forms.TextBox txtIconSize;
        /// <summary>
        /// trackBarIconSize is the slider whose stops the TRACK_POS_ICON_* constants number from 0
        /// to 5, and txtIconSize is the text box beside it.
        /// </summary>
        private System.Windows.Forms.TrackBar trackBarIconSize;
        private System.Windows.Forms.Label lblIconSize;
        private System.Windows.Forms.GroupBox groupBox24;
        private System.Windows.Forms.CheckBox checkBoxLikeProgramMatch;
        private System.Windows.Forms.NumericUpDown numericUpDownCacheMax;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.TabPage tabUrlRule;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Button btnUrlRuleDel;
        private System.Windows.Forms.Button btnUrlRuleEdit;
        private System.Windows.Forms.Button btnUrlRuleAdd;
        private System.Windows.Forms.Button btnUrlRuleDown;
        private System.Windows.Forms.Button btnUrlRuleUp;
        private System.Windows.Forms.ListView lvUrlRule;
        private System.Windows.Forms.ColumnHeader chUrlRuleName;
        private System.Windows.Forms.ColumnHeader chUrlRule;
        private System.Windows.Forms.ColumnHeader chUrlRuleType;
        private System.Windows.Forms.ColumnHeader chUrlRuleUpper;
        private System.Windows.Forms.CheckBox checkBoxUrlRuleCheck;
        private System.Windows.Forms.GroupBox groupBox25;
        private System.Windows.Forms.Label lblUrlSearchLevelMax;
        private System.Windows.Forms.Label lblUrlSearchLevelMin;
        private System.Windows.Forms.TextBox txtUrlSearchLevel;
        private System.Windows.Forms.TrackBar trackBarUrlSearchLevel;
        private System.Windows.Forms.Label lblUrlSearchLevelMiddle;
        private System.Windows.Forms.CheckBox checkBoxSearchBox;
        private System.Windows.Forms.TabPage tabToolbar;
        private System.Windows.Forms.GroupBox groupBox26;
        private System.Windows.Forms.PictureBox pictureSelectCursor;
        private System.Windows.Forms.ListBox lstToolbarSrc;
        /// <summary>
        /// Two list boxes, a source and a destination, with add, remove, separator, up, down and
        /// reset buttons. TOOLBAR_BTN_NONE (-1) can stand for a position that selects no entry in
        /// either list.
        /// </summary>
        private System.Windows.Forms.ListBox lstToolbarDest;
        private System.Windows.Forms.Button btnToolbarDown;
        private System.Windows.Forms.Button btnToolbarUp;
        private System.Windows.Forms.Button btnToolbarReset;
        private System.Windows.Forms.CheckBox checkBoxToolbarText;
        private System.Windows.Forms.Button btnToolbarSeparator;
        private System.Windows.Forms.Button btnToolbarRemove;
        private System.Windows.Forms.Button btnToolbarAdd;
        private System.Windows.Forms.Label lblToolbarDest;
        private System.Windows.Forms.Label lblToolbarSrc;
        private System.Windows.Forms.TabPage tabDialog;
        private System.Windows.Forms.GroupBox groupBoxDialogMenu;
        private System.Windows.Forms.CheckBox checkBoxDialogMenu;
        private System.Windows.Forms.GroupBox groupBoxDialogLocation;
        private System.Windows.Forms.RadioButton radioButtonPosCenter;
        private System.Windows.Forms.RadioButton radioButtonPosNo;
        private System.Windows.Forms.RadioButton radioButtonPosManual;
        private System.Windows.Forms.GroupBox groupBoxDialogSetting;
        private System.Windows.Forms.Label lblYPos;
        private System.Windows.Forms.NumericUpDown numericUpDownPosY;
        private System.Windows.Forms.Label lblDialogXPos;
        private System.Windows.Forms.NumericUpDown numericUpDownPosX;
        private System.Windows.Forms.Label labelDialogHeight;
        private System.Windows.Forms.NumericUpDown numericUpDownDialogHeight;
        private System.Windows.Forms.Label labelDialogWidth;
        private System.Windows.Forms.NumericUpDown numericUpDownDialogWidth;
        private System.Windows.Forms.CheckBox checkBoxSize;
        private System.Windows.Forms.Button btnBrowseDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDialogBrowse;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.CheckBox checkBoxDialogMenuOkButton;
        private System.Windows.Forms.TabPage tabFolder;
        private System.Windows.Forms.GroupBox groupBoxFolderGroup;
        private System.Windows.Forms.Button btnFolderGroupDelete;
        private System.Windows.Forms.Button btnFolderGroupEdit;
        private System.Windows.Forms.Button btnFolderGroupAdd;
        private System.Windows.Forms.Button btnFolderGroupDown;
        private System.Windows.Forms.Button btnFolderGroupUp;
        private System.Windows.Forms.ListView lvFolderGroup;
        private System.Windows.Forms.ColumnHeader chFolderGroupName;
        private System.Windows.Forms.ColumnHeader chFolderGroupPath;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxSpecialFolder;
        private System.Windows.Forms.ColumnHeader chFolderGroupSubFolder;
        private System.Windows.Forms.CheckBox checkBoxDialogButtonSet;
        private System.Windows.Forms.GroupBox groupBoxViewShort;
        private System.Windows.Forms.NumericUpDown numericUpDownShortLen;
        private System.Windows.Forms.Label lblShortLen;
        private System.Windows.Forms.RadioButton radioShortPathNo;
        private System.Windows.Forms.RadioButton radioShortPathYes;
        private System.Windows.Forms.RadioButton radioDisplayTitleOnly;
        private System.Windows.Forms.ColumnHeader chFolderGroupNoHistory;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxPopupMessage;

        #endregion

        #region 唯一のインスタンスを返す静的メソッド
        /// <summary>
        /// The dialog instance is created by the first Instance() call, after every static field
        /// that its constructor reads; Instance() replaces it only after the old one has been
        /// disposed, so at most one live dialog exists at a time.
        /// </summary>
        private static frmSettingDailog instance = null;
        // singletonはC#2.0ではstaticを使うようです。

        public static frmSettingDailog Instance() {
            // The whole lookup is wrapped so that an exception from the constructor or from
            // Activate is caught here, and the caller always gets a return value instead of an
            // exception.
            try {
                // A new form is built in two cases: on the very first call, while the field is
                // still null, and after the previous form has been disposed. A disposed Form can't
                // be shown again, so reusing it would fail.
                if (instance == null || instance.IsDisposed) {
                    // The field is assigned only after the constructor finishes, so if the
                    // constructor throws, the field keeps its old value.
                    instance = new frmSettingDailog();
                }
                else {
                    // With a live form already present, no second one is made; Activate brings the
                    // existing window to the front and gives it focus. Two calls in a row
                    // therefore return the same object.
                    instance.Activate();
                }
                // The caller receives either the fresh form or the one that was already open;
                // showing it is left to the caller.
                return instance;
            }
            catch (Exception ex) {
                // A StackTrace is built and then discarded; nothing from it or from ex is stored,
                // logged or rethrown.
                new StackTrace(); // StackTraceオブジェクトを作成し
                // On failure this returns whatever the field holds. That is null if the first
                // construction threw, because the assignment never ran. It is the earlier form,
                // possibly already disposed, if its constructor threw on a later call or Activate
                // threw. Callers should be ready for both.
                return instance;
            }
        }

        /// <summary>
        /// Runs once the form's window handle exists. If Windows Forms recreates the handle, it
        /// runs again, so the stored value follows the current handle.
        /// </summary>
        private void frmSettingDailog_HandleCreated(object sender, EventArgs e)
        {
            try {
                // Copies the new handle into the static MainForm.hSettingDialog. Other code can
                // then reach this window by its handle while it exists. Reading Handle here
                // returns the handle just created instead of forcing a new one.
                MainForm.hSettingDialog = this.Handle;
            }
            catch (Exception ex) {
                // Any exception while storing the handle is swallowed the same way as in Instance,
                // so a failure leaves MainForm.hSettingDialog at its previous value.
                new StackTrace(); // StackTraceオブジェクトを作成し
           }
        }

        /// <summary>
        /// The counterpart of the handle-created handler: it runs when the window handle goes away.
        /// </summary>
        private void frmSettingDailog_HandleDestroyed(object sender, EventArgs e)
        {
            try {
                // IntPtr.Zero marks that no settings window exists. Without this reset, the static
                // field would keep a handle that no longer names a live window, and any later use
                // of that value would refer to a destroyed window.
                MainForm.hSettingDialog = IntPtr.Zero;
            }
            catch (Exception ex) {
                // As above, the exception is dropped, so if the reset fails, the old handle value
                // stays in MainForm.hSettingDialog.
                new StackTrace(); // StackTraceオブジェクトを作成し
            }
        }
        #endregion
    }
}
