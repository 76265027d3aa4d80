/*
 * A form that shows a folder list and copies its display and docking options from the shared
 * Program.settingData when it is constructed. The constructor applies those options to the
 * designer-built list, tree and status controls, builds both toolbars, and prepares a hidden
 * context-menu form and three timers, all left switched off. The size and location handlers look
 * this window up by handle in the shared frmFolderList.folderListManager. They act only when an
 * entry is found and its hFolderListBase is IntPtr.Zero, and then post a change-window WM_COMMAND
 * to this form's own handle. Any exception in these three methods is caught inside the method.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace f_footmark {
   public partial class frmFolderListParts : Form {
       /// <summary>
       /// Progress values for the list load and the thumbnail build. The thumbnail steps rise from
       /// 10 to 40 to 100.
       /// </summary>
       const int PROGRESS_INIT              = 10;
       const int PROGRESS_HISTORY           = 100;
       const int PROGRESS_THUMB_INIT        = 10;
       const int PROGRESS_THUMB_HISTORY     = 40;
       const int PROGRESS_THUMB_CREATE      = 100;
       /// <summary>
       /// Pixel sizes for the toolbars, the program-title box and the search box. Each width that
       /// has a MAX and a MIN constant gives the range for that control.
       /// </summary>
       const int TOOLBAR_HEIGHT             = 26;
       const int TOOLBAR_BUTTON_WIDTH       = 23;
       const int TOOLBAR_BUTTON_ARROW_WIDTH = 23;
       const int FILTER_COMBO_WIDTH_MAX     = 120;
       const int PROGRAM_TITLE_WIDTH_MAX    = 200;
       const int PROGRAM_TITLE_WIDTH_MIN    =  30;
       const int SEARCH_WORD_WIDTH_MAX      = 121;
       const int SEARCH_WORD_WIDTH_MIN      =  50;
       const int SEARCH_BOX_WIDTH           =  22;
       const int SEARCH_BUTTON_WIDTH        =  31;
       const int SEARCH_ICON_BUTTON_WIDTH   =  38;

       /// <summary>
       /// Negative values mean no position is held yet. The join position defaults to 3 until the
       /// constructor overwrites it from settings.
       /// </summary>
       public int nCachePos =  -1;
       public string sBeforeSearchWord = "";
       int nSelectPos = -1;
       public int nJoinPos =    3;
       int nProgressValus;
       int nDialogTimerCount;
       int nNewFlwWidth =  -1;
       int nNewFlwHeight = -1;
       public bool bAdjustDlgSize = true;
       bool bUserFormMove;
       public bool bDesktopInside = true;
       bool bAppButtonMenu;
       bool bFocusInit;
       public bool bCheckUrlFlag;
       public bool bFolderListActive;
       bool bThreadMouseCursorWait;

       /// <summary>
       /// Both fonts start as fixed placeholders. The constructor replaces them with the list's own
       /// font and an underlined copy of it.
       /// </summary>
       DateTime     dtGetCacheTime = DateTime.Now;
       Rectangle    rectReDraw     = new Rectangle();
       Font         fontNormalItem = new Font("MS UI Gothic",9);
       Font         fontHoverItem  = new Font("MS UI Gothic",9);
       Point        pointMousePosInit = new Point();

       public frmContextMenu fContextMenu;
       public frmGetUrlMessage fGetUrlMessage;
       public bool bGetUrlProgram;
       public bool bCloseDialog;
       public bool bFormShow;
       bool bChildFolderList;
       public bool bImeOpen;
       public bool bJoinDialog;

       public int nViewType = 3;
       public int nAdjustLeft;
       public int nAdjustTop;
       public bool bNoResize;
       public bool bSortAsc;
       public int nGroupSort;
       public int nGroupListWidth = 100;
       public bool bViewWndTitle;
       public bool bViewToolbar;
       public bool bViewSearchBox;
       public bool bViewStatusLabel;
       bool bBeforeViewToolbar;
       bool bBeforeViewStatusLabel;
       public bool bGroupListView   = true;
       public bool bFolderGroupView  = true;

       string sThreadSearchWord = "";
       public string sUrlRuleName = "";

       /// <summary>
       /// Being static, this single value is shared by every instance of the form, not kept per
       /// window.
       /// </summary>
       static View lastViewType;
       /// <summary>
       /// Starts as an empty array, never null. The constructor assigns a new empty array again.
       /// </summary>
       public frmFolderList.ColumnHeaderProperty[] columnHeaderProperty = new frmFolderList.ColumnHeaderProperty[0];
       Thread threadFolderList = null;
       Thread threadCreateThumbIcon = null;

       IContainer components;
       ToolTip toolTipFolderList;
       public StatusStrip statusStrip;
       public ToolStripStatusLabel StatusBarLabel;
       ContextMenuStrip contextMenuBase;
       public ListView2 lstFolderList;
       public System.Windows.Forms.Timer timerFolderList;
       ToolStripStatusLabel toolStripStatusLabel1;
       ToolStripProgressBar toolStripProgressBarLoad;
       ToolStripStatusLabel toolStripUrlRule;
       System.Windows.Forms.Timer timerSizeChange;
       ComboBox cbSearchWordWnd;
       PictureBox pictureBoxSearchBack;
       System.Windows.Forms.Timer timerDialogInit;
       SplitContainer splitContainerFolderList;
       TreeView treeViewGroupList;

       ExtToolStrip toolStripMain =   new ExtToolStrip();
       /// <summary>
       /// Room for ten separators. Code that fills them must stay within indexes 0 to 9.
       /// </summary>
       ToolStripSeparator[] toolStripSeparator = new ToolStripSeparator[10];
       ToolStripComboBox    toolStripComboFilter = new ToolStripComboBox();
       ToolStripButton toolStripView =       new ToolStripButton();
       ToolStripButton toolStripSort =       new ToolStripButton();
       ToolStripButton toolStripFavorite =   new ToolStripButton();
       ToolStripButton toolStripExploler =   new ToolStripButton();
       ToolStripButton toolStripGroupList =  new ToolStripButton();
       ToolStripButton toolStripUrlCheck =   new ToolStripButton();
       ToolStripButton toolStripInfoIcon =   new ToolStripButton();
       ToolStripTextBox toolStripTextProgramTitle = new ToolStripTextBox();
       ToolStripButton toolStripHistoryDelete = new ToolStripButton();
       ToolStripButton toolStripPathCopy =   new ToolStripButton();
       ToolStripButton toolStripClose =      new ToolStripButton();
       ToolStripButton toolStripReload =     new ToolStripButton();
       ToolStripButton toolStripHelp =       new ToolStripButton();
       ToolStripButton toolStripSetting =    new ToolStripButton();

       ExtToolStrip toolStripSearch = new ExtToolStrip();
       ToolStripSeparator toolStripSearchSeparator = new ToolStripSeparator();
       ToolStripLabel toolStripSearchIcon =    new ToolStripLabel();
       public ToolStripComboBox toolStripComboSearchWord = new ToolStripComboBox();
       ToolStripButton toolStripSearchButton = new ToolStripButton();

       /// <summary>
       /// -1 stands for no group-list row, thread position or selection recorded yet.
       /// </summary>
       int nBeforeSelectGroupList = -1;
       int nThreadPos = -1;
       int nThreadSelectPos = -1;
       View viewThreadSelect = View.Details;
       string sThreadStatusbarText = "";

       /// <summary>
       /// InitializeComponent runs before the try block because every setting below is written into
       /// controls that it creates.
       /// </summary>
       public frmFolderListParts() {
           InitializeComponent();
           try {
               this.SuspendLayout();
               this.Icon = MainResource.f_footmark;
               this.DoubleBuffered = true;
               // These handlers are attached before Handle is first read further down, so they are
               // already in place if the handle is created during construction.
               this.HandleCreated += new System.EventHandler(this.frmFolderListParts_HandleCreated);
               this.HandleDestroyed += new System.EventHandler(this.frmFolderListParts_HandleDestroyed);
               this.bViewWndTitle = Program.settingData.bViewWndTitle;
               this.bViewToolbar = Program.settingData.bViewToolbar;
               this.bViewSearchBox = Program.settingData.bViewSearchBox;
               this.bViewStatusLabel = Program.settingData.bViewStatusLabel;
               // The Before flags keep a second copy of the starting visibility values. The public
               // current flags can then change without losing what the form started with.
               this.bBeforeViewToolbar = Program.settingData.bViewToolbar;
               this.bBeforeViewStatusLabel = Program.settingData.bViewStatusLabel;
               this.columnHeaderProperty = new frmFolderList.ColumnHeaderProperty[0];
               this.lstFolderList.SmallImageList = frmFolderList.imageSmallIcon;
               this.bJoinDialog = Program.settingData.bJoinDialog;
               this.nJoinPos = Program.settingData.nJoinPos;
               this.nAdjustLeft = Program.settingData.nAdjustLeft;
               this.nAdjustTop = Program.settingData.nAdjustTop;
               this.bAdjustDlgSize = Program.settingData.bAdjustDlgSize;
               this.bDesktopInside = Program.settingData.bDesktopInside;
               this.nViewType = Program.settingData.nViewType;
               // The thumbnail view uses the thumbnail image list as its large images, and every
               // other view type uses large icons.
               if (this.nViewType == Program.VIEW_TYPE_THUMB) {
                   this.lstFolderList.LargeImageList = frmFolderList.imageThumbIcon;
               } else {
                   this.lstFolderList.LargeImageList = frmFolderList.imageLargeIcon;
               }
               this.treeViewGroupList.ImageList = frmFolderList.imageSmallIcon;

               this.nGroupListWidth = Program.settingData.nGroupListWidth;
               this.bGroupListView = Program.settingData.bGroupListView;

               // Any view type that matches no case falls back to Details. For example,
               // VIEW_TYPE_THUMB maps to LargeIcon, the same mode as VIEW_TYPE_ICON, so those two
               // views differ only in the image list chosen above.
               switch (this.nViewType) {
                   case Program.VIEW_TYPE_ICON:
                       this.lstFolderList.View = View.LargeIcon;
                       break;
                   case Program.VIEW_TYPE_LIST:
                       this.lstFolderList.View = View.List;
                       break;
                   case Program.VIEW_TYPE_TILE:
                       this.lstFolderList.View = View.Tile;
                       break;
                   case Program.VIEW_TYPE_THUMB:
                       this.lstFolderList.View = View.LargeIcon;
                       break;
                   default:
                       this.lstFolderList.View = View.Details;
                       break;
               }
               // Reading this.Handle creates the window handle if it doesn't exist yet. The handle
               // is therefore valid for this call and for the context menu's target below.
               clsCommonFunction.DisableSystemMenu(this.Handle,true,false,false,true,true,false);

               //************************************************************
               // ツールバー用アイコンを配置
               //************************************************************
               this.InitToolbar();
               this.Controls.Add(this.toolStripSearch);
               this.Controls.Add(this.toolStripMain);

               //************************************************************
               // 進捗バー非表示設定
               //************************************************************
               this.toolStripProgressBarLoad.Visible = false;

               //************************************************************
               // URL確認結果の表示ラベル初期化
               //************************************************************
               this.toolStripUrlRule.Text = "";
               // The URL-rule label starts empty, as wide as the search box, with no border and no
               // background image.
               this.toolStripUrlRule.Width = SEARCH_BOX_WIDTH;
               this.toolStripUrlRule.BorderSides = ToolStripStatusLabelBorderSides.None;
               this.toolStripUrlRule.BackgroundImage = null;

               // The context menu is created hidden and given this form's handle as its target, so
               // the handle must exist first, as it does after the DisableSystemMenu call.
               this.fContextMenu = new frmContextMenu();
               this.fContextMenu.Visible = false;
               this.fContextMenu.hTargetFolderListParts = this.Handle;

               // All three timers start disabled, and the dialog-timer counter starts from zero.
               this.timerFolderList.Enabled = false;
               this.timerSizeChange.Enabled = false;
               this.timerDialogInit.Enabled = false;
               this.nDialogTimerCount = 0;

               this.toolTipFolderList.SetToolTip(this.lstFolderList, "");
               // The normal font is the list's own font, and the hover font is an underlined copy
               // of it. Switching between them changes only the underline.
               this.fontNormalItem = this.lstFolderList.Font;
               this.fontHoverItem  = new Font(this.lstFolderList.Font,FontStyle.Underline);
               this.TopMost = true;
               this.ResumeLayout(false);
           } catch (Exception) {
               StackTrace oST = new StackTrace(true);
           }
       }

       void frmFolderListParts_SizeChanged(object sender, EventArgs e) {
           try {
               // The window is looked up by this form's handle alone; the other two handle
               // arguments are IntPtr.Zero. A negative index means this window is not registered,
               // and the handler then does nothing.
               int i = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager,IntPtr.Zero,IntPtr.Zero,this.Handle);
               // The handler acts only on registered entries whose hFolderListBase is IntPtr.Zero.
               // Entries with a base handle are skipped.
               if (i >= 0 && frmFolderList.folderListManager[i].hFolderListBase == IntPtr.Zero) {
                   this.SetWindowLayout();
                   // PostMessage queues the change-window command instead of running it inside
                   // this event, so it is handled after the resize and the layout pass above have
                   // finished.
                   clsWinAPI.PostMessage(this.Handle, clsWMconstants.WM_COMMAND, (uint)WM_USER_COMMAND.WM_USER_COMMAND_TYPE_CHANGE_WINDOW, 0);
               }
           } catch (Exception) {
               StackTrace oST = new StackTrace(true);
           }
       }

       /// <summary>
       /// A move triggers the same change-window command as a resize, but with no layout pass,
       /// because the client size is unchanged.
       /// </summary>
       void frmFolderListParts_LocationChanged(object sender, EventArgs e) {
           try {
               int i = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager,IntPtr.Zero,IntPtr.Zero,this.Handle);
               if (i >= 0 && frmFolderList.folderListManager[i].hFolderListBase == IntPtr.Zero) {
                   // The command is posted rather than sent, so the move event returns before the
                   // command is handled.
                   clsWinAPI.PostMessage(this.Handle, clsWMconstants.WM_COMMAND, (uint)WM_USER_COMMAND.WM_USER_COMMAND_TYPE_CHANGE_WINDOW, 0);
               }
           } catch (Exception) {
               StackTrace oST = new StackTrace(true);
           }
       }
   }
}
