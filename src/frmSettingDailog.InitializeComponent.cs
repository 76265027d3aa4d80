/*
 * Builds the settings window's tabbed controls, wiring their events to handlers while layout stays
 * suspended until all are placed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark {
/// <summary>
/// 設定フォーム
/// </summary>
    internal sealed partial class frmSettingDailog : Form {
		#region UI定義
		/// <summary>
		/// Some locations, sizes, tab orders and increments use TAB_INFO_INDEX, TAB_SYSTEM_INDEX or
		/// ITEM_HEIGHT, so changing those values also moves these controls.
		/// </summary>
		private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettingDailog));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tabControlDisplay = new System.Windows.Forms.TabControl();
            this.tabDisplay = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxPopupMessage = new System.Windows.Forms.CheckBox();
            this.groupBoxViewJoin = new System.Windows.Forms.GroupBox();
            this.lblChildWarning = new System.Windows.Forms.Label();
            this.checkBoxDialogChild = new System.Windows.Forms.CheckBox();
            this.groupBoxViewView = new System.Windows.Forms.GroupBox();
            this.checkBoxSearchBox = new System.Windows.Forms.CheckBox();
            this.checkBoxWndTitle = new System.Windows.Forms.CheckBox();
            this.checkBoxToolbar = new System.Windows.Forms.CheckBox();
            this.checkBoxStatusBar = new System.Windows.Forms.CheckBox();
            this.groupBoxViewOpacity = new System.Windows.Forms.GroupBox();
            this.checkBoxImeOpacityCtrl = new System.Windows.Forms.CheckBox();
            this.txtOpacityLabel = new System.Windows.Forms.TextBox();
            this.trackBarOpacity = new System.Windows.Forms.TrackBar();
            this.groupBoxViewWindow = new System.Windows.Forms.GroupBox();
            this.checkBoxDesktop = new System.Windows.Forms.CheckBox();
            this.checkBoxAdjustSize = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDownAdjustY = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.numericUpDownAdjustX = new System.Windows.Forms.NumericUpDown();
            this.lblAdjustXY = new System.Windows.Forms.Label();
            this.radioBefore = new System.Windows.Forms.RadioButton();
            this.radioBottom = new System.Windows.Forms.RadioButton();
            this.radioTop = new System.Windows.Forms.RadioButton();
            this.radioRight = new System.Windows.Forms.RadioButton();
            this.radioLeft = new System.Windows.Forms.RadioButton();
            this.tabListItem = new System.Windows.Forms.TabPage();
            this.groupBoxViewShort = new System.Windows.Forms.GroupBox();
            this.radioDisplayTitleOnly = new System.Windows.Forms.RadioButton();
            this.numericUpDownShortLen = new System.Windows.Forms.NumericUpDown();
            this.lblShortLen = new System.Windows.Forms.Label();
            this.radioShortPathNo = new System.Windows.Forms.RadioButton();
            this.radioShortPathYes = new System.Windows.Forms.RadioButton();
            this.groupBoxListThumb = new System.Windows.Forms.GroupBox();
            this.lblThumb = new System.Windows.Forms.Label();
            this.radioThumbPic4 = new System.Windows.Forms.RadioButton();
            this.radioThumbPic1 = new System.Windows.Forms.RadioButton();
            this.radioThumbPicNone = new System.Windows.Forms.RadioButton();
            this.groupBoxListToolTip = new System.Windows.Forms.GroupBox();
            this.checkToolTipView = new System.Windows.Forms.CheckBox();
            this.groupBoxListThumbSize = new System.Windows.Forms.GroupBox();
            this.lblIconSize = new System.Windows.Forms.Label();
            this.txtIconSize = new System.Windows.Forms.TextBox();
            this.trackBarIconSize = new System.Windows.Forms.TrackBar();
            this.groupBoxListView = new System.Windows.Forms.GroupBox();
            this.radioViewDetail = new System.Windows.Forms.RadioButton();
            this.radioViewList = new System.Windows.Forms.RadioButton();
            this.radioViewIcon = new System.Windows.Forms.RadioButton();
            this.radioViewTile = new System.Windows.Forms.RadioButton();
            this.radioViewThumb = new System.Windows.Forms.RadioButton();
            this.tabFolder = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxSpecialFolder = new System.Windows.Forms.CheckBox();
            this.groupBoxFolderGroup = new System.Windows.Forms.GroupBox();
            this.btnFolderGroupDelete = new System.Windows.Forms.Button();
            this.btnFolderGroupEdit = new System.Windows.Forms.Button();
            this.btnFolderGroupAdd = new System.Windows.Forms.Button();
            this.btnFolderGroupDown = new System.Windows.Forms.Button();
            this.btnFolderGroupUp = new System.Windows.Forms.Button();
            this.lvFolderGroup = new System.Windows.Forms.ListView();
            this.chFolderGroupName = new System.Windows.Forms.ColumnHeader();
            this.chFolderGroupPath = new System.Windows.Forms.ColumnHeader();
            this.chFolderGroupSubFolder = new System.Windows.Forms.ColumnHeader();
            this.chFolderGroupNoHistory = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripFolderGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemFolderGroupUp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFolderGroupDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemFolderGroupAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFolderGroupEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFolderGroupDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemFolderGroupInit = new System.Windows.Forms.ToolStripMenuItem();
            this.tabDialog = new System.Windows.Forms.TabPage();
            this.groupBoxDialogSetting = new System.Windows.Forms.GroupBox();
            this.checkBoxDialogButtonSet = new System.Windows.Forms.CheckBox();
            this.btnBrowseDialog = new System.Windows.Forms.Button();
            this.labelDialogHeight = new System.Windows.Forms.Label();
            this.numericUpDownDialogHeight = new System.Windows.Forms.NumericUpDown();
            this.labelDialogWidth = new System.Windows.Forms.Label();
            this.numericUpDownDialogWidth = new System.Windows.Forms.NumericUpDown();
            this.checkBoxSize = new System.Windows.Forms.CheckBox();
            this.lblYPos = new System.Windows.Forms.Label();
            this.numericUpDownPosY = new System.Windows.Forms.NumericUpDown();
            this.lblDialogXPos = new System.Windows.Forms.Label();
            this.numericUpDownPosX = new System.Windows.Forms.NumericUpDown();
            this.groupBoxDialogLocation = new System.Windows.Forms.GroupBox();
            this.radioButtonPosCenter = new System.Windows.Forms.RadioButton();
            this.radioButtonPosNo = new System.Windows.Forms.RadioButton();
            this.radioButtonPosManual = new System.Windows.Forms.RadioButton();
            this.groupBoxDialogMenu = new System.Windows.Forms.GroupBox();
            this.checkBoxDialogMenuOkButton = new System.Windows.Forms.CheckBox();
            this.checkBoxDialogMenu = new System.Windows.Forms.CheckBox();
            this.tabControl = new System.Windows.Forms.TabPage();
            this.groupBoxControlMove = new System.Windows.Forms.GroupBox();
            this.checkBoxbDClickOk = new System.Windows.Forms.CheckBox();
            this.radioButtonDoubleClk = new System.Windows.Forms.RadioButton();
            this.radioButtonSingleClk = new System.Windows.Forms.RadioButton();
            this.groupBoxControlAuto = new System.Windows.Forms.GroupBox();
            this.checkOpenAutoList = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.groupBoxControlKeySetting = new System.Windows.Forms.GroupBox();
            this.btnKeyAssignEdit = new System.Windows.Forms.Button();
            this.lvKeyAssign = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripKeyEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemKeyEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tabProgram = new System.Windows.Forms.TabPage();
            this.groupBox24 = new System.Windows.Forms.GroupBox();
            this.checkBoxLikeProgramMatch = new System.Windows.Forms.CheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.checkNoProgramRegist = new System.Windows.Forms.CheckBox();
            this.checkInitGetUrl = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtProgramStatus = new System.Windows.Forms.TextBox();
            this.btnProgramDel = new System.Windows.Forms.Button();
            this.btnProgramEdit = new System.Windows.Forms.Button();
            this.lvProgramSetting = new System.Windows.Forms.ListView();
            this.contextMenuStripEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemInit = new System.Windows.Forms.ToolStripMenuItem();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnLoadHistory = new System.Windows.Forms.Button();
            this.btnSaveHistory = new System.Windows.Forms.Button();
            this.txtHistoryStatus = new System.Windows.Forms.TextBox();
            this.btnFilterList = new System.Windows.Forms.Button();
            this.txtFilterWord = new System.Windows.Forms.TextBox();
            this.cbFilterColumn = new System.Windows.Forms.ComboBox();
            this.btnDeleteHistory = new System.Windows.Forms.Button();
            this.lvFolderHistory = new System.Windows.Forms.ListView();
            this.contextMenuStripHistory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemDeleteHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemHistoryInit = new System.Windows.Forms.ToolStripMenuItem();
            this.tabFavoriteFolder = new System.Windows.Forms.TabPage();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.btnFavoriteDel = new System.Windows.Forms.Button();
            this.btnFavoriteEdit = new System.Windows.Forms.Button();
            this.btnFavoriteAdd = new System.Windows.Forms.Button();
            this.btnFavoriteDown = new System.Windows.Forms.Button();
            this.btnFavoriteUp = new System.Windows.Forms.Button();
            this.lvFavoriteFolderList = new System.Windows.Forms.ListView();
            this.columnHeaderFolderPath = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderProgramPath = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripFavorite = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemFavoriteUp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFavoriteDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemFavoriteAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFavoriteEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFavoriteDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemFavoriteInit = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.radioButtonFavariteNone = new System.Windows.Forms.RadioButton();
            this.radioButtonFavariteZero = new System.Windows.Forms.RadioButton();
            this.radioButtonFavariteLast = new System.Windows.Forms.RadioButton();
            this.radioButtonFavariteFirst = new System.Windows.Forms.RadioButton();
            this.tabUrlRule = new System.Windows.Forms.TabPage();
            this.groupBox25 = new System.Windows.Forms.GroupBox();
            this.lblUrlSearchLevelMiddle = new System.Windows.Forms.Label();
            this.lblUrlSearchLevelMax = new System.Windows.Forms.Label();
            this.lblUrlSearchLevelMin = new System.Windows.Forms.Label();
            this.txtUrlSearchLevel = new System.Windows.Forms.TextBox();
            this.trackBarUrlSearchLevel = new System.Windows.Forms.TrackBar();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.checkBoxUrlRuleCheck = new System.Windows.Forms.CheckBox();
            this.btnUrlRuleDel = new System.Windows.Forms.Button();
            this.btnUrlRuleEdit = new System.Windows.Forms.Button();
            this.btnUrlRuleAdd = new System.Windows.Forms.Button();
            this.btnUrlRuleDown = new System.Windows.Forms.Button();
            this.btnUrlRuleUp = new System.Windows.Forms.Button();
            this.lvUrlRule = new System.Windows.Forms.ListView();
            this.chUrlRuleName = new System.Windows.Forms.ColumnHeader();
            this.chUrlRule = new System.Windows.Forms.ColumnHeader();
            this.chUrlRuleType = new System.Windows.Forms.ColumnHeader();
            this.chUrlRuleUpper = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripUrlRule = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemUrlRuleUp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUrlRuleDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemUrlRuleAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUrlRuleEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUrlRuleDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemUrlRuleInit = new System.Windows.Forms.ToolStripMenuItem();
            this.tabToolbar = new System.Windows.Forms.TabPage();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.pictureSelectCursor = new System.Windows.Forms.PictureBox();
            this.lstToolbarSrc = new System.Windows.Forms.ListBox();
            this.lstToolbarDest = new System.Windows.Forms.ListBox();
            this.btnToolbarDown = new System.Windows.Forms.Button();
            this.btnToolbarUp = new System.Windows.Forms.Button();
            this.btnToolbarReset = new System.Windows.Forms.Button();
            this.checkBoxToolbarText = new System.Windows.Forms.CheckBox();
            this.btnToolbarSeparator = new System.Windows.Forms.Button();
            this.btnToolbarRemove = new System.Windows.Forms.Button();
            this.btnToolbarAdd = new System.Windows.Forms.Button();
            this.lblToolbarDest = new System.Windows.Forms.Label();
            this.lblToolbarSrc = new System.Windows.Forms.Label();
            this.tabSystem = new System.Windows.Forms.TabPage();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.numericUpDownCacheMax = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.btnSearchHistoryClear = new System.Windows.Forms.Button();
            this.groupBoxHistory = new System.Windows.Forms.GroupBox();
            this.lblMaxHistoryMax = new System.Windows.Forms.Label();
            this.lblMaxHistoryMin = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtSliderCount = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtHistoryCount = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.trackBarMaxHistory = new System.Windows.Forms.TrackBar();
            this.groupBoxSettingFile = new System.Windows.Forms.GroupBox();
            this.checkBoxCrypt = new System.Windows.Forms.CheckBox();
            this.btnSettingInit = new System.Windows.Forms.Button();
            this.checkBoxBackup = new System.Windows.Forms.CheckBox();
            this.groupBoxExplorer = new System.Windows.Forms.GroupBox();
            this.checkBoxTreeShow = new System.Windows.Forms.CheckBox();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.radioButtonWindowMax = new System.Windows.Forms.RadioButton();
            this.radioButtonWindowNormal = new System.Windows.Forms.RadioButton();
            this.tabInfo = new System.Windows.Forms.TabPage();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.linkWebAddress = new System.Windows.Forms.LinkLabel();
            this.label7 = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.btnWebUpdateCheck = new System.Windows.Forms.Button();
            this.txtWebUpdStatus = new System.Windows.Forms.TextBox();
            this.checkBoxWebUpdateCheck = new System.Windows.Forms.CheckBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.contextMenuStripDialogBrowse = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabControlDisplay.SuspendLayout();
            this.tabDisplay.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBoxViewJoin.SuspendLayout();
            this.groupBoxViewView.SuspendLayout();
            this.groupBoxViewOpacity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).BeginInit();
            this.groupBoxViewWindow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAdjustY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAdjustX)).BeginInit();
            this.tabListItem.SuspendLayout();
            this.groupBoxViewShort.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShortLen)).BeginInit();
            this.groupBoxListThumb.SuspendLayout();
            this.groupBoxListToolTip.SuspendLayout();
            this.groupBoxListThumbSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIconSize)).BeginInit();
            this.groupBoxListView.SuspendLayout();
            this.tabFolder.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxFolderGroup.SuspendLayout();
            this.contextMenuStripFolderGroup.SuspendLayout();
            this.tabDialog.SuspendLayout();
            this.groupBoxDialogSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDialogHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDialogWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosX)).BeginInit();
            this.groupBoxDialogLocation.SuspendLayout();
            this.groupBoxDialogMenu.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.groupBoxControlMove.SuspendLayout();
            this.groupBoxControlAuto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            this.groupBoxControlKeySetting.SuspendLayout();
            this.contextMenuStripKeyEdit.SuspendLayout();
            this.tabProgram.SuspendLayout();
            this.groupBox24.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.contextMenuStripEdit.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.contextMenuStripHistory.SuspendLayout();
            this.tabFavoriteFolder.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.contextMenuStripFavorite.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabUrlRule.SuspendLayout();
            this.groupBox25.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarUrlSearchLevel)).BeginInit();
            this.groupBox15.SuspendLayout();
            this.contextMenuStripUrlRule.SuspendLayout();
            this.tabToolbar.SuspendLayout();
            this.groupBox26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSelectCursor)).BeginInit();
            this.tabSystem.SuspendLayout();
            this.groupBox19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCacheMax)).BeginInit();
            this.groupBox16.SuspendLayout();
            this.groupBoxHistory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxHistory)).BeginInit();
            this.groupBoxSettingFile.SuspendLayout();
            this.groupBoxExplorer.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.tabInfo.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(417, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 5002;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(311, 392);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 25);
            this.btnOK.TabIndex = 5000;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tabControlDisplay
            // 
            this.tabControlDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlDisplay.Controls.Add(this.tabDisplay);
            this.tabControlDisplay.Controls.Add(this.tabListItem);
            this.tabControlDisplay.Controls.Add(this.tabFolder);
            this.tabControlDisplay.Controls.Add(this.tabDialog);
            this.tabControlDisplay.Controls.Add(this.tabControl);
            this.tabControlDisplay.Controls.Add(this.tabProgram);
            this.tabControlDisplay.Controls.Add(this.tabHistory);
            this.tabControlDisplay.Controls.Add(this.tabFavoriteFolder);
            this.tabControlDisplay.Controls.Add(this.tabUrlRule);
            this.tabControlDisplay.Controls.Add(this.tabToolbar);
            this.tabControlDisplay.Controls.Add(this.tabSystem);
            this.tabControlDisplay.Controls.Add(this.tabInfo);
            this.tabControlDisplay.Location = new System.Drawing.Point(6, 12);
            this.tabControlDisplay.Name = "tabControlDisplay";
            this.tabControlDisplay.SelectedIndex = 0;
            this.tabControlDisplay.Size = new System.Drawing.Size(617, 370);
            this.tabControlDisplay.TabIndex = 1003;
            // 
            // tabDisplay
            // 
            this.tabDisplay.Controls.Add(this.groupBox2);
            this.tabDisplay.Controls.Add(this.groupBoxViewJoin);
            this.tabDisplay.Controls.Add(this.groupBoxViewView);
            this.tabDisplay.Controls.Add(this.groupBoxViewOpacity);
            this.tabDisplay.Controls.Add(this.groupBoxViewWindow);
            this.tabDisplay.Location = new System.Drawing.Point(4, 22);
            this.tabDisplay.Name = "tabDisplay";
            this.tabDisplay.Padding = new System.Windows.Forms.Padding(3);
            this.tabDisplay.Size = new System.Drawing.Size(609, 344);
            this.tabDisplay.TabIndex = 1;
            this.tabDisplay.Text = "表示";
            this.tabDisplay.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxPopupMessage);
            this.groupBox2.Location = new System.Drawing.Point(423, 145);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(170, 68);
            this.groupBox2.TabIndex = 145;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "非表示中";
            // 
            // checkBoxPopupMessage
            // 
            this.checkBoxPopupMessage.AutoSize = true;
            this.checkBoxPopupMessage.Location = new System.Drawing.Point(14, 24);
            this.checkBoxPopupMessage.Name = "checkBoxPopupMessage";
            this.checkBoxPopupMessage.Size = new System.Drawing.Size(137, 16);
            this.checkBoxPopupMessage.TabIndex = 146;
            this.checkBoxPopupMessage.Text = "ポップアップメッセージ(&M)";
            this.checkBoxPopupMessage.UseVisualStyleBackColor = true;
            // 
            // groupBoxViewJoin
            // 
            this.groupBoxViewJoin.Controls.Add(this.lblChildWarning);
            this.groupBoxViewJoin.Controls.Add(this.checkBoxDialogChild);
            this.groupBoxViewJoin.Location = new System.Drawing.Point(423, 225);
            this.groupBoxViewJoin.Name = "groupBoxViewJoin";
            this.groupBoxViewJoin.Size = new System.Drawing.Size(170, 70);
            this.groupBoxViewJoin.TabIndex = 160;
            this.groupBoxViewJoin.TabStop = false;
            this.groupBoxViewJoin.Text = "連結";
            // 
            // lblChildWarning
            // 
            this.lblChildWarning.AutoSize = true;
            this.lblChildWarning.Location = new System.Drawing.Point(20, 47);
            this.lblChildWarning.Name = "lblChildWarning";
            this.lblChildWarning.Size = new System.Drawing.Size(103, 12);
            this.lblChildWarning.TabIndex = 162;
            this.lblChildWarning.Text = "連結できないOSです";
            // 
            // checkBoxDialogChild
            // 
            this.checkBoxDialogChild.AutoSize = true;
            this.checkBoxDialogChild.Location = new System.Drawing.Point(14, 24);
            this.checkBoxDialogChild.Name = "checkBoxDialogChild";
            this.checkBoxDialogChild.Size = new System.Drawing.Size(117, 16);
            this.checkBoxDialogChild.TabIndex = 161;
            this.checkBoxDialogChild.Text = "ダイアログに連結(&J)";
            this.checkBoxDialogChild.UseVisualStyleBackColor = true;
            this.checkBoxDialogChild.CheckedChanged += new System.EventHandler(this.checkBoxDialogChild_CheckedChanged);
            // 
            // groupBoxViewView
            // 
            this.groupBoxViewView.Controls.Add(this.checkBoxSearchBox);
            this.groupBoxViewView.Controls.Add(this.checkBoxWndTitle);
            this.groupBoxViewView.Controls.Add(this.checkBoxToolbar);
            this.groupBoxViewView.Controls.Add(this.checkBoxStatusBar);
            this.groupBoxViewView.Location = new System.Drawing.Point(423, 16);
            this.groupBoxViewView.Name = "groupBoxViewView";
            this.groupBoxViewView.Size = new System.Drawing.Size(170, 120);
            this.groupBoxViewView.TabIndex = 140;
            this.groupBoxViewView.TabStop = false;
            this.groupBoxViewView.Text = "表示";
            // 
            // checkBoxSearchBox
            // 
            this.checkBoxSearchBox.AutoSize = true;
            this.checkBoxSearchBox.Location = new System.Drawing.Point(14, 68);
            this.checkBoxSearchBox.Name = "checkBoxSearchBox";
            this.checkBoxSearchBox.Size = new System.Drawing.Size(97, 16);
            this.checkBoxSearchBox.TabIndex = 143;
            this.checkBoxSearchBox.Text = "検索ボックス(&K)";
            this.checkBoxSearchBox.UseVisualStyleBackColor = true;
            // 
            // checkBoxWndTitle
            // 
            this.checkBoxWndTitle.AutoSize = true;
            this.checkBoxWndTitle.Location = new System.Drawing.Point(14, 24);
            this.checkBoxWndTitle.Name = "checkBoxWndTitle";
            this.checkBoxWndTitle.Size = new System.Drawing.Size(76, 16);
            this.checkBoxWndTitle.TabIndex = 141;
            this.checkBoxWndTitle.Text = "タイトル(&W)";
            this.checkBoxWndTitle.UseVisualStyleBackColor = true;
            this.checkBoxWndTitle.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // checkBoxToolbar
            // 
            this.checkBoxToolbar.AutoSize = true;
            this.checkBoxToolbar.Location = new System.Drawing.Point(14, 46);
            this.checkBoxToolbar.Name = "checkBoxToolbar";
            this.checkBoxToolbar.Size = new System.Drawing.Size(89, 16);
            this.checkBoxToolbar.TabIndex = 142;
            this.checkBoxToolbar.Text = "ツールバー(&C)";
            this.checkBoxToolbar.UseVisualStyleBackColor = true;
            this.checkBoxToolbar.CheckedChanged += new System.EventHandler(this.checkBoxToolbar_CheckedChanged);
            // 
            // checkBoxStatusBar
            // 
            this.checkBoxStatusBar.AutoSize = true;
            this.checkBoxStatusBar.Location = new System.Drawing.Point(14, 90);
            this.checkBoxStatusBar.Name = "checkBoxStatusBar";
            this.checkBoxStatusBar.Size = new System.Drawing.Size(104, 16);
            this.checkBoxStatusBar.TabIndex = 144;
            this.checkBoxStatusBar.Text = "ステータスバー(&S)";
            this.checkBoxStatusBar.UseVisualStyleBackColor = true;
            this.checkBoxStatusBar.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBoxViewOpacity
            // 
            this.groupBoxViewOpacity.Controls.Add(this.checkBoxImeOpacityCtrl);
            this.groupBoxViewOpacity.Controls.Add(this.txtOpacityLabel);
            this.groupBoxViewOpacity.Controls.Add(this.trackBarOpacity);
            this.groupBoxViewOpacity.Location = new System.Drawing.Point(16, 225);
            this.groupBoxViewOpacity.Name = "groupBoxViewOpacity";
            this.groupBoxViewOpacity.Size = new System.Drawing.Size(395, 102);
            this.groupBoxViewOpacity.TabIndex = 150;
            this.groupBoxViewOpacity.TabStop = false;
            this.groupBoxViewOpacity.Text = "透明度(&O)";
            // 
            // checkBoxImeOpacityCtrl
            // 
            this.checkBoxImeOpacityCtrl.AutoSize = true;
            this.checkBoxImeOpacityCtrl.Location = new System.Drawing.Point(14, 71);
            this.checkBoxImeOpacityCtrl.Name = "checkBoxImeOpacityCtrl";
            this.checkBoxImeOpacityCtrl.Size = new System.Drawing.Size(189, 16);
            this.checkBoxImeOpacityCtrl.TabIndex = 153;
            this.checkBoxImeOpacityCtrl.Text = "漢字変換候補表示中は非表示(&I)";
            this.checkBoxImeOpacityCtrl.UseVisualStyleBackColor = true;
            this.checkBoxImeOpacityCtrl.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // txtOpacityLabel
            // 
            this.txtOpacityLabel.Location = new System.Drawing.Point(14, 26);
            this.txtOpacityLabel.Name = "txtOpacityLabel";
            this.txtOpacityLabel.ReadOnly = true;
            this.txtOpacityLabel.Size = new System.Drawing.Size(51, 19);
            this.txtOpacityLabel.TabIndex = 151;
            this.txtOpacityLabel.TabStop = false;
            this.txtOpacityLabel.Text = "100%";
            this.txtOpacityLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // trackBarOpacity
            // 
            this.trackBarOpacity.Location = new System.Drawing.Point(74, 23);
            this.trackBarOpacity.Name = "trackBarOpacity";
            this.trackBarOpacity.Size = new System.Drawing.Size(293, 45);
            this.trackBarOpacity.TabIndex = 152;
            this.trackBarOpacity.ValueChanged += new System.EventHandler(this.trackBarOpacity_ValueChanged);
            this.trackBarOpacity.Scroll += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBoxViewWindow
            // 
            this.groupBoxViewWindow.Controls.Add(this.checkBoxDesktop);
            this.groupBoxViewWindow.Controls.Add(this.checkBoxAdjustSize);
            this.groupBoxViewWindow.Controls.Add(this.label6);
            this.groupBoxViewWindow.Controls.Add(this.numericUpDownAdjustY);
            this.groupBoxViewWindow.Controls.Add(this.label5);
            this.groupBoxViewWindow.Controls.Add(this.numericUpDownAdjustX);
            this.groupBoxViewWindow.Controls.Add(this.lblAdjustXY);
            this.groupBoxViewWindow.Controls.Add(this.radioBefore);
            this.groupBoxViewWindow.Controls.Add(this.radioBottom);
            this.groupBoxViewWindow.Controls.Add(this.radioTop);
            this.groupBoxViewWindow.Controls.Add(this.radioRight);
            this.groupBoxViewWindow.Controls.Add(this.radioLeft);
            this.groupBoxViewWindow.Location = new System.Drawing.Point(16, 16);
            this.groupBoxViewWindow.Name = "groupBoxViewWindow";
            this.groupBoxViewWindow.Size = new System.Drawing.Size(395, 197);
            this.groupBoxViewWindow.TabIndex = 0;
            this.groupBoxViewWindow.TabStop = false;
            this.groupBoxViewWindow.Text = "ウィンドウ位置";
            // 
            // checkBoxDesktop
            // 
            this.checkBoxDesktop.AutoSize = true;
            this.checkBoxDesktop.Location = new System.Drawing.Point(200, 52);
            this.checkBoxDesktop.Name = "checkBoxDesktop";
            this.checkBoxDesktop.Size = new System.Drawing.Size(136, 16);
            this.checkBoxDesktop.TabIndex = 121;
            this.checkBoxDesktop.Text = "デスクトップ内に表示(&D)";
            this.checkBoxDesktop.UseVisualStyleBackColor = true;
            this.checkBoxDesktop.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // checkBoxAdjustSize
            // 
            this.checkBoxAdjustSize.AutoSize = true;
            this.checkBoxAdjustSize.Location = new System.Drawing.Point(25, 108);
            this.checkBoxAdjustSize.Name = "checkBoxAdjustSize";
            this.checkBoxAdjustSize.Size = new System.Drawing.Size(222, 16);
            this.checkBoxAdjustSize.TabIndex = 106;
            this.checkBoxAdjustSize.Text = "ダイアログの幅／高さと自動で合わせる(&G)";
            this.checkBoxAdjustSize.UseVisualStyleBackColor = true;
            this.checkBoxAdjustSize.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(38, 162);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 12);
            this.label6.TabIndex = 130;
            this.label6.Text = "縦(&Y)";
            // 
            // numericUpDownAdjustY
            // 
            this.numericUpDownAdjustY.Location = new System.Drawing.Point(76, 159);
            this.numericUpDownAdjustY.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownAdjustY.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numericUpDownAdjustY.Name = "numericUpDownAdjustY";
            this.numericUpDownAdjustY.Size = new System.Drawing.Size(59, 19);
            this.numericUpDownAdjustY.TabIndex = 131;
            this.numericUpDownAdjustY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownAdjustY.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownAdjustY.Enter += new System.EventHandler(this.numericUpDownAdjustY_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(164, 162);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 12);
            this.label5.TabIndex = 132;
            this.label5.Text = "横(&X)";
            // 
            // numericUpDownAdjustX
            // 
            this.numericUpDownAdjustX.Location = new System.Drawing.Point(202, 159);
            this.numericUpDownAdjustX.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownAdjustX.Minimum = new decimal(new int[] {
            9999,
            0,
            0,
            -2147483648});
            this.numericUpDownAdjustX.Name = "numericUpDownAdjustX";
            this.numericUpDownAdjustX.Size = new System.Drawing.Size(59, 19);
            this.numericUpDownAdjustX.TabIndex = 133;
            this.numericUpDownAdjustX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownAdjustX.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownAdjustX.Enter += new System.EventHandler(this.numericUpDownAdjustX_Enter);
            // 
            // lblAdjustXY
            // 
            this.lblAdjustXY.AutoSize = true;
            this.lblAdjustXY.Location = new System.Drawing.Point(23, 140);
            this.lblAdjustXY.Name = "lblAdjustXY";
            this.lblAdjustXY.Size = new System.Drawing.Size(170, 12);
            this.lblAdjustXY.TabIndex = 210;
            this.lblAdjustXY.Text = "ウィンドウ位置調整(-9999～9999)";
            // 
            // radioBefore
            // 
            this.radioBefore.AutoSize = true;
            this.radioBefore.Location = new System.Drawing.Point(200, 29);
            this.radioBefore.Name = "radioBefore";
            this.radioBefore.Size = new System.Drawing.Size(115, 16);
            this.radioBefore.TabIndex = 120;
            this.radioBefore.Text = "前回と同じ位置(&F)";
            this.radioBefore.UseVisualStyleBackColor = true;
            this.radioBefore.CheckedChanged += new System.EventHandler(this.radioDisplayPos_CheckedChanged);
            // 
            // radioBottom
            // 
            this.radioBottom.AutoSize = true;
            this.radioBottom.Checked = true;
            this.radioBottom.Location = new System.Drawing.Point(66, 76);
            this.radioBottom.Name = "radioBottom";
            this.radioBottom.Size = new System.Drawing.Size(51, 16);
            this.radioBottom.TabIndex = 103;
            this.radioBottom.TabStop = true;
            this.radioBottom.Text = "下(&B)";
            this.radioBottom.UseVisualStyleBackColor = true;
            this.radioBottom.CheckedChanged += new System.EventHandler(this.radioDisplayPos_CheckedChanged);
            // 
            // radioTop
            // 
            this.radioTop.AutoSize = true;
            this.radioTop.Location = new System.Drawing.Point(66, 29);
            this.radioTop.Name = "radioTop";
            this.radioTop.Size = new System.Drawing.Size(50, 16);
            this.radioTop.TabIndex = 100;
            this.radioTop.Text = "上(&T)";
            this.radioTop.UseVisualStyleBackColor = true;
            this.radioTop.CheckedChanged += new System.EventHandler(this.radioDisplayPos_CheckedChanged);
            // 
            // radioRight
            // 
            this.radioRight.AutoSize = true;
            this.radioRight.Location = new System.Drawing.Point(104, 51);
            this.radioRight.Name = "radioRight";
            this.radioRight.Size = new System.Drawing.Size(51, 16);
            this.radioRight.TabIndex = 102;
            this.radioRight.Text = "右(&R)";
            this.radioRight.UseVisualStyleBackColor = true;
            this.radioRight.CheckedChanged += new System.EventHandler(this.radioDisplayPos_CheckedChanged);
            // 
            // radioLeft
            // 
            this.radioLeft.AutoSize = true;
            this.radioLeft.Location = new System.Drawing.Point(25, 51);
            this.radioLeft.Name = "radioLeft";
            this.radioLeft.Size = new System.Drawing.Size(49, 16);
            this.radioLeft.TabIndex = 101;
            this.radioLeft.Text = "左(&L)";
            this.radioLeft.UseVisualStyleBackColor = true;
            this.radioLeft.CheckedChanged += new System.EventHandler(this.radioDisplayPos_CheckedChanged);
            // 
            // tabListItem
            // 
            this.tabListItem.Controls.Add(this.groupBoxViewShort);
            this.tabListItem.Controls.Add(this.groupBoxListThumb);
            this.tabListItem.Controls.Add(this.groupBoxListToolTip);
            this.tabListItem.Controls.Add(this.groupBoxListThumbSize);
            this.tabListItem.Controls.Add(this.groupBoxListView);
            this.tabListItem.Location = new System.Drawing.Point(4, 22);
            this.tabListItem.Name = "tabListItem";
            this.tabListItem.Padding = new System.Windows.Forms.Padding(3);
            this.tabListItem.Size = new System.Drawing.Size(609, 344);
            this.tabListItem.TabIndex = 8;
            this.tabListItem.Text = "リスト";
            this.tabListItem.UseVisualStyleBackColor = true;
            // 
            // groupBoxViewShort
            // 
            this.groupBoxViewShort.Controls.Add(this.radioDisplayTitleOnly);
            this.groupBoxViewShort.Controls.Add(this.numericUpDownShortLen);
            this.groupBoxViewShort.Controls.Add(this.lblShortLen);
            this.groupBoxViewShort.Controls.Add(this.radioShortPathNo);
            this.groupBoxViewShort.Controls.Add(this.radioShortPathYes);
            this.groupBoxViewShort.Location = new System.Drawing.Point(301, 131);
            this.groupBoxViewShort.Name = "groupBoxViewShort";
            this.groupBoxViewShort.Size = new System.Drawing.Size(292, 104);
            this.groupBoxViewShort.TabIndex = 192;
            this.groupBoxViewShort.TabStop = false;
            this.groupBoxViewShort.Text = "パス短縮";
            // 
            // radioDisplayTitleOnly
            // 
            this.radioDisplayTitleOnly.AutoSize = true;
            this.radioDisplayTitleOnly.Location = new System.Drawing.Point(13, 72);
            this.radioDisplayTitleOnly.Name = "radioDisplayTitleOnly";
            this.radioDisplayTitleOnly.Size = new System.Drawing.Size(126, 16);
            this.radioDisplayTitleOnly.TabIndex = 195;
            this.radioDisplayTitleOnly.TabStop = true;
            this.radioDisplayTitleOnly.Text = "フォルダ名のみ表示(&I)";
            this.radioDisplayTitleOnly.UseVisualStyleBackColor = true;
            this.radioDisplayTitleOnly.CheckedChanged += new System.EventHandler(this.radioShortPathYesNoOnly_CheckedChanged);
            // 
            // numericUpDownShortLen
            // 
            this.numericUpDownShortLen.Location = new System.Drawing.Point(102, 23);
            this.numericUpDownShortLen.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownShortLen.Name = "numericUpDownShortLen";
            this.numericUpDownShortLen.Size = new System.Drawing.Size(46, 19);
            this.numericUpDownShortLen.TabIndex = 197;
            this.numericUpDownShortLen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownShortLen.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownShortLen.Enter += new System.EventHandler(this.numericUpDownShortLen_Enter);
            // 
            // lblShortLen
            // 
            this.lblShortLen.AutoSize = true;
            this.lblShortLen.Location = new System.Drawing.Point(152, 27);
            this.lblShortLen.Name = "lblShortLen";
            this.lblShortLen.Size = new System.Drawing.Size(102, 12);
            this.lblShortLen.TabIndex = 196;
            this.lblShortLen.Text = "文字以上で短縮(&E)";
            // 
            // radioShortPathNo
            // 
            this.radioShortPathNo.AutoSize = true;
            this.radioShortPathNo.Location = new System.Drawing.Point(13, 48);
            this.radioShortPathNo.Name = "radioShortPathNo";
            this.radioShortPathNo.Size = new System.Drawing.Size(91, 16);
            this.radioShortPathNo.TabIndex = 194;
            this.radioShortPathNo.TabStop = true;
            this.radioShortPathNo.Text = "短縮しない(&P)";
            this.radioShortPathNo.UseVisualStyleBackColor = true;
            this.radioShortPathNo.CheckedChanged += new System.EventHandler(this.radioShortPathYesNoOnly_CheckedChanged);
            // 
            // radioShortPathYes
            // 
            this.radioShortPathYes.AutoSize = true;
            this.radioShortPathYes.Location = new System.Drawing.Point(13, 24);
            this.radioShortPathYes.Name = "radioShortPathYes";
            this.radioShortPathYes.Size = new System.Drawing.Size(82, 16);
            this.radioShortPathYes.TabIndex = 193;
            this.radioShortPathYes.TabStop = true;
            this.radioShortPathYes.Text = "短縮する(&C)";
            this.radioShortPathYes.UseVisualStyleBackColor = true;
            this.radioShortPathYes.CheckedChanged += new System.EventHandler(this.radioShortPathYesNoOnly_CheckedChanged);
            // 
            // groupBoxListThumb
            // 
            this.groupBoxListThumb.Controls.Add(this.lblThumb);
            this.groupBoxListThumb.Controls.Add(this.radioThumbPic4);
            this.groupBoxListThumb.Controls.Add(this.radioThumbPic1);
            this.groupBoxListThumb.Controls.Add(this.radioThumbPicNone);
            this.groupBoxListThumb.Location = new System.Drawing.Point(16, 131);
            this.groupBoxListThumb.Name = "groupBoxListThumb";
            this.groupBoxListThumb.Size = new System.Drawing.Size(261, 126);
            this.groupBoxListThumb.TabIndex = 187;
            this.groupBoxListThumb.TabStop = false;
            this.groupBoxListThumb.Text = "縮小画像";
            // 
            // lblThumb
            // 
            this.lblThumb.AutoSize = true;
            this.lblThumb.Location = new System.Drawing.Point(12, 24);
            this.lblThumb.Name = "lblThumb";
            this.lblThumb.Size = new System.Drawing.Size(206, 12);
            this.lblThumb.TabIndex = 188;
            this.lblThumb.Text = "縮小版画像(folder.jpg)が存在しない場合";
            // 
            // radioThumbPic4
            // 
            this.radioThumbPic4.AutoSize = true;
            this.radioThumbPic4.Location = new System.Drawing.Point(13, 70);
            this.radioThumbPic4.Name = "radioThumbPic4";
            this.radioThumbPic4.Size = new System.Drawing.Size(132, 16);
            this.radioThumbPic4.TabIndex = 190;
            this.radioThumbPic4.TabStop = true;
            this.radioThumbPic4.Text = "4画像を並べて表示(&T)";
            this.radioThumbPic4.UseVisualStyleBackColor = true;
            this.radioThumbPic4.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioThumbPic1
            // 
            this.radioThumbPic1.AutoSize = true;
            this.radioThumbPic1.Location = new System.Drawing.Point(13, 48);
            this.radioThumbPic1.Name = "radioThumbPic1";
            this.radioThumbPic1.Size = new System.Drawing.Size(114, 16);
            this.radioThumbPic1.TabIndex = 189;
            this.radioThumbPic1.TabStop = true;
            this.radioThumbPic1.Text = "1画像のみ表示(&O)";
            this.radioThumbPic1.UseVisualStyleBackColor = true;
            this.radioThumbPic1.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioThumbPicNone
            // 
            this.radioThumbPicNone.AutoSize = true;
            this.radioThumbPicNone.Location = new System.Drawing.Point(13, 92);
            this.radioThumbPicNone.Name = "radioThumbPicNone";
            this.radioThumbPicNone.Size = new System.Drawing.Size(140, 16);
            this.radioThumbPicNone.TabIndex = 191;
            this.radioThumbPicNone.TabStop = true;
            this.radioThumbPicNone.Text = "通常のアイコンを表示(&F)";
            this.radioThumbPicNone.UseVisualStyleBackColor = true;
            this.radioThumbPicNone.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBoxListToolTip
            // 
            this.groupBoxListToolTip.Controls.Add(this.checkToolTipView);
            this.groupBoxListToolTip.Location = new System.Drawing.Point(16, 268);
            this.groupBoxListToolTip.Name = "groupBoxListToolTip";
            this.groupBoxListToolTip.Size = new System.Drawing.Size(261, 55);
            this.groupBoxListToolTip.TabIndex = 198;
            this.groupBoxListToolTip.TabStop = false;
            this.groupBoxListToolTip.Text = "ツールチップ";
            // 
            // checkToolTipView
            // 
            this.checkToolTipView.AutoSize = true;
            this.checkToolTipView.Location = new System.Drawing.Point(13, 26);
            this.checkToolTipView.Name = "checkToolTipView";
            this.checkToolTipView.Size = new System.Drawing.Size(145, 16);
            this.checkToolTipView.TabIndex = 199;
            this.checkToolTipView.Text = "ツールチップを表示する(&T)";
            this.checkToolTipView.UseVisualStyleBackColor = true;
            this.checkToolTipView.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBoxListThumbSize
            // 
            this.groupBoxListThumbSize.Controls.Add(this.lblIconSize);
            this.groupBoxListThumbSize.Controls.Add(this.txtIconSize);
            this.groupBoxListThumbSize.Controls.Add(this.trackBarIconSize);
            this.groupBoxListThumbSize.Location = new System.Drawing.Point(298, 16);
            this.groupBoxListThumbSize.Name = "groupBoxListThumbSize";
            this.groupBoxListThumbSize.Size = new System.Drawing.Size(295, 105);
            this.groupBoxListThumbSize.TabIndex = 180;
            this.groupBoxListThumbSize.TabStop = false;
            this.groupBoxListThumbSize.Text = "縮小版サイズ";
            // 
            // lblIconSize
            // 
            this.lblIconSize.AutoSize = true;
            this.lblIconSize.Location = new System.Drawing.Point(61, 33);
            this.lblIconSize.Name = "lblIconSize";
            this.lblIconSize.Size = new System.Drawing.Size(40, 12);
            this.lblIconSize.TabIndex = 182;
            this.lblIconSize.Text = "ドット(&I)";
            // 
            // txtIconSize
            // 
            this.txtIconSize.Location = new System.Drawing.Point(20, 29);
            this.txtIconSize.Name = "txtIconSize";
            this.txtIconSize.ReadOnly = true;
            this.txtIconSize.Size = new System.Drawing.Size(36, 19);
            this.txtIconSize.TabIndex = 181;
            this.txtIconSize.TabStop = false;
            this.txtIconSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // trackBarIconSize
            // 
            this.trackBarIconSize.LargeChange = 3;
            this.trackBarIconSize.Location = new System.Drawing.Point(111, 26);
            this.trackBarIconSize.Maximum = 5;
            this.trackBarIconSize.Name = "trackBarIconSize";
            this.trackBarIconSize.Size = new System.Drawing.Size(162, 45);
            this.trackBarIconSize.TabIndex = 183;
            this.trackBarIconSize.ValueChanged += new System.EventHandler(this.trackBarIconSize_ValueChanged);
            this.trackBarIconSize.Scroll += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBoxListView
            // 
            this.groupBoxListView.Controls.Add(this.radioViewDetail);
            this.groupBoxListView.Controls.Add(this.radioViewList);
            this.groupBoxListView.Controls.Add(this.radioViewIcon);
            this.groupBoxListView.Controls.Add(this.radioViewTile);
            this.groupBoxListView.Controls.Add(this.radioViewThumb);
            this.groupBoxListView.Location = new System.Drawing.Point(16, 16);
            this.groupBoxListView.Name = "groupBoxListView";
            this.groupBoxListView.Size = new System.Drawing.Size(261, 105);
            this.groupBoxListView.TabIndex = 170;
            this.groupBoxListView.TabStop = false;
            this.groupBoxListView.Text = "表示";
            // 
            // radioViewDetail
            // 
            this.radioViewDetail.AutoSize = true;
            this.radioViewDetail.Location = new System.Drawing.Point(145, 48);
            this.radioViewDetail.Name = "radioViewDetail";
            this.radioViewDetail.Size = new System.Drawing.Size(63, 16);
            this.radioViewDetail.TabIndex = 170;
            this.radioViewDetail.TabStop = true;
            this.radioViewDetail.Text = "詳細(&D)";
            this.radioViewDetail.UseVisualStyleBackColor = true;
            this.radioViewDetail.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioViewList
            // 
            this.radioViewList.AutoSize = true;
            this.radioViewList.Location = new System.Drawing.Point(145, 26);
            this.radioViewList.Name = "radioViewList";
            this.radioViewList.Size = new System.Drawing.Size(61, 16);
            this.radioViewList.TabIndex = 169;
            this.radioViewList.TabStop = true;
            this.radioViewList.Text = "一覧(&L)";
            this.radioViewList.UseVisualStyleBackColor = true;
            this.radioViewList.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioViewIcon
            // 
            this.radioViewIcon.AutoSize = true;
            this.radioViewIcon.Location = new System.Drawing.Point(13, 70);
            this.radioViewIcon.Name = "radioViewIcon";
            this.radioViewIcon.Size = new System.Drawing.Size(74, 16);
            this.radioViewIcon.TabIndex = 168;
            this.radioViewIcon.TabStop = true;
            this.radioViewIcon.Text = "アイコン(&N)";
            this.radioViewIcon.UseVisualStyleBackColor = true;
            this.radioViewIcon.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioViewTile
            // 
            this.radioViewTile.AutoSize = true;
            this.radioViewTile.Location = new System.Drawing.Point(13, 48);
            this.radioViewTile.Name = "radioViewTile";
            this.radioViewTile.Size = new System.Drawing.Size(93, 16);
            this.radioViewTile.TabIndex = 167;
            this.radioViewTile.TabStop = true;
            this.radioViewTile.Text = "並べて表示(&S)";
            this.radioViewTile.UseVisualStyleBackColor = true;
            this.radioViewTile.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioViewThumb
            // 
            this.radioViewThumb.AutoSize = true;
            this.radioViewThumb.Location = new System.Drawing.Point(13, 26);
            this.radioViewThumb.Name = "radioViewThumb";
            this.radioViewThumb.Size = new System.Drawing.Size(75, 16);
            this.radioViewThumb.TabIndex = 166;
            this.radioViewThumb.TabStop = true;
            this.radioViewThumb.Text = "縮小版(&H)";
            this.radioViewThumb.UseVisualStyleBackColor = true;
            this.radioViewThumb.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // tabFolder
            // 
            this.tabFolder.Controls.Add(this.groupBox1);
            this.tabFolder.Controls.Add(this.groupBoxFolderGroup);
            this.tabFolder.Location = new System.Drawing.Point(4, 22);
            this.tabFolder.Name = "tabFolder";
            this.tabFolder.Padding = new System.Windows.Forms.Padding(3);
            this.tabFolder.Size = new System.Drawing.Size(609, 344);
            this.tabFolder.TabIndex = 12;
            this.tabFolder.Text = "フォルダ";
            this.tabFolder.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxSpecialFolder);
            this.groupBox1.Location = new System.Drawing.Point(16, 273);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(197, 54);
            this.groupBox1.TabIndex = 207;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "特殊フォルダ";
            // 
            // checkBoxSpecialFolder
            // 
            this.checkBoxSpecialFolder.AutoSize = true;
            this.checkBoxSpecialFolder.Location = new System.Drawing.Point(13, 24);
            this.checkBoxSpecialFolder.Name = "checkBoxSpecialFolder";
            this.checkBoxSpecialFolder.Size = new System.Drawing.Size(162, 16);
            this.checkBoxSpecialFolder.TabIndex = 208;
            this.checkBoxSpecialFolder.Text = "特殊フォルダ名を表示する(&S)";
            this.checkBoxSpecialFolder.UseVisualStyleBackColor = true;
            // 
            // groupBoxFolderGroup
            // 
            this.groupBoxFolderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxFolderGroup.Controls.Add(this.btnFolderGroupDelete);
            this.groupBoxFolderGroup.Controls.Add(this.btnFolderGroupEdit);
            this.groupBoxFolderGroup.Controls.Add(this.btnFolderGroupAdd);
            this.groupBoxFolderGroup.Controls.Add(this.btnFolderGroupDown);
            this.groupBoxFolderGroup.Controls.Add(this.btnFolderGroupUp);
            this.groupBoxFolderGroup.Controls.Add(this.lvFolderGroup);
            this.groupBoxFolderGroup.Location = new System.Drawing.Point(16, 16);
            this.groupBoxFolderGroup.Name = "groupBoxFolderGroup";
            this.groupBoxFolderGroup.Size = new System.Drawing.Size(577, 245);
            this.groupBoxFolderGroup.TabIndex = 200;
            this.groupBoxFolderGroup.TabStop = false;
            this.groupBoxFolderGroup.Text = "フォルダグループ(&F)";
            // 
            // btnFolderGroupDelete
            // 
            this.btnFolderGroupDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderGroupDelete.Location = new System.Drawing.Point(445, 210);
            this.btnFolderGroupDelete.Name = "btnFolderGroupDelete";
            this.btnFolderGroupDelete.Size = new System.Drawing.Size(72, 25);
            this.btnFolderGroupDelete.TabIndex = 206;
            this.btnFolderGroupDelete.Text = "削除(&I)";
            this.btnFolderGroupDelete.UseVisualStyleBackColor = true;
            this.btnFolderGroupDelete.Click += new System.EventHandler(this.btnFolderGroupDelete_Click);
            // 
            // btnFolderGroupEdit
            // 
            this.btnFolderGroupEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderGroupEdit.Location = new System.Drawing.Point(367, 210);
            this.btnFolderGroupEdit.Name = "btnFolderGroupEdit";
            this.btnFolderGroupEdit.Size = new System.Drawing.Size(72, 25);
            this.btnFolderGroupEdit.TabIndex = 205;
            this.btnFolderGroupEdit.Text = "編集(&E)...";
            this.btnFolderGroupEdit.UseVisualStyleBackColor = true;
            this.btnFolderGroupEdit.Click += new System.EventHandler(this.btnFolderGroupEdit_Click);
            // 
            // btnFolderGroupAdd
            // 
            this.btnFolderGroupAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderGroupAdd.Location = new System.Drawing.Point(289, 210);
            this.btnFolderGroupAdd.Name = "btnFolderGroupAdd";
            this.btnFolderGroupAdd.Size = new System.Drawing.Size(72, 25);
            this.btnFolderGroupAdd.TabIndex = 204;
            this.btnFolderGroupAdd.Text = "追加(&R)...";
            this.btnFolderGroupAdd.UseVisualStyleBackColor = true;
            this.btnFolderGroupAdd.Click += new System.EventHandler(this.btnFolderGroupAdd_Click);
            // 
            // btnFolderGroupDown
            // 
            this.btnFolderGroupDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderGroupDown.Location = new System.Drawing.Point(523, 126);
            this.btnFolderGroupDown.Name = "btnFolderGroupDown";
            this.btnFolderGroupDown.Size = new System.Drawing.Size(48, 25);
            this.btnFolderGroupDown.TabIndex = 203;
            this.btnFolderGroupDown.Text = "下(&D)";
            this.btnFolderGroupDown.UseVisualStyleBackColor = true;
            this.btnFolderGroupDown.Click += new System.EventHandler(this.btnFolderGroupDown_Click);
            // 
            // btnFolderGroupUp
            // 
            this.btnFolderGroupUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnFolderGroupUp.Location = new System.Drawing.Point(523, 95);
            this.btnFolderGroupUp.Name = "btnFolderGroupUp";
            this.btnFolderGroupUp.Size = new System.Drawing.Size(48, 25);
            this.btnFolderGroupUp.TabIndex = 202;
            this.btnFolderGroupUp.Text = "上(&U)";
            this.btnFolderGroupUp.UseVisualStyleBackColor = true;
            this.btnFolderGroupUp.Click += new System.EventHandler(this.btnFolderGroupUp_Click);
            // 
            // lvFolderGroup
            // 
            this.lvFolderGroup.AllowDrop = true;
            this.lvFolderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFolderGroup.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFolderGroupName,
            this.chFolderGroupPath,
            this.chFolderGroupSubFolder,
            this.chFolderGroupNoHistory});
            this.lvFolderGroup.ContextMenuStrip = this.contextMenuStripFolderGroup;
            this.lvFolderGroup.FullRowSelect = true;
            this.lvFolderGroup.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFolderGroup.HideSelection = false;
            this.lvFolderGroup.Location = new System.Drawing.Point(12, 22);
            this.lvFolderGroup.Name = "lvFolderGroup";
            this.lvFolderGroup.ShowItemToolTips = true;
            this.lvFolderGroup.Size = new System.Drawing.Size(505, 179);
            this.lvFolderGroup.TabIndex = 201;
            this.lvFolderGroup.UseCompatibleStateImageBehavior = false;
            this.lvFolderGroup.View = System.Windows.Forms.View.Details;
            this.lvFolderGroup.SelectedIndexChanged += new System.EventHandler(this.lvFolderGroup_SelectedIndexChanged);
            this.lvFolderGroup.DoubleClick += new System.EventHandler(this.lvFolderGroup_DoubleClick);
            this.lvFolderGroup.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvFolderGroup_DragDrop);
            this.lvFolderGroup.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvFolderGroup_DragEnter);
            // 
            // chFolderGroupName
            // 
            this.chFolderGroupName.Text = "グループ名";
            this.chFolderGroupName.Width = 120;
            // 
            // chFolderGroupPath
            // 
            this.chFolderGroupPath.Text = "フォルダ";
            this.chFolderGroupPath.Width = 160;
            // 
            // chFolderGroupSubFolder
            // 
            this.chFolderGroupSubFolder.Text = "下位フォルダ";
            this.chFolderGroupSubFolder.Width = 90;
            // 
            // chFolderGroupNoHistory
            // 
            this.chFolderGroupNoHistory.Text = "履歴取得";
            this.chFolderGroupNoHistory.Width = 90;
            // 
            // contextMenuStripFolderGroup
            // 
            this.contextMenuStripFolderGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFolderGroupUp,
            this.MenuItemFolderGroupDown,
            this.toolStripSeparator3,
            this.MenuItemFolderGroupAdd,
            this.MenuItemFolderGroupEdit,
            this.MenuItemFolderGroupDelete,
            this.toolStripMenuItem3,
            this.MenuItemFolderGroupInit});
            this.contextMenuStripFolderGroup.Name = "contextMenuStripFavorite";
            this.contextMenuStripFolderGroup.Size = new System.Drawing.Size(274, 148);
            // 
            // MenuItemFolderGroupUp
            // 
            this.MenuItemFolderGroupUp.Name = "MenuItemFolderGroupUp";
            this.MenuItemFolderGroupUp.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFolderGroupUp.Text = "上(&U)";
            this.MenuItemFolderGroupUp.Click += new System.EventHandler(this.MenuItemFolderGroupUp_Click);
            // 
            // MenuItemFolderGroupDown
            // 
            this.MenuItemFolderGroupDown.Name = "MenuItemFolderGroupDown";
            this.MenuItemFolderGroupDown.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFolderGroupDown.Text = "下(&D)";
            this.MenuItemFolderGroupDown.Click += new System.EventHandler(this.MenuItemFolderGroupDown_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemFolderGroupAdd
            // 
            this.MenuItemFolderGroupAdd.Name = "MenuItemFolderGroupAdd";
            this.MenuItemFolderGroupAdd.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFolderGroupAdd.Text = "追加(&A)...";
            this.MenuItemFolderGroupAdd.Click += new System.EventHandler(this.MenuItemFolderGroupAdd_Click);
            // 
            // MenuItemFolderGroupEdit
            // 
            this.MenuItemFolderGroupEdit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MenuItemFolderGroupEdit.Name = "MenuItemFolderGroupEdit";
            this.MenuItemFolderGroupEdit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFolderGroupEdit.Text = "編集(&E)...";
            this.MenuItemFolderGroupEdit.Click += new System.EventHandler(this.MenuItemFolderGroupEdit_Click);
            // 
            // MenuItemFolderGroupDelete
            // 
            this.MenuItemFolderGroupDelete.Name = "MenuItemFolderGroupDelete";
            this.MenuItemFolderGroupDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.MenuItemFolderGroupDelete.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFolderGroupDelete.Text = "削除(&I)";
            this.MenuItemFolderGroupDelete.Click += new System.EventHandler(this.MenuItemFolderGroupDelete_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemFolderGroupInit
            // 
            this.MenuItemFolderGroupInit.Name = "MenuItemFolderGroupInit";
            this.MenuItemFolderGroupInit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFolderGroupInit.Text = "リストの幅・並び順を初期に戻す(&L)";
            this.MenuItemFolderGroupInit.Click += new System.EventHandler(this.MenuItemFolderGroupInit_Click);
            // 
            // tabDialog
            // 
            this.tabDialog.Controls.Add(this.groupBoxDialogSetting);
            this.tabDialog.Controls.Add(this.groupBoxDialogLocation);
            this.tabDialog.Controls.Add(this.groupBoxDialogMenu);
            this.tabDialog.Location = new System.Drawing.Point(4, 22);
            this.tabDialog.Name = "tabDialog";
            this.tabDialog.Padding = new System.Windows.Forms.Padding(3);
            this.tabDialog.Size = new System.Drawing.Size(609, 344);
            this.tabDialog.TabIndex = TAB_INFO_INDEX;
            this.tabDialog.Text = "ダイアログ";
            this.tabDialog.UseVisualStyleBackColor = true;
            // 
            // groupBoxDialogSetting
            // 
            this.groupBoxDialogSetting.Controls.Add(this.checkBoxDialogButtonSet);
            this.groupBoxDialogSetting.Controls.Add(this.btnBrowseDialog);
            this.groupBoxDialogSetting.Controls.Add(this.labelDialogHeight);
            this.groupBoxDialogSetting.Controls.Add(this.numericUpDownDialogHeight);
            this.groupBoxDialogSetting.Controls.Add(this.labelDialogWidth);
            this.groupBoxDialogSetting.Controls.Add(this.numericUpDownDialogWidth);
            this.groupBoxDialogSetting.Controls.Add(this.checkBoxSize);
            this.groupBoxDialogSetting.Controls.Add(this.lblYPos);
            this.groupBoxDialogSetting.Controls.Add(this.numericUpDownPosY);
            this.groupBoxDialogSetting.Controls.Add(this.lblDialogXPos);
            this.groupBoxDialogSetting.Controls.Add(this.numericUpDownPosX);
            this.groupBoxDialogSetting.Location = new System.Drawing.Point(16, 121);
            this.groupBoxDialogSetting.Name = "groupBoxDialogSetting";
            this.groupBoxDialogSetting.Size = new System.Drawing.Size(258, 198);
            this.groupBoxDialogSetting.TabIndex = 220;
            this.groupBoxDialogSetting.TabStop = false;
            this.groupBoxDialogSetting.Text = "ダイアログ詳細";
            // 
            // checkBoxDialogButtonSet
            // 
            this.checkBoxDialogButtonSet.AutoSize = true;
            this.checkBoxDialogButtonSet.Location = new System.Drawing.Point(14, 158);
            this.checkBoxDialogButtonSet.Name = "checkBoxDialogButtonSet";
            this.checkBoxDialogButtonSet.Size = new System.Drawing.Size(193, 16);
            this.checkBoxDialogButtonSet.TabIndex = 232;
            this.checkBoxDialogButtonSet.Text = "ボタンにマウスカーソルを移動する(&O)";
            this.checkBoxDialogButtonSet.UseVisualStyleBackColor = true;
            // 
            // btnBrowseDialog
            // 
            this.btnBrowseDialog.Location = new System.Drawing.Point(117, 102);
            this.btnBrowseDialog.Name = "btnBrowseDialog";
            this.btnBrowseDialog.Size = new System.Drawing.Size(123, 32);
            this.btnBrowseDialog.TabIndex = 230;
            this.btnBrowseDialog.Text = "ダイアログ参照(&B)...";
            this.btnBrowseDialog.UseVisualStyleBackColor = true;
            this.btnBrowseDialog.Click += new System.EventHandler(this.btnBrowseDialog_Click);
            // 
            // labelDialogHeight
            // 
            this.labelDialogHeight.AutoSize = true;
            this.labelDialogHeight.Location = new System.Drawing.Point(12, 116);
            this.labelDialogHeight.Name = "labelDialogHeight";
            this.labelDialogHeight.Size = new System.Drawing.Size(41, 12);
            this.labelDialogHeight.TabIndex = 228;
            this.labelDialogHeight.Text = "高さ(&H)";
            // 
            // numericUpDownDialogHeight
            // 
            this.numericUpDownDialogHeight.Location = new System.Drawing.Point(61, 114);
            this.numericUpDownDialogHeight.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownDialogHeight.Name = "numericUpDownDialogHeight";
            this.numericUpDownDialogHeight.Size = new System.Drawing.Size(43, 19);
            this.numericUpDownDialogHeight.TabIndex = 229;
            this.numericUpDownDialogHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownDialogHeight.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownDialogHeight.Enter += new System.EventHandler(this.numericUpDownDialogHeight_Enter);
            // 
            // labelDialogWidth
            // 
            this.labelDialogWidth.AutoSize = true;
            this.labelDialogWidth.Location = new System.Drawing.Point(12, 89);
            this.labelDialogWidth.Name = "labelDialogWidth";
            this.labelDialogWidth.Size = new System.Drawing.Size(34, 12);
            this.labelDialogWidth.TabIndex = 226;
            this.labelDialogWidth.Text = "幅(&W)";
            // 
            // numericUpDownDialogWidth
            // 
            this.numericUpDownDialogWidth.Location = new System.Drawing.Point(61, 86);
            this.numericUpDownDialogWidth.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownDialogWidth.Name = "numericUpDownDialogWidth";
            this.numericUpDownDialogWidth.Size = new System.Drawing.Size(43, 19);
            this.numericUpDownDialogWidth.TabIndex = 227;
            this.numericUpDownDialogWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownDialogWidth.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownDialogWidth.Enter += new System.EventHandler(this.numericUpDownDialogWidth_Enter);
            // 
            // checkBoxSize
            // 
            this.checkBoxSize.AutoSize = true;
            this.checkBoxSize.Location = new System.Drawing.Point(14, 62);
            this.checkBoxSize.Name = "checkBoxSize";
            this.checkBoxSize.Size = new System.Drawing.Size(209, 16);
            this.checkBoxSize.TabIndex = 225;
            this.checkBoxSize.Text = "ファイルダイアログのサイズを指定する(&S)";
            this.checkBoxSize.UseVisualStyleBackColor = true;
            this.checkBoxSize.CheckedChanged += new System.EventHandler(this.checkBoxSize_CheckedChanged);
            // 
            // lblYPos
            // 
            this.lblYPos.AutoSize = true;
            this.lblYPos.Location = new System.Drawing.Point(112, 28);
            this.lblYPos.Name = "lblYPos";
            this.lblYPos.Size = new System.Drawing.Size(32, 12);
            this.lblYPos.TabIndex = 223;
            this.lblYPos.Text = "上(&Y)";
            // 
            // numericUpDownPosY
            // 
            this.numericUpDownPosY.Location = new System.Drawing.Point(150, 25);
            this.numericUpDownPosY.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownPosY.Name = "numericUpDownPosY";
            this.numericUpDownPosY.Size = new System.Drawing.Size(43, 19);
            this.numericUpDownPosY.TabIndex = 224;
            this.numericUpDownPosY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownPosY.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownPosY.Enter += new System.EventHandler(this.numericUpDownPosY_Enter);
            // 
            // lblDialogXPos
            // 
            this.lblDialogXPos.AutoSize = true;
            this.lblDialogXPos.Location = new System.Drawing.Point(12, 28);
            this.lblDialogXPos.Name = "lblDialogXPos";
            this.lblDialogXPos.Size = new System.Drawing.Size(32, 12);
            this.lblDialogXPos.TabIndex = 221;
            this.lblDialogXPos.Text = "左(&X)";
            // 
            // numericUpDownPosX
            // 
            this.numericUpDownPosX.Location = new System.Drawing.Point(48, 25);
            this.numericUpDownPosX.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownPosX.Name = "numericUpDownPosX";
            this.numericUpDownPosX.Size = new System.Drawing.Size(43, 19);
            this.numericUpDownPosX.TabIndex = 222;
            this.numericUpDownPosX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownPosX.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownPosX.Enter += new System.EventHandler(this.numericUpDownPosX_Enter);
            // 
            // groupBoxDialogLocation
            // 
            this.groupBoxDialogLocation.Controls.Add(this.radioButtonPosCenter);
            this.groupBoxDialogLocation.Controls.Add(this.radioButtonPosNo);
            this.groupBoxDialogLocation.Controls.Add(this.radioButtonPosManual);
            this.groupBoxDialogLocation.Location = new System.Drawing.Point(16, 16);
            this.groupBoxDialogLocation.Name = "groupBoxDialogLocation";
            this.groupBoxDialogLocation.Size = new System.Drawing.Size(258, 99);
            this.groupBoxDialogLocation.TabIndex = 210;
            this.groupBoxDialogLocation.TabStop = false;
            this.groupBoxDialogLocation.Text = "ダイアログ表示位置";
            // 
            // radioButtonPosCenter
            // 
            this.radioButtonPosCenter.AutoSize = true;
            this.radioButtonPosCenter.Location = new System.Drawing.Point(13, 45);
            this.radioButtonPosCenter.Name = "radioButtonPosCenter";
            this.radioButtonPosCenter.Size = new System.Drawing.Size(120, 16);
            this.radioButtonPosCenter.TabIndex = 212;
            this.radioButtonPosCenter.TabStop = true;
            this.radioButtonPosCenter.Text = "画面中央に表示(&C)";
            this.radioButtonPosCenter.UseVisualStyleBackColor = true;
            this.radioButtonPosCenter.CheckedChanged += new System.EventHandler(this.radioButtonPos_CheckedChanged);
            // 
            // radioButtonPosNo
            // 
            this.radioButtonPosNo.AutoSize = true;
            this.radioButtonPosNo.Location = new System.Drawing.Point(13, 23);
            this.radioButtonPosNo.Name = "radioButtonPosNo";
            this.radioButtonPosNo.Size = new System.Drawing.Size(82, 16);
            this.radioButtonPosNo.TabIndex = 211;
            this.radioButtonPosNo.TabStop = true;
            this.radioButtonPosNo.Text = "指定なし(&N)";
            this.radioButtonPosNo.UseVisualStyleBackColor = true;
            this.radioButtonPosNo.CheckedChanged += new System.EventHandler(this.radioButtonPos_CheckedChanged);
            // 
            // radioButtonPosManual
            // 
            this.radioButtonPosManual.AutoSize = true;
            this.radioButtonPosManual.Location = new System.Drawing.Point(13, 67);
            this.radioButtonPosManual.Name = "radioButtonPosManual";
            this.radioButtonPosManual.Size = new System.Drawing.Size(87, 16);
            this.radioButtonPosManual.TabIndex = 213;
            this.radioButtonPosManual.TabStop = true;
            this.radioButtonPosManual.Text = "位置指定(&U)";
            this.radioButtonPosManual.UseVisualStyleBackColor = true;
            this.radioButtonPosManual.CheckedChanged += new System.EventHandler(this.radioButtonPos_CheckedChanged);
            // 
            // groupBoxDialogMenu
            // 
            this.groupBoxDialogMenu.Controls.Add(this.checkBoxDialogMenuOkButton);
            this.groupBoxDialogMenu.Controls.Add(this.checkBoxDialogMenu);
            this.groupBoxDialogMenu.Location = new System.Drawing.Point(292, 16);
            this.groupBoxDialogMenu.Name = "groupBoxDialogMenu";
            this.groupBoxDialogMenu.Size = new System.Drawing.Size(258, 73);
            this.groupBoxDialogMenu.TabIndex = 233;
            this.groupBoxDialogMenu.TabStop = false;
            this.groupBoxDialogMenu.Text = "メニュー";
            // 
            // checkBoxDialogMenuOkButton
            // 
            this.checkBoxDialogMenuOkButton.AutoSize = true;
            this.checkBoxDialogMenuOkButton.Location = new System.Drawing.Point(13, 44);
            this.checkBoxDialogMenuOkButton.Name = "checkBoxDialogMenuOkButton";
            this.checkBoxDialogMenuOkButton.Size = new System.Drawing.Size(162, 16);
            this.checkBoxDialogMenuOkButton.TabIndex = 235;
            this.checkBoxDialogMenuOkButton.Text = "OKボタン上でメニュー表示(&E)";
            this.checkBoxDialogMenuOkButton.UseVisualStyleBackColor = true;
            this.checkBoxDialogMenuOkButton.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // checkBoxDialogMenu
            // 
            this.checkBoxDialogMenu.AutoSize = true;
            this.checkBoxDialogMenu.Location = new System.Drawing.Point(13, 20);
            this.checkBoxDialogMenu.Name = "checkBoxDialogMenu";
            this.checkBoxDialogMenu.Size = new System.Drawing.Size(189, 16);
            this.checkBoxDialogMenu.TabIndex = 234;
            this.checkBoxDialogMenu.Text = "ファイルダイアログでメニュー表示(&M)";
            this.checkBoxDialogMenu.UseVisualStyleBackColor = true;
            this.checkBoxDialogMenu.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.groupBoxControlMove);
            this.tabControl.Controls.Add(this.groupBoxControlAuto);
            this.tabControl.Controls.Add(this.groupBoxControlKeySetting);
            this.tabControl.Location = new System.Drawing.Point(4, 22);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Windows.Forms.Padding(3);
            this.tabControl.Size = new System.Drawing.Size(609, 344);
            this.tabControl.TabIndex = 2;
            this.tabControl.Text = "操作";
            this.tabControl.UseVisualStyleBackColor = true;
            // 
            // groupBoxControlMove
            // 
            this.groupBoxControlMove.Controls.Add(this.checkBoxbDClickOk);
            this.groupBoxControlMove.Controls.Add(this.radioButtonDoubleClk);
            this.groupBoxControlMove.Controls.Add(this.radioButtonSingleClk);
            this.groupBoxControlMove.Location = new System.Drawing.Point(237, 16);
            this.groupBoxControlMove.Name = "groupBoxControlMove";
            this.groupBoxControlMove.Size = new System.Drawing.Size(235, 98);
            this.groupBoxControlMove.TabIndex = 270;
            this.groupBoxControlMove.TabStop = false;
            this.groupBoxControlMove.Text = "フォルダ移動";
            // 
            // checkBoxbDClickOk
            // 
            this.checkBoxbDClickOk.AutoSize = true;
            this.checkBoxbDClickOk.Location = new System.Drawing.Point(39, 45);
            this.checkBoxbDClickOk.Name = "checkBoxbDClickOk";
            this.checkBoxbDClickOk.Size = new System.Drawing.Size(162, 16);
            this.checkBoxbDClickOk.TabIndex = 272;
            this.checkBoxbDClickOk.Text = "ダブルクリックで開く／保存(&O)";
            this.checkBoxbDClickOk.UseVisualStyleBackColor = true;
            this.checkBoxbDClickOk.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioButtonDoubleClk
            // 
            this.radioButtonDoubleClk.AutoSize = true;
            this.radioButtonDoubleClk.Location = new System.Drawing.Point(12, 68);
            this.radioButtonDoubleClk.Name = "radioButtonDoubleClk";
            this.radioButtonDoubleClk.Size = new System.Drawing.Size(131, 16);
            this.radioButtonDoubleClk.TabIndex = 273;
            this.radioButtonDoubleClk.Text = "ダブルクリックで移動(&D)";
            this.radioButtonDoubleClk.UseVisualStyleBackColor = true;
            this.radioButtonDoubleClk.CheckedChanged += new System.EventHandler(this.radioButtonSingleClk_CheckedChanged);
            // 
            // radioButtonSingleClk
            // 
            this.radioButtonSingleClk.AutoSize = true;
            this.radioButtonSingleClk.Location = new System.Drawing.Point(12, 22);
            this.radioButtonSingleClk.Name = "radioButtonSingleClk";
            this.radioButtonSingleClk.Size = new System.Drawing.Size(140, 16);
            this.radioButtonSingleClk.TabIndex = 271;
            this.radioButtonSingleClk.Text = "シングルクリックで移動(&S)";
            this.radioButtonSingleClk.UseVisualStyleBackColor = true;
            this.radioButtonSingleClk.CheckedChanged += new System.EventHandler(this.radioButtonSingleClk_CheckedChanged);
            // 
            // groupBoxControlAuto
            // 
            this.groupBoxControlAuto.Controls.Add(this.checkOpenAutoList);
            this.groupBoxControlAuto.Controls.Add(this.label4);
            this.groupBoxControlAuto.Controls.Add(this.label3);
            this.groupBoxControlAuto.Controls.Add(this.numericUpDownInterval);
            this.groupBoxControlAuto.Location = new System.Drawing.Point(16, 16);
            this.groupBoxControlAuto.Name = "groupBoxControlAuto";
            this.groupBoxControlAuto.Size = new System.Drawing.Size(211, 98);
            this.groupBoxControlAuto.TabIndex = 261;
            this.groupBoxControlAuto.TabStop = false;
            this.groupBoxControlAuto.Text = "自動表示";
            // 
            // checkOpenAutoList
            // 
            this.checkOpenAutoList.AutoSize = true;
            this.checkOpenAutoList.Location = new System.Drawing.Point(13, 26);
            this.checkOpenAutoList.Name = "checkOpenAutoList";
            this.checkOpenAutoList.Size = new System.Drawing.Size(114, 16);
            this.checkOpenAutoList.TabIndex = 262;
            this.checkOpenAutoList.Text = "自動ポップアップ(&P)";
            this.checkOpenAutoList.UseVisualStyleBackColor = true;
            this.checkOpenAutoList.CheckedChanged += new System.EventHandler(this.checkOpenAutoList_CheckedChanged_1);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(TAB_INFO_INDEX, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 12);
            this.label4.TabIndex = 263;
            this.label4.Text = "表示間隔(&I)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(133, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 265;
            this.label3.Text = "秒";
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.DecimalPlaces = 1;
            this.numericUpDownInterval.Location = new System.Drawing.Point(78, 52);
            this.numericUpDownInterval.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownInterval.TabIndex = 264;
            this.numericUpDownInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownInterval.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            this.numericUpDownInterval.Enter += new System.EventHandler(this.numericUpDownInterval_Enter);
            // 
            // groupBoxControlKeySetting
            // 
            this.groupBoxControlKeySetting.Controls.Add(this.btnKeyAssignEdit);
            this.groupBoxControlKeySetting.Controls.Add(this.lvKeyAssign);
            this.groupBoxControlKeySetting.Location = new System.Drawing.Point(16, 124);
            this.groupBoxControlKeySetting.Name = "groupBoxControlKeySetting";
            this.groupBoxControlKeySetting.Size = new System.Drawing.Size(374, 199);
            this.groupBoxControlKeySetting.TabIndex = 281;
            this.groupBoxControlKeySetting.TabStop = false;
            this.groupBoxControlKeySetting.Text = "キー設定(&K)";
            // 
            // btnKeyAssignEdit
            // 
            this.btnKeyAssignEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnKeyAssignEdit.Location = new System.Drawing.Point(291, 163);
            this.btnKeyAssignEdit.Name = "btnKeyAssignEdit";
            this.btnKeyAssignEdit.Size = new System.Drawing.Size(69, 25);
            this.btnKeyAssignEdit.TabIndex = 283;
            this.btnKeyAssignEdit.Text = "編集(&E)...";
            this.btnKeyAssignEdit.UseVisualStyleBackColor = true;
            this.btnKeyAssignEdit.Click += new System.EventHandler(this.btnKeyAssignEdit_Click);
            // 
            // lvKeyAssign
            // 
            this.lvKeyAssign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvKeyAssign.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvKeyAssign.ContextMenuStrip = this.contextMenuStripKeyEdit;
            this.lvKeyAssign.FullRowSelect = true;
            this.lvKeyAssign.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvKeyAssign.HideSelection = false;
            this.lvKeyAssign.Location = new System.Drawing.Point(13, ITEM_HEIGHT);
            this.lvKeyAssign.MultiSelect = false;
            this.lvKeyAssign.Name = "lvKeyAssign";
            this.lvKeyAssign.ShowItemToolTips = true;
            this.lvKeyAssign.Size = new System.Drawing.Size(347, 139);
            this.lvKeyAssign.TabIndex = 282;
            this.lvKeyAssign.UseCompatibleStateImageBehavior = false;
            this.lvKeyAssign.View = System.Windows.Forms.View.Details;
            this.lvKeyAssign.SelectedIndexChanged += new System.EventHandler(this.lvKeyAssign_SelectedIndexChanged);
            this.lvKeyAssign.DoubleClick += new System.EventHandler(this.lvKeyAssign_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "機能";
            this.columnHeader1.Width = 206;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "キー";
            this.columnHeader2.Width = 102;
            // 
            // contextMenuStripKeyEdit
            // 
            this.contextMenuStripKeyEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemKeyEdit});
            this.contextMenuStripKeyEdit.Name = "contextMenuStripKeyEdit";
            this.contextMenuStripKeyEdit.Size = new System.Drawing.Size(127, 26);
            // 
            // MenuItemKeyEdit
            // 
            this.MenuItemKeyEdit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MenuItemKeyEdit.Name = "MenuItemKeyEdit";
            this.MenuItemKeyEdit.Size = new System.Drawing.Size(126, 22);
            this.MenuItemKeyEdit.Text = "編集(&E)...";
            this.MenuItemKeyEdit.Click += new System.EventHandler(this.MenuItemKeyEdit_Click);
            // 
            // tabProgram
            // 
            this.tabProgram.Controls.Add(this.groupBox24);
            this.tabProgram.Controls.Add(this.groupBox10);
            this.tabProgram.Controls.Add(this.groupBox5);
            this.tabProgram.Location = new System.Drawing.Point(4, 22);
            this.tabProgram.Name = "tabProgram";
            this.tabProgram.Padding = new System.Windows.Forms.Padding(3);
            this.tabProgram.Size = new System.Drawing.Size(609, 344);
            this.tabProgram.TabIndex = 3;
            this.tabProgram.Text = "プログラム";
            this.tabProgram.UseVisualStyleBackColor = true;
            // 
            // groupBox24
            // 
            this.groupBox24.Controls.Add(this.checkBoxLikeProgramMatch);
            this.groupBox24.Location = new System.Drawing.Point(280, 275);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(313, 48);
            this.groupBox24.TabIndex = 307;
            this.groupBox24.TabStop = false;
            this.groupBox24.Text = "類似プログラム";
            // 
            // checkBoxLikeProgramMatch
            // 
            this.checkBoxLikeProgramMatch.AutoSize = true;
            this.checkBoxLikeProgramMatch.Location = new System.Drawing.Point(14, 20);
            this.checkBoxLikeProgramMatch.Name = "checkBoxLikeProgramMatch";
            this.checkBoxLikeProgramMatch.Size = new System.Drawing.Size(242, 16);
            this.checkBoxLikeProgramMatch.TabIndex = 308;
            this.checkBoxLikeProgramMatch.Text = "ファイル名が一致するプログラムも対象とする(&L)";
            this.checkBoxLikeProgramMatch.UseVisualStyleBackColor = true;
            this.checkBoxLikeProgramMatch.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.checkNoProgramRegist);
            this.groupBox10.Controls.Add(this.checkInitGetUrl);
            this.groupBox10.Location = new System.Drawing.Point(16, 275);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(252, 48);
            this.groupBox10.TabIndex = 305;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "初回登録時";
            // 
            // checkNoProgramRegist
            // 
            this.checkNoProgramRegist.AutoSize = true;
            this.checkNoProgramRegist.Location = new System.Drawing.Point(127, 20);
            this.checkNoProgramRegist.Name = "checkNoProgramRegist";
            this.checkNoProgramRegist.Size = new System.Drawing.Size(80, 16);
            this.checkNoProgramRegist.TabIndex = 306;
            this.checkNoProgramRegist.Text = "常に無効(&I)";
            this.checkNoProgramRegist.UseVisualStyleBackColor = true;
            this.checkNoProgramRegist.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // checkInitGetUrl
            // 
            this.checkInitGetUrl.AutoSize = true;
            this.checkInitGetUrl.Location = new System.Drawing.Point(14, 20);
            this.checkInitGetUrl.Name = "checkInitGetUrl";
            this.checkInitGetUrl.Size = new System.Drawing.Size(86, 16);
            this.checkInitGetUrl.TabIndex = 305;
            this.checkInitGetUrl.Text = "URL取得(&U)";
            this.checkInitGetUrl.UseVisualStyleBackColor = true;
            this.checkInitGetUrl.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.txtProgramStatus);
            this.groupBox5.Controls.Add(this.btnProgramDel);
            this.groupBox5.Controls.Add(this.btnProgramEdit);
            this.groupBox5.Controls.Add(this.lvProgramSetting);
            this.groupBox5.Location = new System.Drawing.Point(16, 16);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(577, 243);
            this.groupBox5.TabIndex = 300;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "プログラム別設定(&P)";
            // 
            // txtProgramStatus
            // 
            this.txtProgramStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProgramStatus.Location = new System.Drawing.Point(14, 197);
            this.txtProgramStatus.Name = "txtProgramStatus";
            this.txtProgramStatus.ReadOnly = true;
            this.txtProgramStatus.Size = new System.Drawing.Size(358, 19);
            this.txtProgramStatus.TabIndex = 302;
            this.txtProgramStatus.TabStop = false;
            // 
            // btnProgramDel
            // 
            this.btnProgramDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProgramDel.Location = new System.Drawing.Point(469, 204);
            this.btnProgramDel.Name = "btnProgramDel";
            this.btnProgramDel.Size = new System.Drawing.Size(94, 25);
            this.btnProgramDel.TabIndex = 304;
            this.btnProgramDel.Text = "登録取消(&D)";
            this.btnProgramDel.UseVisualStyleBackColor = true;
            this.btnProgramDel.Click += new System.EventHandler(this.btnProgramDel_Click);
            // 
            // btnProgramEdit
            // 
            this.btnProgramEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProgramEdit.Location = new System.Drawing.Point(394, 204);
            this.btnProgramEdit.Name = "btnProgramEdit";
            this.btnProgramEdit.Size = new System.Drawing.Size(69, 25);
            this.btnProgramEdit.TabIndex = 303;
            this.btnProgramEdit.Text = "設定(&E)...";
            this.btnProgramEdit.UseVisualStyleBackColor = true;
            this.btnProgramEdit.Click += new System.EventHandler(this.btnProgramEdit_Click);
            // 
            // lvProgramSetting
            // 
            this.lvProgramSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvProgramSetting.ContextMenuStrip = this.contextMenuStripEdit;
            this.lvProgramSetting.FullRowSelect = true;
            this.lvProgramSetting.HideSelection = false;
            this.lvProgramSetting.Location = new System.Drawing.Point(14, 31);
            this.lvProgramSetting.Name = "lvProgramSetting";
            this.lvProgramSetting.ShowItemToolTips = true;
            this.lvProgramSetting.Size = new System.Drawing.Size(549, 160);
            this.lvProgramSetting.TabIndex = 301;
            this.lvProgramSetting.UseCompatibleStateImageBehavior = false;
            this.lvProgramSetting.View = System.Windows.Forms.View.Details;
            this.lvProgramSetting.VirtualMode = true;
            this.lvProgramSetting.DoubleClick += new System.EventHandler(this.btnProgramEdit_Click);
            this.lvProgramSetting.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvProgramSetting_MouseUp);
            this.lvProgramSetting.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvProgramSetting_ColumnClick);
            this.lvProgramSetting.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvProgramSetting_RetrieveVirtualItem);
            this.lvProgramSetting.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvProgramSetting_KeyUp);
            // 
            // contextMenuStripEdit
            // 
            this.contextMenuStripEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemEdit,
            this.MenuItemDelete,
            this.toolStripMenuItem4,
            this.MenuItemInit});
            this.contextMenuStripEdit.Name = "contextMenuStrip1";
            this.contextMenuStripEdit.Size = new System.Drawing.Size(274, 76);
            // 
            // MenuItemEdit
            // 
            this.MenuItemEdit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MenuItemEdit.Name = "MenuItemEdit";
            this.MenuItemEdit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemEdit.Text = "設定(&E)...";
            this.MenuItemEdit.Click += new System.EventHandler(this.btnProgramEdit_Click);
            // 
            // MenuItemDelete
            // 
            this.MenuItemDelete.Name = "MenuItemDelete";
            this.MenuItemDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.MenuItemDelete.Size = new System.Drawing.Size(273, 22);
            this.MenuItemDelete.Text = "登録取消(&D)";
            this.MenuItemDelete.Click += new System.EventHandler(this.btnProgramDel_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemInit
            // 
            this.MenuItemInit.Name = "MenuItemInit";
            this.MenuItemInit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemInit.Text = "リストの幅・並び順を初期に戻す(&L)";
            this.MenuItemInit.Click += new System.EventHandler(this.MenuItemInit_Click);
            // 
            // tabHistory
            // 
            this.tabHistory.Controls.Add(this.groupBox6);
            this.tabHistory.Location = new System.Drawing.Point(4, 22);
            this.tabHistory.Name = "tabHistory";
            this.tabHistory.Padding = new System.Windows.Forms.Padding(3);
            this.tabHistory.Size = new System.Drawing.Size(609, 344);
            this.tabHistory.TabIndex = 4;
            this.tabHistory.Text = "履歴";
            this.tabHistory.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnLoadHistory);
            this.groupBox6.Controls.Add(this.btnSaveHistory);
            this.groupBox6.Controls.Add(this.txtHistoryStatus);
            this.groupBox6.Controls.Add(this.btnFilterList);
            this.groupBox6.Controls.Add(this.txtFilterWord);
            this.groupBox6.Controls.Add(this.cbFilterColumn);
            this.groupBox6.Controls.Add(this.btnDeleteHistory);
            this.groupBox6.Controls.Add(this.lvFolderHistory);
            this.groupBox6.Location = new System.Drawing.Point(16, 16);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(577, 307);
            this.groupBox6.TabIndex = 400;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "フォルダ履歴(&H)";
            // 
            // btnLoadHistory
            // 
            this.btnLoadHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnLoadHistory.Location = new System.Drawing.Point(89, 272);
            this.btnLoadHistory.Name = "btnLoadHistory";
            this.btnLoadHistory.Size = new System.Drawing.Size(69, 25);
            this.btnLoadHistory.TabIndex = 421;
            this.btnLoadHistory.Text = "読込(&L)...";
            this.btnLoadHistory.UseVisualStyleBackColor = true;
            this.btnLoadHistory.Click += new System.EventHandler(this.btnLoadHistory_Click);
            // 
            // btnSaveHistory
            // 
            this.btnSaveHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSaveHistory.Location = new System.Drawing.Point(14, 272);
            this.btnSaveHistory.Name = "btnSaveHistory";
            this.btnSaveHistory.Size = new System.Drawing.Size(69, 25);
            this.btnSaveHistory.TabIndex = 420;
            this.btnSaveHistory.Text = "保存(&S)...";
            this.btnSaveHistory.UseVisualStyleBackColor = true;
            this.btnSaveHistory.Click += new System.EventHandler(this.btnSaveHistory_Click);
            // 
            // txtHistoryStatus
            // 
            this.txtHistoryStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtHistoryStatus.Location = new System.Drawing.Point(14, 245);
            this.txtHistoryStatus.Name = "txtHistoryStatus";
            this.txtHistoryStatus.ReadOnly = true;
            this.txtHistoryStatus.Size = new System.Drawing.Size(474, 19);
            this.txtHistoryStatus.TabIndex = 407;
            this.txtHistoryStatus.TabStop = false;
            // 
            // btnFilterList
            // 
            this.btnFilterList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFilterList.Location = new System.Drawing.Point(494, 24);
            this.btnFilterList.Name = "btnFilterList";
            this.btnFilterList.Size = new System.Drawing.Size(69, 25);
            this.btnFilterList.TabIndex = 403;
            this.btnFilterList.Text = "抽出(&F)";
            this.btnFilterList.UseVisualStyleBackColor = true;
            this.btnFilterList.Click += new System.EventHandler(this.BtnFilterList_Click);
            // 
            // txtFilterWord
            // 
            this.txtFilterWord.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilterWord.Location = new System.Drawing.Point(156, 27);
            this.txtFilterWord.MaxLength = 1024;
            this.txtFilterWord.Name = "txtFilterWord";
            this.txtFilterWord.Size = new System.Drawing.Size(332, 19);
            this.txtFilterWord.TabIndex = 402;
            this.txtFilterWord.Leave += new System.EventHandler(this.txtFilterWord_Leave);
            this.txtFilterWord.Enter += new System.EventHandler(this.txtFilterWord_Enter);
            // 
            // cbFilterColumn
            // 
            this.cbFilterColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterColumn.FormattingEnabled = true;
            this.cbFilterColumn.Location = new System.Drawing.Point(14, 27);
            this.cbFilterColumn.Name = "cbFilterColumn";
            this.cbFilterColumn.Size = new System.Drawing.Size(136, 20);
            this.cbFilterColumn.TabIndex = 401;
            // 
            // btnDeleteHistory
            // 
            this.btnDeleteHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteHistory.Location = new System.Drawing.Point(494, 245);
            this.btnDeleteHistory.Name = "btnDeleteHistory";
            this.btnDeleteHistory.Size = new System.Drawing.Size(69, 25);
            this.btnDeleteHistory.TabIndex = 410;
            this.btnDeleteHistory.Text = "削除(&D)";
            this.btnDeleteHistory.UseVisualStyleBackColor = true;
            this.btnDeleteHistory.Click += new System.EventHandler(this.btnDeleteHistory_Click);
            // 
            // lvFolderHistory
            // 
            this.lvFolderHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFolderHistory.ContextMenuStrip = this.contextMenuStripHistory;
            this.lvFolderHistory.HideSelection = false;
            this.lvFolderHistory.Location = new System.Drawing.Point(14, 59);
            this.lvFolderHistory.Name = "lvFolderHistory";
            this.lvFolderHistory.ShowItemToolTips = true;
            this.lvFolderHistory.Size = new System.Drawing.Size(549, 180);
            this.lvFolderHistory.TabIndex = 404;
            this.lvFolderHistory.UseCompatibleStateImageBehavior = false;
            this.lvFolderHistory.View = System.Windows.Forms.View.Details;
            this.lvFolderHistory.VirtualMode = true;
            this.lvFolderHistory.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvFolderHistory_MouseUp);
            this.lvFolderHistory.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvFolderHistory_ColumnClick);
            this.lvFolderHistory.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvFolderHistory_RetrieveVirtualItem);
            this.lvFolderHistory.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvFolderHistory_KeyUp);
            // 
            // contextMenuStripHistory
            // 
            this.contextMenuStripHistory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemDeleteHistory,
            this.toolStripMenuItem5,
            this.MenuItemHistoryInit});
            this.contextMenuStripHistory.Name = "contextMenuStrip1";
            this.contextMenuStripHistory.Size = new System.Drawing.Size(274, 54);
            // 
            // MenuItemDeleteHistory
            // 
            this.MenuItemDeleteHistory.Name = "MenuItemDeleteHistory";
            this.MenuItemDeleteHistory.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.MenuItemDeleteHistory.Size = new System.Drawing.Size(273, 22);
            this.MenuItemDeleteHistory.Text = "削除(&D)";
            this.MenuItemDeleteHistory.Click += new System.EventHandler(this.MenuItemDeleteHistory_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemHistoryInit
            // 
            this.MenuItemHistoryInit.Name = "MenuItemHistoryInit";
            this.MenuItemHistoryInit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemHistoryInit.Text = "リストの幅・並び順を初期に戻す(&L)";
            this.MenuItemHistoryInit.Click += new System.EventHandler(this.MenuItemHistoryInit_Click);
            // 
            // tabFavoriteFolder
            // 
            this.tabFavoriteFolder.Controls.Add(this.groupBox9);
            this.tabFavoriteFolder.Controls.Add(this.groupBox8);
            this.tabFavoriteFolder.Location = new System.Drawing.Point(4, 22);
            this.tabFavoriteFolder.Name = "tabFavoriteFolder";
            this.tabFavoriteFolder.Padding = new System.Windows.Forms.Padding(3);
            this.tabFavoriteFolder.Size = new System.Drawing.Size(609, 344);
            this.tabFavoriteFolder.TabIndex = 5;
            this.tabFavoriteFolder.Text = "お気に入り";
            this.tabFavoriteFolder.UseVisualStyleBackColor = true;
            // 
            // groupBox9
            // 
            this.groupBox9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox9.Controls.Add(this.btnFavoriteDel);
            this.groupBox9.Controls.Add(this.btnFavoriteEdit);
            this.groupBox9.Controls.Add(this.btnFavoriteAdd);
            this.groupBox9.Controls.Add(this.btnFavoriteDown);
            this.groupBox9.Controls.Add(this.btnFavoriteUp);
            this.groupBox9.Controls.Add(this.lvFavoriteFolderList);
            this.groupBox9.Location = new System.Drawing.Point(16, 16);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(577, 220);
            this.groupBox9.TabIndex = 500;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "お気に入りフォルダ(&F)";
            // 
            // btnFavoriteDel
            // 
            this.btnFavoriteDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFavoriteDel.Location = new System.Drawing.Point(445, 185);
            this.btnFavoriteDel.Name = "btnFavoriteDel";
            this.btnFavoriteDel.Size = new System.Drawing.Size(72, 25);
            this.btnFavoriteDel.TabIndex = 512;
            this.btnFavoriteDel.Text = "削除(&I)";
            this.btnFavoriteDel.UseVisualStyleBackColor = true;
            this.btnFavoriteDel.Click += new System.EventHandler(this.btnFavoriteDel_Click);
            // 
            // btnFavoriteEdit
            // 
            this.btnFavoriteEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFavoriteEdit.Location = new System.Drawing.Point(367, 185);
            this.btnFavoriteEdit.Name = "btnFavoriteEdit";
            this.btnFavoriteEdit.Size = new System.Drawing.Size(72, 25);
            this.btnFavoriteEdit.TabIndex = 511;
            this.btnFavoriteEdit.Text = "編集(&E)...";
            this.btnFavoriteEdit.UseVisualStyleBackColor = true;
            this.btnFavoriteEdit.Click += new System.EventHandler(this.btnFavoriteEdit_Click);
            // 
            // btnFavoriteAdd
            // 
            this.btnFavoriteAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFavoriteAdd.Location = new System.Drawing.Point(289, 185);
            this.btnFavoriteAdd.Name = "btnFavoriteAdd";
            this.btnFavoriteAdd.Size = new System.Drawing.Size(72, 25);
            this.btnFavoriteAdd.TabIndex = 510;
            this.btnFavoriteAdd.Text = "追加(&O)...";
            this.btnFavoriteAdd.UseVisualStyleBackColor = true;
            this.btnFavoriteAdd.Click += new System.EventHandler(this.btnFavoriteAdd_Click);
            // 
            // btnFavoriteDown
            // 
            this.btnFavoriteDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnFavoriteDown.Location = new System.Drawing.Point(523, 114);
            this.btnFavoriteDown.Name = "btnFavoriteDown";
            this.btnFavoriteDown.Size = new System.Drawing.Size(48, 25);
            this.btnFavoriteDown.TabIndex = 509;
            this.btnFavoriteDown.Text = "下(&D)";
            this.btnFavoriteDown.UseVisualStyleBackColor = true;
            this.btnFavoriteDown.Click += new System.EventHandler(this.btnFavoriteDown_Click);
            // 
            // btnFavoriteUp
            // 
            this.btnFavoriteUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnFavoriteUp.Location = new System.Drawing.Point(523, 83);
            this.btnFavoriteUp.Name = "btnFavoriteUp";
            this.btnFavoriteUp.Size = new System.Drawing.Size(48, 25);
            this.btnFavoriteUp.TabIndex = 508;
            this.btnFavoriteUp.Text = "上(&U)";
            this.btnFavoriteUp.UseVisualStyleBackColor = true;
            this.btnFavoriteUp.Click += new System.EventHandler(this.btnFavoriteUp_Click);
            // 
            // lvFavoriteFolderList
            // 
            this.lvFavoriteFolderList.AllowDrop = true;
            this.lvFavoriteFolderList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFavoriteFolderList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFolderPath,
            this.columnHeaderName,
            this.columnHeaderProgramPath});
            this.lvFavoriteFolderList.ContextMenuStrip = this.contextMenuStripFavorite;
            this.lvFavoriteFolderList.FullRowSelect = true;
            this.lvFavoriteFolderList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFavoriteFolderList.HideSelection = false;
            this.lvFavoriteFolderList.Location = new System.Drawing.Point(12, 22);
            this.lvFavoriteFolderList.Name = "lvFavoriteFolderList";
            this.lvFavoriteFolderList.ShowItemToolTips = true;
            this.lvFavoriteFolderList.Size = new System.Drawing.Size(505, 154);
            this.lvFavoriteFolderList.TabIndex = 501;
            this.lvFavoriteFolderList.UseCompatibleStateImageBehavior = false;
            this.lvFavoriteFolderList.View = System.Windows.Forms.View.Details;
            this.lvFavoriteFolderList.SelectedIndexChanged += new System.EventHandler(this.lvFavoriteFolderList_SelectedIndexChanged);
            this.lvFavoriteFolderList.DoubleClick += new System.EventHandler(this.lvFavoriteFolderList_DoubleClick);
            this.lvFavoriteFolderList.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvFavoriteFolderList_DragDrop);
            this.lvFavoriteFolderList.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvFavoriteFolderList_DragEnter);
            // 
            // columnHeaderFolderPath
            // 
            this.columnHeaderFolderPath.Text = "フォルダ";
            this.columnHeaderFolderPath.Width = 150;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "名称";
            this.columnHeaderName.Width = 120;
            // 
            // columnHeaderProgramPath
            // 
            this.columnHeaderProgramPath.Text = "プログラム";
            this.columnHeaderProgramPath.Width = 150;
            // 
            // contextMenuStripFavorite
            // 
            this.contextMenuStripFavorite.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFavoriteUp,
            this.MenuItemFavoriteDown,
            this.toolStripSeparator1,
            this.MenuItemFavoriteAdd,
            this.MenuItemFavoriteEdit,
            this.MenuItemFavoriteDel,
            this.toolStripMenuItem1,
            this.MenuItemFavoriteInit});
            this.contextMenuStripFavorite.Name = "contextMenuStripFavorite";
            this.contextMenuStripFavorite.Size = new System.Drawing.Size(274, 148);
            // 
            // MenuItemFavoriteUp
            // 
            this.MenuItemFavoriteUp.Name = "MenuItemFavoriteUp";
            this.MenuItemFavoriteUp.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFavoriteUp.Text = "上(&U)";
            this.MenuItemFavoriteUp.Click += new System.EventHandler(this.MenuItemFavoriteUp_Click);
            // 
            // MenuItemFavoriteDown
            // 
            this.MenuItemFavoriteDown.Name = "MenuItemFavoriteDown";
            this.MenuItemFavoriteDown.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFavoriteDown.Text = "下(&D)";
            this.MenuItemFavoriteDown.Click += new System.EventHandler(this.MenuItemFavoriteDown_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemFavoriteAdd
            // 
            this.MenuItemFavoriteAdd.Name = "MenuItemFavoriteAdd";
            this.MenuItemFavoriteAdd.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFavoriteAdd.Text = "追加(&A)...";
            this.MenuItemFavoriteAdd.Click += new System.EventHandler(this.MenuItemFavoriteAdd_Click);
            // 
            // MenuItemFavoriteEdit
            // 
            this.MenuItemFavoriteEdit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MenuItemFavoriteEdit.Name = "MenuItemFavoriteEdit";
            this.MenuItemFavoriteEdit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFavoriteEdit.Text = "編集(&E)...";
            this.MenuItemFavoriteEdit.Click += new System.EventHandler(this.MenuItemFavoriteEdit_Click);
            // 
            // MenuItemFavoriteDel
            // 
            this.MenuItemFavoriteDel.Name = "MenuItemFavoriteDel";
            this.MenuItemFavoriteDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.MenuItemFavoriteDel.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFavoriteDel.Text = "削除(&I)";
            this.MenuItemFavoriteDel.Click += new System.EventHandler(this.MenuItemFavoriteDel_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemFavoriteInit
            // 
            this.MenuItemFavoriteInit.Name = "MenuItemFavoriteInit";
            this.MenuItemFavoriteInit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemFavoriteInit.Text = "リストの幅・並び順を初期に戻す(&L)";
            this.MenuItemFavoriteInit.Click += new System.EventHandler(this.MenuItemFavoriteInit_Click);
            // 
            // groupBox8
            // 
            this.groupBox8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox8.Controls.Add(this.radioButtonFavariteNone);
            this.groupBox8.Controls.Add(this.radioButtonFavariteZero);
            this.groupBox8.Controls.Add(this.radioButtonFavariteLast);
            this.groupBox8.Controls.Add(this.radioButtonFavariteFirst);
            this.groupBox8.Location = new System.Drawing.Point(16, 246);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(255, 77);
            this.groupBox8.TabIndex = 531;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "フォルダリストウィンドウ表示";
            // 
            // radioButtonFavariteNone
            // 
            this.radioButtonFavariteNone.AutoSize = true;
            this.radioButtonFavariteNone.Location = new System.Drawing.Point(136, 44);
            this.radioButtonFavariteNone.Name = "radioButtonFavariteNone";
            this.radioButtonFavariteNone.Size = new System.Drawing.Size(92, 16);
            this.radioButtonFavariteNone.TabIndex = 535;
            this.radioButtonFavariteNone.Text = "表示しない(&N)";
            this.radioButtonFavariteNone.UseVisualStyleBackColor = true;
            this.radioButtonFavariteNone.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioButtonFavariteZero
            // 
            this.radioButtonFavariteZero.AutoSize = true;
            this.radioButtonFavariteZero.Location = new System.Drawing.Point(12, 44);
            this.radioButtonFavariteZero.Name = "radioButtonFavariteZero";
            this.radioButtonFavariteZero.Size = new System.Drawing.Size(113, 16);
            this.radioButtonFavariteZero.TabIndex = 534;
            this.radioButtonFavariteZero.Text = "0件時のみ表示(&Z)";
            this.radioButtonFavariteZero.UseVisualStyleBackColor = true;
            this.radioButtonFavariteZero.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioButtonFavariteLast
            // 
            this.radioButtonFavariteLast.AutoSize = true;
            this.radioButtonFavariteLast.Location = new System.Drawing.Point(136, 22);
            this.radioButtonFavariteLast.Name = "radioButtonFavariteLast";
            this.radioButtonFavariteLast.Size = new System.Drawing.Size(94, 16);
            this.radioButtonFavariteLast.TabIndex = 533;
            this.radioButtonFavariteLast.Text = "末尾に表示(&L)";
            this.radioButtonFavariteLast.UseVisualStyleBackColor = true;
            this.radioButtonFavariteLast.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioButtonFavariteFirst
            // 
            this.radioButtonFavariteFirst.AutoSize = true;
            this.radioButtonFavariteFirst.Location = new System.Drawing.Point(12, 22);
            this.radioButtonFavariteFirst.Name = "radioButtonFavariteFirst";
            this.radioButtonFavariteFirst.Size = new System.Drawing.Size(95, 16);
            this.radioButtonFavariteFirst.TabIndex = 532;
            this.radioButtonFavariteFirst.Text = "先頭に表示(&T)";
            this.radioButtonFavariteFirst.UseVisualStyleBackColor = true;
            this.radioButtonFavariteFirst.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // tabUrlRule
            // 
            this.tabUrlRule.Controls.Add(this.groupBox25);
            this.tabUrlRule.Controls.Add(this.groupBox15);
            this.tabUrlRule.Location = new System.Drawing.Point(4, 22);
            this.tabUrlRule.Name = "tabUrlRule";
            this.tabUrlRule.Padding = new System.Windows.Forms.Padding(3);
            this.tabUrlRule.Size = new System.Drawing.Size(609, 344);
            this.tabUrlRule.TabIndex = 9;
            this.tabUrlRule.Text = "URL";
            this.tabUrlRule.UseVisualStyleBackColor = true;
            // 
            // groupBox25
            // 
            this.groupBox25.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox25.Controls.Add(this.lblUrlSearchLevelMiddle);
            this.groupBox25.Controls.Add(this.lblUrlSearchLevelMax);
            this.groupBox25.Controls.Add(this.lblUrlSearchLevelMin);
            this.groupBox25.Controls.Add(this.txtUrlSearchLevel);
            this.groupBox25.Controls.Add(this.trackBarUrlSearchLevel);
            this.groupBox25.Location = new System.Drawing.Point(16, 16);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(577, 79);
            this.groupBox25.TabIndex = 550;
            this.groupBox25.TabStop = false;
            this.groupBox25.Text = "URL検索レベル(&L)";
            // 
            // lblUrlSearchLevelMiddle
            // 
            this.lblUrlSearchLevelMiddle.AutoSize = true;
            this.lblUrlSearchLevelMiddle.BackColor = System.Drawing.Color.Transparent;
            this.lblUrlSearchLevelMiddle.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUrlSearchLevelMiddle.Location = new System.Drawing.Point(59, 52);
            this.lblUrlSearchLevelMiddle.Name = "lblUrlSearchLevelMiddle";
            this.lblUrlSearchLevelMiddle.Size = new System.Drawing.Size(16, TAB_INFO_INDEX);
            this.lblUrlSearchLevelMiddle.TabIndex = 642;
            this.lblUrlSearchLevelMiddle.Text = "中";
            // 
            // lblUrlSearchLevelMax
            // 
            this.lblUrlSearchLevelMax.AutoSize = true;
            this.lblUrlSearchLevelMax.BackColor = System.Drawing.Color.Transparent;
            this.lblUrlSearchLevelMax.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUrlSearchLevelMax.Location = new System.Drawing.Point(99, 52);
            this.lblUrlSearchLevelMax.Name = "lblUrlSearchLevelMax";
            this.lblUrlSearchLevelMax.Size = new System.Drawing.Size(16, TAB_INFO_INDEX);
            this.lblUrlSearchLevelMax.TabIndex = 641;
            this.lblUrlSearchLevelMax.Text = "大";
            // 
            // lblUrlSearchLevelMin
            // 
            this.lblUrlSearchLevelMin.AutoSize = true;
            this.lblUrlSearchLevelMin.BackColor = System.Drawing.Color.Transparent;
            this.lblUrlSearchLevelMin.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUrlSearchLevelMin.Location = new System.Drawing.Point(19, 52);
            this.lblUrlSearchLevelMin.Name = "lblUrlSearchLevelMin";
            this.lblUrlSearchLevelMin.Size = new System.Drawing.Size(16, TAB_INFO_INDEX);
            this.lblUrlSearchLevelMin.TabIndex = 640;
            this.lblUrlSearchLevelMin.Text = "小";
            // 
            // txtUrlSearchLevel
            // 
            this.txtUrlSearchLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrlSearchLevel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtUrlSearchLevel.Location = new System.Drawing.Point(133, 36);
            this.txtUrlSearchLevel.Name = "txtUrlSearchLevel";
            this.txtUrlSearchLevel.ReadOnly = true;
            this.txtUrlSearchLevel.Size = new System.Drawing.Size(428, 12);
            this.txtUrlSearchLevel.TabIndex = 552;
            this.txtUrlSearchLevel.TabStop = false;
            // 
            // trackBarUrlSearchLevel
            // 
            this.trackBarUrlSearchLevel.LargeChange = 1;
            this.trackBarUrlSearchLevel.Location = new System.Drawing.Point(12, 23);
            this.trackBarUrlSearchLevel.Maximum = 2;
            this.trackBarUrlSearchLevel.Name = "trackBarUrlSearchLevel";
            this.trackBarUrlSearchLevel.Size = new System.Drawing.Size(107, 45);
            this.trackBarUrlSearchLevel.TabIndex = 551;
            this.trackBarUrlSearchLevel.Value = 1;
            this.trackBarUrlSearchLevel.ValueChanged += new System.EventHandler(this.trackBarUrlSearchLevel_ValueChanged);
            // 
            // groupBox15
            // 
            this.groupBox15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox15.Controls.Add(this.checkBoxUrlRuleCheck);
            this.groupBox15.Controls.Add(this.btnUrlRuleDel);
            this.groupBox15.Controls.Add(this.btnUrlRuleEdit);
            this.groupBox15.Controls.Add(this.btnUrlRuleAdd);
            this.groupBox15.Controls.Add(this.btnUrlRuleDown);
            this.groupBox15.Controls.Add(this.btnUrlRuleUp);
            this.groupBox15.Controls.Add(this.lvUrlRule);
            this.groupBox15.Location = new System.Drawing.Point(16, 101);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(577, 225);
            this.groupBox15.TabIndex = 560;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "URLルール";
            // 
            // checkBoxUrlRuleCheck
            // 
            this.checkBoxUrlRuleCheck.AutoSize = true;
            this.checkBoxUrlRuleCheck.Location = new System.Drawing.Point(12, 25);
            this.checkBoxUrlRuleCheck.Name = "checkBoxUrlRuleCheck";
            this.checkBoxUrlRuleCheck.Size = new System.Drawing.Size(143, 16);
            this.checkBoxUrlRuleCheck.TabIndex = 561;
            this.checkBoxUrlRuleCheck.Text = "URLルールを利用する(&T)";
            this.checkBoxUrlRuleCheck.UseVisualStyleBackColor = true;
            this.checkBoxUrlRuleCheck.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // btnUrlRuleDel
            // 
            this.btnUrlRuleDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUrlRuleDel.Location = new System.Drawing.Point(445, 190);
            this.btnUrlRuleDel.Name = "btnUrlRuleDel";
            this.btnUrlRuleDel.Size = new System.Drawing.Size(72, 25);
            this.btnUrlRuleDel.TabIndex = 569;
            this.btnUrlRuleDel.Text = "削除(&I)";
            this.btnUrlRuleDel.UseVisualStyleBackColor = true;
            this.btnUrlRuleDel.Click += new System.EventHandler(this.btnUrlRuleDel_Click);
            // 
            // btnUrlRuleEdit
            // 
            this.btnUrlRuleEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUrlRuleEdit.Location = new System.Drawing.Point(367, 190);
            this.btnUrlRuleEdit.Name = "btnUrlRuleEdit";
            this.btnUrlRuleEdit.Size = new System.Drawing.Size(72, 25);
            this.btnUrlRuleEdit.TabIndex = 568;
            this.btnUrlRuleEdit.Text = "編集(&E)...";
            this.btnUrlRuleEdit.UseVisualStyleBackColor = true;
            this.btnUrlRuleEdit.Click += new System.EventHandler(this.btnUrlRuleEdit_Click);
            // 
            // btnUrlRuleAdd
            // 
            this.btnUrlRuleAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUrlRuleAdd.Location = new System.Drawing.Point(289, 190);
            this.btnUrlRuleAdd.Name = "btnUrlRuleAdd";
            this.btnUrlRuleAdd.Size = new System.Drawing.Size(72, 25);
            this.btnUrlRuleAdd.TabIndex = 567;
            this.btnUrlRuleAdd.Text = "追加(&R)...";
            this.btnUrlRuleAdd.UseVisualStyleBackColor = true;
            this.btnUrlRuleAdd.Click += new System.EventHandler(this.btnUrlRuleAdd_Click);
            // 
            // btnUrlRuleDown
            // 
            this.btnUrlRuleDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnUrlRuleDown.Location = new System.Drawing.Point(523, 132);
            this.btnUrlRuleDown.Name = "btnUrlRuleDown";
            this.btnUrlRuleDown.Size = new System.Drawing.Size(48, 25);
            this.btnUrlRuleDown.TabIndex = 565;
            this.btnUrlRuleDown.Text = "下(&D)";
            this.btnUrlRuleDown.UseVisualStyleBackColor = true;
            this.btnUrlRuleDown.Click += new System.EventHandler(this.btnUrlRuleDown_Click);
            // 
            // btnUrlRuleUp
            // 
            this.btnUrlRuleUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.btnUrlRuleUp.Location = new System.Drawing.Point(523, 101);
            this.btnUrlRuleUp.Name = "btnUrlRuleUp";
            this.btnUrlRuleUp.Size = new System.Drawing.Size(48, 25);
            this.btnUrlRuleUp.TabIndex = 564;
            this.btnUrlRuleUp.Text = "上(&U)";
            this.btnUrlRuleUp.UseVisualStyleBackColor = true;
            this.btnUrlRuleUp.Click += new System.EventHandler(this.btnUrlRuleUp_Click);
            // 
            // lvUrlRule
            // 
            this.lvUrlRule.AllowDrop = true;
            this.lvUrlRule.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvUrlRule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUrlRuleName,
            this.chUrlRule,
            this.chUrlRuleType,
            this.chUrlRuleUpper});
            this.lvUrlRule.ContextMenuStrip = this.contextMenuStripUrlRule;
            this.lvUrlRule.FullRowSelect = true;
            this.lvUrlRule.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUrlRule.HideSelection = false;
            this.lvUrlRule.Location = new System.Drawing.Point(12, 51);
            this.lvUrlRule.Name = "lvUrlRule";
            this.lvUrlRule.ShowItemToolTips = true;
            this.lvUrlRule.Size = new System.Drawing.Size(505, 133);
            this.lvUrlRule.TabIndex = 562;
            this.lvUrlRule.UseCompatibleStateImageBehavior = false;
            this.lvUrlRule.View = System.Windows.Forms.View.Details;
            this.lvUrlRule.SelectedIndexChanged += new System.EventHandler(this.lvUrlRule_SelectedIndexChanged);
            this.lvUrlRule.DoubleClick += new System.EventHandler(this.lvUrlRule_DoubleClick);
            // 
            // chUrlRuleName
            // 
            this.chUrlRuleName.Text = "ルール名";
            this.chUrlRuleName.Width = 100;
            // 
            // chUrlRule
            // 
            this.chUrlRule.Text = "URLルール";
            this.chUrlRule.Width = 170;
            // 
            // chUrlRuleType
            // 
            this.chUrlRuleType.Text = "適用方法";
            this.chUrlRuleType.Width = 90;
            // 
            // chUrlRuleUpper
            // 
            this.chUrlRuleUpper.Text = "大／小文字";
            this.chUrlRuleUpper.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chUrlRuleUpper.Width = 80;
            // 
            // contextMenuStripUrlRule
            // 
            this.contextMenuStripUrlRule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemUrlRuleUp,
            this.MenuItemUrlRuleDown,
            this.toolStripSeparator2,
            this.MenuItemUrlRuleAdd,
            this.MenuItemUrlRuleEdit,
            this.MenuItemUrlRuleDel,
            this.toolStripMenuItem2,
            this.MenuItemUrlRuleInit});
            this.contextMenuStripUrlRule.Name = "contextMenuStripFavorite";
            this.contextMenuStripUrlRule.Size = new System.Drawing.Size(274, 148);
            // 
            // MenuItemUrlRuleUp
            // 
            this.MenuItemUrlRuleUp.Name = "MenuItemUrlRuleUp";
            this.MenuItemUrlRuleUp.Size = new System.Drawing.Size(273, 22);
            this.MenuItemUrlRuleUp.Text = "上(&U)";
            this.MenuItemUrlRuleUp.Click += new System.EventHandler(this.MenuItemUrlRuleUp_Click);
            // 
            // MenuItemUrlRuleDown
            // 
            this.MenuItemUrlRuleDown.Name = "MenuItemUrlRuleDown";
            this.MenuItemUrlRuleDown.Size = new System.Drawing.Size(273, 22);
            this.MenuItemUrlRuleDown.Text = "下(&D)";
            this.MenuItemUrlRuleDown.Click += new System.EventHandler(this.MenuItemUrlRuleDown_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemUrlRuleAdd
            // 
            this.MenuItemUrlRuleAdd.Name = "MenuItemUrlRuleAdd";
            this.MenuItemUrlRuleAdd.Size = new System.Drawing.Size(273, 22);
            this.MenuItemUrlRuleAdd.Text = "追加(&A)...";
            this.MenuItemUrlRuleAdd.Click += new System.EventHandler(this.MenuItemUrlRuleAdd_Click);
            // 
            // MenuItemUrlRuleEdit
            // 
            this.MenuItemUrlRuleEdit.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MenuItemUrlRuleEdit.Name = "MenuItemUrlRuleEdit";
            this.MenuItemUrlRuleEdit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemUrlRuleEdit.Text = "編集(&E)...";
            this.MenuItemUrlRuleEdit.Click += new System.EventHandler(this.MenuItemUrlRuleEdit_Click);
            // 
            // MenuItemUrlRuleDel
            // 
            this.MenuItemUrlRuleDel.Name = "MenuItemUrlRuleDel";
            this.MenuItemUrlRuleDel.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.MenuItemUrlRuleDel.Size = new System.Drawing.Size(273, 22);
            this.MenuItemUrlRuleDel.Text = "削除(&I)";
            this.MenuItemUrlRuleDel.Click += new System.EventHandler(this.MenuItemUrlRuleDel_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(270, 6);
            // 
            // MenuItemUrlRuleInit
            // 
            this.MenuItemUrlRuleInit.Name = "MenuItemUrlRuleInit";
            this.MenuItemUrlRuleInit.Size = new System.Drawing.Size(273, 22);
            this.MenuItemUrlRuleInit.Text = "リストの幅・並び順を初期に戻す(&L)";
            this.MenuItemUrlRuleInit.Click += new System.EventHandler(this.MenuItemUrlRuleInit_Click);
            // 
            // tabToolbar
            // 
            this.tabToolbar.Controls.Add(this.groupBox26);
            this.tabToolbar.Location = new System.Drawing.Point(4, 22);
            this.tabToolbar.Name = "tabToolbar";
            this.tabToolbar.Padding = new System.Windows.Forms.Padding(3);
            this.tabToolbar.Size = new System.Drawing.Size(609, 344);
            this.tabToolbar.TabIndex = TAB_SYSTEM_INDEX;
            this.tabToolbar.Text = "ツールバー";
            this.tabToolbar.UseVisualStyleBackColor = true;
            // 
            // groupBox26
            // 
            this.groupBox26.Controls.Add(this.pictureSelectCursor);
            this.groupBox26.Controls.Add(this.lstToolbarSrc);
            this.groupBox26.Controls.Add(this.lstToolbarDest);
            this.groupBox26.Controls.Add(this.btnToolbarDown);
            this.groupBox26.Controls.Add(this.btnToolbarUp);
            this.groupBox26.Controls.Add(this.btnToolbarReset);
            this.groupBox26.Controls.Add(this.checkBoxToolbarText);
            this.groupBox26.Controls.Add(this.btnToolbarSeparator);
            this.groupBox26.Controls.Add(this.btnToolbarRemove);
            this.groupBox26.Controls.Add(this.btnToolbarAdd);
            this.groupBox26.Controls.Add(this.lblToolbarDest);
            this.groupBox26.Controls.Add(this.lblToolbarSrc);
            this.groupBox26.Location = new System.Drawing.Point(16, 16);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(577, 307);
            this.groupBox26.TabIndex = 580;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "ツールバー ボタン";
            // 
            // pictureSelectCursor
            // 
            this.pictureSelectCursor.Location = new System.Drawing.Point(310, 39);
            this.pictureSelectCursor.Name = "pictureSelectCursor";
            this.pictureSelectCursor.Size = new System.Drawing.Size(23, 21);
            this.pictureSelectCursor.TabIndex = 921;
            this.pictureSelectCursor.TabStop = false;
            // 
            // lstToolbarSrc
            // 
            this.lstToolbarSrc.AllowDrop = true;
            this.lstToolbarSrc.FormattingEnabled = true;
            this.lstToolbarSrc.ItemHeight = 12;
            this.lstToolbarSrc.Location = new System.Drawing.Point(9, 39);
            this.lstToolbarSrc.Name = "lstToolbarSrc";
            this.lstToolbarSrc.Size = new System.Drawing.Size(223, 208);
            this.lstToolbarSrc.TabIndex = 582;
            this.lstToolbarSrc.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.lstToolbarSrc_QueryContinueDrag);
            this.lstToolbarSrc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstToolbarSrc_MouseUp);
            this.lstToolbarSrc.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstToolbarSrc_DrawItem);
            this.lstToolbarSrc.DragOver += new System.Windows.Forms.DragEventHandler(this.lstToolbarSrc_DragEnter);
            this.lstToolbarSrc.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstToolbarSrc_DragDrop);
            this.lstToolbarSrc.DoubleClick += new System.EventHandler(this.btnToolbarAdd_Click);
            this.lstToolbarSrc.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstToolbarSrc_MouseMove);
            this.lstToolbarSrc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstToolbarSrc_MouseDown);
            this.lstToolbarSrc.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstToolbarSrc_DragEnter);
            this.lstToolbarSrc.ValueMemberChanged += new System.EventHandler(this.ctrlValueChanged);
            this.lstToolbarSrc.SelectedValueChanged += new System.EventHandler(this.lstToolbarSrc_SelectedValueChanged);
            // 
            // lstToolbarDest
            // 
            this.lstToolbarDest.AllowDrop = true;
            this.lstToolbarDest.FormattingEnabled = true;
            this.lstToolbarDest.ItemHeight = 12;
            this.lstToolbarDest.Location = new System.Drawing.Point(346, 39);
            this.lstToolbarDest.Name = "lstToolbarDest";
            this.lstToolbarDest.Size = new System.Drawing.Size(223, 208);
            this.lstToolbarDest.TabIndex = 587;
            this.lstToolbarDest.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.lstToolbarDest_QueryContinueDrag);
            this.lstToolbarDest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstToolbarDest_MouseUp);
            this.lstToolbarDest.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lstToolbarDest_DrawItem);
            this.lstToolbarDest.DragOver += new System.Windows.Forms.DragEventHandler(this.lstToolbarDest_DragEnter);
            this.lstToolbarDest.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstToolbarDest_DragDrop);
            this.lstToolbarDest.DoubleClick += new System.EventHandler(this.btnToolbarRemove_Click);
            this.lstToolbarDest.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstToolbarDest_MouseMove);
            this.lstToolbarDest.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstToolbarDest_MouseDown);
            this.lstToolbarDest.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstToolbarDest_DragEnter);
            this.lstToolbarDest.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstToolbarDest_KeyUp);
            this.lstToolbarDest.DragLeave += new System.EventHandler(this.lstToolbarDest_DragLeave);
            this.lstToolbarDest.SelectedValueChanged += new System.EventHandler(this.lstToolbarDest_SelectedValueChanged);
            // 
            // btnToolbarDown
            // 
            this.btnToolbarDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnToolbarDown.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnToolbarDown.Location = new System.Drawing.Point(423, 255);
            this.btnToolbarDown.Name = "btnToolbarDown";
            this.btnToolbarDown.Size = new System.Drawing.Size(70, 25);
            this.btnToolbarDown.TabIndex = 590;
            this.btnToolbarDown.Text = "下へ(&D)";
            this.btnToolbarDown.UseVisualStyleBackColor = true;
            this.btnToolbarDown.Click += new System.EventHandler(this.btnToolbarDown_Click);
            // 
            // btnToolbarUp
            // 
            this.btnToolbarUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnToolbarUp.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnToolbarUp.Location = new System.Drawing.Point(346, 255);
            this.btnToolbarUp.Name = "btnToolbarUp";
            this.btnToolbarUp.Size = new System.Drawing.Size(70, 25);
            this.btnToolbarUp.TabIndex = 589;
            this.btnToolbarUp.Text = "上へ(&U)";
            this.btnToolbarUp.UseVisualStyleBackColor = true;
            this.btnToolbarUp.Click += new System.EventHandler(this.btnToolbarUp_Click);
            // 
            // btnToolbarReset
            // 
            this.btnToolbarReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnToolbarReset.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btnToolbarReset.Location = new System.Drawing.Point(499, 255);
            this.btnToolbarReset.Name = "btnToolbarReset";
            this.btnToolbarReset.Size = new System.Drawing.Size(70, 25);
            this.btnToolbarReset.TabIndex = 591;
            this.btnToolbarReset.Text = "リセット(&E)";
            this.btnToolbarReset.UseVisualStyleBackColor = true;
            this.btnToolbarReset.Click += new System.EventHandler(this.btnToolbarReset_Click);
            // 
            // checkBoxToolbarText
            // 
            this.checkBoxToolbarText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.checkBoxToolbarText.AutoSize = true;
            this.checkBoxToolbarText.Location = new System.Drawing.Point(9, 262);
            this.checkBoxToolbarText.Name = "checkBoxToolbarText";
            this.checkBoxToolbarText.Size = new System.Drawing.Size(154, 16);
            this.checkBoxToolbarText.TabIndex = 588;
            this.checkBoxToolbarText.Text = "テキストラベルを表示する(&L)";
            this.checkBoxToolbarText.UseVisualStyleBackColor = true;
            this.checkBoxToolbarText.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // btnToolbarSeparator
            // 
            this.btnToolbarSeparator.Location = new System.Drawing.Point(245, 164);
            this.btnToolbarSeparator.Name = "btnToolbarSeparator";
            this.btnToolbarSeparator.Size = new System.Drawing.Size(89, 25);
            this.btnToolbarSeparator.TabIndex = 585;
            this.btnToolbarSeparator.Text = "区切り(&S)->";
            this.btnToolbarSeparator.UseVisualStyleBackColor = true;
            this.btnToolbarSeparator.Click += new System.EventHandler(this.btnToolbarSeparator_Click);
            // 
            // btnToolbarRemove
            // 
            this.btnToolbarRemove.Location = new System.Drawing.Point(245, 131);
            this.btnToolbarRemove.Name = "btnToolbarRemove";
            this.btnToolbarRemove.Size = new System.Drawing.Size(89, 25);
            this.btnToolbarRemove.TabIndex = 584;
            this.btnToolbarRemove.Text = "<-削除(&R)";
            this.btnToolbarRemove.UseVisualStyleBackColor = true;
            this.btnToolbarRemove.Click += new System.EventHandler(this.btnToolbarRemove_Click);
            // 
            // btnToolbarAdd
            // 
            this.btnToolbarAdd.Location = new System.Drawing.Point(245, 98);
            this.btnToolbarAdd.Name = "btnToolbarAdd";
            this.btnToolbarAdd.Size = new System.Drawing.Size(89, 25);
            this.btnToolbarAdd.TabIndex = 583;
            this.btnToolbarAdd.Text = "追加(&T)->";
            this.btnToolbarAdd.UseVisualStyleBackColor = true;
            this.btnToolbarAdd.Click += new System.EventHandler(this.btnToolbarAdd_Click);
            // 
            // lblToolbarDest
            // 
            this.lblToolbarDest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblToolbarDest.AutoSize = true;
            this.lblToolbarDest.Location = new System.Drawing.Point(344, 20);
            this.lblToolbarDest.Name = "lblToolbarDest";
            this.lblToolbarDest.Size = new System.Drawing.Size(135, 12);
            this.lblToolbarDest.TabIndex = 586;
            this.lblToolbarDest.Text = "現在のツールバー ボタン(&N)";
            // 
            // lblToolbarSrc
            // 
            this.lblToolbarSrc.AutoSize = true;
            this.lblToolbarSrc.Location = new System.Drawing.Point(7, 20);
            this.lblToolbarSrc.Name = "lblToolbarSrc";
            this.lblToolbarSrc.Size = new System.Drawing.Size(153, 12);
            this.lblToolbarSrc.TabIndex = 581;
            this.lblToolbarSrc.Text = "利用できるツールバー ボタン(&V)";
            // 
            // tabSystem
            // 
            this.tabSystem.Controls.Add(this.groupBox19);
            this.tabSystem.Controls.Add(this.groupBox16);
            this.tabSystem.Controls.Add(this.groupBoxHistory);
            this.tabSystem.Controls.Add(this.groupBoxSettingFile);
            this.tabSystem.Controls.Add(this.groupBoxExplorer);
            this.tabSystem.Location = new System.Drawing.Point(4, 22);
            this.tabSystem.Name = "tabSystem";
            this.tabSystem.Padding = new System.Windows.Forms.Padding(3);
            this.tabSystem.Size = new System.Drawing.Size(609, 344);
            this.tabSystem.TabIndex = 6;
            this.tabSystem.Text = "システム";
            this.tabSystem.UseVisualStyleBackColor = true;
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.numericUpDownCacheMax);
            this.groupBox19.Controls.Add(this.label14);
            this.groupBox19.Controls.Add(this.label13);
            this.groupBox19.Location = new System.Drawing.Point(447, 163);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(146, 164);
            this.groupBox19.TabIndex = 640;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "キャッシュ";
            // 
            // numericUpDownCacheMax
            // 
            this.numericUpDownCacheMax.Increment = new decimal(new int[] {
            TAB_SYSTEM_INDEX,
            0,
            0,
            0});
            this.numericUpDownCacheMax.Location = new System.Drawing.Point(12, 46);
            this.numericUpDownCacheMax.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericUpDownCacheMax.Name = "numericUpDownCacheMax";
            this.numericUpDownCacheMax.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownCacheMax.TabIndex = 645;
            this.numericUpDownCacheMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownCacheMax.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCacheMax.ValueChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(68, 49);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 12);
            this.label14.TabIndex = 643;
            this.label14.Text = "(0～99件)";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(TAB_SYSTEM_INDEX, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 12);
            this.label13.TabIndex = 641;
            this.label13.Text = "キャッシュ保持数(&U)";
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.btnSearchHistoryClear);
            this.groupBox16.Location = new System.Drawing.Point(447, 16);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(146, 138);
            this.groupBox16.TabIndex = 620;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "検索ボックス";
            // 
            // btnSearchHistoryClear
            // 
            this.btnSearchHistoryClear.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchHistoryClear.Location = new System.Drawing.Point(12, 22);
            this.btnSearchHistoryClear.Name = "btnSearchHistoryClear";
            this.btnSearchHistoryClear.Size = new System.Drawing.Size(122, 32);
            this.btnSearchHistoryClear.TabIndex = 621;
            this.btnSearchHistoryClear.Text = "履歴消去(&S)...";
            this.btnSearchHistoryClear.UseVisualStyleBackColor = true;
            this.btnSearchHistoryClear.Click += new System.EventHandler(this.btnSearchHistoryClear_Click);
            // 
            // groupBoxHistory
            // 
            this.groupBoxHistory.Controls.Add(this.lblMaxHistoryMax);
            this.groupBoxHistory.Controls.Add(this.lblMaxHistoryMin);
            this.groupBoxHistory.Controls.Add(this.label11);
            this.groupBoxHistory.Controls.Add(this.txtSliderCount);
            this.groupBoxHistory.Controls.Add(this.label9);
            this.groupBoxHistory.Controls.Add(this.txtHistoryCount);
            this.groupBoxHistory.Controls.Add(this.label8);
            this.groupBoxHistory.Controls.Add(this.trackBarMaxHistory);
            this.groupBoxHistory.Location = new System.Drawing.Point(16, 163);
            this.groupBoxHistory.Name = "groupBoxHistory";
            this.groupBoxHistory.Size = new System.Drawing.Size(418, 164);
            this.groupBoxHistory.TabIndex = 630;
            this.groupBoxHistory.TabStop = false;
            this.groupBoxHistory.Text = "最大履歴数(&H)";
            // 
            // lblMaxHistoryMax
            // 
            this.lblMaxHistoryMax.AutoSize = true;
            this.lblMaxHistoryMax.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxHistoryMax.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMaxHistoryMax.Location = new System.Drawing.Point(294, 57);
            this.lblMaxHistoryMax.Name = "lblMaxHistoryMax";
            this.lblMaxHistoryMax.Size = new System.Drawing.Size(35, TAB_INFO_INDEX);
            this.lblMaxHistoryMax.TabIndex = 637;
            this.lblMaxHistoryMax.Text = "10000";
            // 
            // lblMaxHistoryMin
            // 
            this.lblMaxHistoryMin.AutoSize = true;
            this.lblMaxHistoryMin.BackColor = System.Drawing.Color.Transparent;
            this.lblMaxHistoryMin.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMaxHistoryMin.Location = new System.Drawing.Point(15, 57);
            this.lblMaxHistoryMin.Name = "lblMaxHistoryMin";
            this.lblMaxHistoryMin.Size = new System.Drawing.Size(23, TAB_INFO_INDEX);
            this.lblMaxHistoryMin.TabIndex = 636;
            this.lblMaxHistoryMin.Text = "100";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(381, 37);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 633;
            this.label11.Text = "件";
            // 
            // txtSliderCount
            // 
            this.txtSliderCount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSliderCount.Location = new System.Drawing.Point(341, 37);
            this.txtSliderCount.Name = "txtSliderCount";
            this.txtSliderCount.ReadOnly = true;
            this.txtSliderCount.Size = new System.Drawing.Size(36, 12);
            this.txtSliderCount.TabIndex = 632;
            this.txtSliderCount.TabStop = false;
            this.txtSliderCount.Text = "10000";
            this.txtSliderCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(148, 111);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 633;
            this.label9.Text = "件";
            // 
            // txtHistoryCount
            // 
            this.txtHistoryCount.Location = new System.Drawing.Point(94, 108);
            this.txtHistoryCount.Name = "txtHistoryCount";
            this.txtHistoryCount.ReadOnly = true;
            this.txtHistoryCount.Size = new System.Drawing.Size(48, 19);
            this.txtHistoryCount.TabIndex = 635;
            this.txtHistoryCount.TabStop = false;
            this.txtHistoryCount.Text = "10000";
            this.txtHistoryCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 111);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(75, 12);
            this.label8.TabIndex = 634;
            this.label8.Text = "現在の履歴数";
            // 
            // trackBarMaxHistory
            // 
            this.trackBarMaxHistory.LargeChange = TAB_SYSTEM_INDEX;
            this.trackBarMaxHistory.Location = new System.Drawing.Point(12, 26);
            this.trackBarMaxHistory.Maximum = 100;
            this.trackBarMaxHistory.Minimum = 1;
            this.trackBarMaxHistory.Name = "trackBarMaxHistory";
            this.trackBarMaxHistory.Size = new System.Drawing.Size(318, 45);
            this.trackBarMaxHistory.TabIndex = 631;
            this.trackBarMaxHistory.TickFrequency = 0;
            this.trackBarMaxHistory.Value = 1;
            this.trackBarMaxHistory.ValueChanged += new System.EventHandler(this.trackBarMaxHistory_ValueChanged);
            this.trackBarMaxHistory.Scroll += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBoxSettingFile
            // 
            this.groupBoxSettingFile.Controls.Add(this.checkBoxCrypt);
            this.groupBoxSettingFile.Controls.Add(this.btnSettingInit);
            this.groupBoxSettingFile.Controls.Add(this.checkBoxBackup);
            this.groupBoxSettingFile.Location = new System.Drawing.Point(16, 16);
            this.groupBoxSettingFile.Name = "groupBoxSettingFile";
            this.groupBoxSettingFile.Size = new System.Drawing.Size(182, 138);
            this.groupBoxSettingFile.TabIndex = 600;
            this.groupBoxSettingFile.TabStop = false;
            this.groupBoxSettingFile.Text = "設定ファイル";
            // 
            // checkBoxCrypt
            // 
            this.checkBoxCrypt.AutoSize = true;
            this.checkBoxCrypt.Location = new System.Drawing.Point(12, 22);
            this.checkBoxCrypt.Name = "checkBoxCrypt";
            this.checkBoxCrypt.Size = new System.Drawing.Size(76, 16);
            this.checkBoxCrypt.TabIndex = 601;
            this.checkBoxCrypt.Text = "暗号化(&C)";
            this.checkBoxCrypt.UseVisualStyleBackColor = true;
            // 
            // btnSettingInit
            // 
            this.btnSettingInit.Location = new System.Drawing.Point(12, 87);
            this.btnSettingInit.Name = "btnSettingInit";
            this.btnSettingInit.Size = new System.Drawing.Size(122, 32);
            this.btnSettingInit.TabIndex = 603;
            this.btnSettingInit.Text = "設定初期化(&I)...";
            this.btnSettingInit.UseVisualStyleBackColor = true;
            this.btnSettingInit.Click += new System.EventHandler(this.btnSettingInit_Click);
            // 
            // checkBoxBackup
            // 
            this.checkBoxBackup.AutoSize = true;
            this.checkBoxBackup.Location = new System.Drawing.Point(12, 47);
            this.checkBoxBackup.Name = "checkBoxBackup";
            this.checkBoxBackup.Size = new System.Drawing.Size(138, 16);
            this.checkBoxBackup.TabIndex = 602;
            this.checkBoxBackup.Text = "定期バックアップ保存(&B)";
            this.checkBoxBackup.UseVisualStyleBackColor = true;
            this.checkBoxBackup.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBoxExplorer
            // 
            this.groupBoxExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxExplorer.Controls.Add(this.checkBoxTreeShow);
            this.groupBoxExplorer.Controls.Add(this.groupBox12);
            this.groupBoxExplorer.Location = new System.Drawing.Point(210, 16);
            this.groupBoxExplorer.Name = "groupBoxExplorer";
            this.groupBoxExplorer.Size = new System.Drawing.Size(224, 138);
            this.groupBoxExplorer.TabIndex = 610;
            this.groupBoxExplorer.TabStop = false;
            this.groupBoxExplorer.Text = "エクスプローラ";
            // 
            // checkBoxTreeShow
            // 
            this.checkBoxTreeShow.AutoSize = true;
            this.checkBoxTreeShow.Location = new System.Drawing.Point(12, 22);
            this.checkBoxTreeShow.Name = "checkBoxTreeShow";
            this.checkBoxTreeShow.Size = new System.Drawing.Size(124, 16);
            this.checkBoxTreeShow.TabIndex = 611;
            this.checkBoxTreeShow.Text = "フォルダツリー表示(&T)";
            this.checkBoxTreeShow.UseVisualStyleBackColor = true;
            this.checkBoxTreeShow.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.radioButtonWindowMax);
            this.groupBox12.Controls.Add(this.radioButtonWindowNormal);
            this.groupBox12.Location = new System.Drawing.Point(12, 51);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(200, 77);
            this.groupBox12.TabIndex = 612;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "実行時の大きさ";
            // 
            // radioButtonWindowMax
            // 
            this.radioButtonWindowMax.AutoSize = true;
            this.radioButtonWindowMax.Location = new System.Drawing.Point(12, 44);
            this.radioButtonWindowMax.Name = "radioButtonWindowMax";
            this.radioButtonWindowMax.Size = new System.Drawing.Size(74, 16);
            this.radioButtonWindowMax.TabIndex = 614;
            this.radioButtonWindowMax.Text = "最大化(&X)";
            this.radioButtonWindowMax.UseVisualStyleBackColor = true;
            this.radioButtonWindowMax.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // radioButtonWindowNormal
            // 
            this.radioButtonWindowNormal.AutoSize = true;
            this.radioButtonWindowNormal.Location = new System.Drawing.Point(12, 22);
            this.radioButtonWindowNormal.Name = "radioButtonWindowNormal";
            this.radioButtonWindowNormal.Size = new System.Drawing.Size(116, 16);
            this.radioButtonWindowNormal.TabIndex = 613;
            this.radioButtonWindowNormal.Text = "通常のウィンドウ(&N)";
            this.radioButtonWindowNormal.UseVisualStyleBackColor = true;
            this.radioButtonWindowNormal.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // tabInfo
            // 
            this.tabInfo.Controls.Add(this.groupBox11);
            this.tabInfo.Controls.Add(this.groupBox13);
            this.tabInfo.Location = new System.Drawing.Point(4, 22);
            this.tabInfo.Name = "tabInfo";
            this.tabInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabInfo.Size = new System.Drawing.Size(609, 344);
            this.tabInfo.TabIndex = 7;
            this.tabInfo.Text = "情報";
            this.tabInfo.UseVisualStyleBackColor = true;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.linkWebAddress);
            this.groupBox11.Controls.Add(this.label7);
            this.groupBox11.Controls.Add(this.txtVersion);
            this.groupBox11.Controls.Add(this.label1);
            this.groupBox11.Location = new System.Drawing.Point(16, 16);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(577, 87);
            this.groupBox11.TabIndex = 700;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "フォルダの足あと";
            // 
            // linkWebAddress
            // 
            this.linkWebAddress.AutoSize = true;
            this.linkWebAddress.Location = new System.Drawing.Point(119, 53);
            this.linkWebAddress.Name = "linkWebAddress";
            this.linkWebAddress.Size = new System.Drawing.Size(25, 12);
            this.linkWebAddress.TabIndex = 704;
            this.linkWebAddress.TabStop = true;
            this.linkWebAddress.Text = "http";
            this.linkWebAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkWebAddress_LinkClicked);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 703;
            this.label7.Text = "ホームページ";
            // 
            // txtVersion
            // 
            this.txtVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtVersion.Location = new System.Drawing.Point(121, 25);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(140, 12);
            this.txtVersion.TabIndex = 702;
            this.txtVersion.TabStop = false;
            this.txtVersion.Text = "0.00";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 12);
            this.label1.TabIndex = 701;
            this.label1.Text = "ご利用のバージョン";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.btnWebUpdateCheck);
            this.groupBox13.Controls.Add(this.txtWebUpdStatus);
            this.groupBox13.Controls.Add(this.checkBoxWebUpdateCheck);
            this.groupBox13.Location = new System.Drawing.Point(16, 115);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(577, 129);
            this.groupBox13.TabIndex = 720;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "アップデートチェック";
            // 
            // btnWebUpdateCheck
            // 
            this.btnWebUpdateCheck.Location = new System.Drawing.Point(12, 80);
            this.btnWebUpdateCheck.Name = "btnWebUpdateCheck";
            this.btnWebUpdateCheck.Size = new System.Drawing.Size(170, 32);
            this.btnWebUpdateCheck.TabIndex = 723;
            this.btnWebUpdateCheck.Text = "アップデートチェック実行(&W)";
            this.btnWebUpdateCheck.UseVisualStyleBackColor = true;
            this.btnWebUpdateCheck.Click += new System.EventHandler(this.btnWebUpdateCheck_Click);
            // 
            // txtWebUpdStatus
            // 
            this.txtWebUpdStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWebUpdStatus.Location = new System.Drawing.Point(12, 48);
            this.txtWebUpdStatus.Name = "txtWebUpdStatus";
            this.txtWebUpdStatus.ReadOnly = true;
            this.txtWebUpdStatus.Size = new System.Drawing.Size(551, 19);
            this.txtWebUpdStatus.TabIndex = 722;
            this.txtWebUpdStatus.TabStop = false;
            // 
            // checkBoxWebUpdateCheck
            // 
            this.checkBoxWebUpdateCheck.AutoSize = true;
            this.checkBoxWebUpdateCheck.Location = new System.Drawing.Point(12, 22);
            this.checkBoxWebUpdateCheck.Name = "checkBoxWebUpdateCheck";
            this.checkBoxWebUpdateCheck.Size = new System.Drawing.Size(345, 16);
            this.checkBoxWebUpdateCheck.TabIndex = 721;
            this.checkBoxWebUpdateCheck.Text = "定期的(1日1回)にインターネット経由で最新バージョンを確認する(&V)";
            this.checkBoxWebUpdateCheck.UseVisualStyleBackColor = true;
            this.checkBoxWebUpdateCheck.CheckedChanged += new System.EventHandler(this.ctrlValueChanged);
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(523, 392);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(100, 25);
            this.btnApply.TabIndex = 5003;
            this.btnApply.Text = "適用(&A)";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // contextMenuStripDialogBrowse
            // 
            this.contextMenuStripDialogBrowse.Name = "contextMenuStripDialogBrowse";
            this.contextMenuStripDialogBrowse.Size = new System.Drawing.Size(61, 4);
            // 
            // frmSettingDailog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(629, 426);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabControlDisplay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettingDailog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "フォルダの足あと 設定";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmSettingDailog_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSettingDailog_FormClosed);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmSettingDailog_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSettingDailog_FormClosing);
            this.tabControlDisplay.ResumeLayout(false);
            this.tabDisplay.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxViewJoin.ResumeLayout(false);
            this.groupBoxViewJoin.PerformLayout();
            this.groupBoxViewView.ResumeLayout(false);
            this.groupBoxViewView.PerformLayout();
            this.groupBoxViewOpacity.ResumeLayout(false);
            this.groupBoxViewOpacity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarOpacity)).EndInit();
            this.groupBoxViewWindow.ResumeLayout(false);
            this.groupBoxViewWindow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAdjustY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAdjustX)).EndInit();
            this.tabListItem.ResumeLayout(false);
            this.groupBoxViewShort.ResumeLayout(false);
            this.groupBoxViewShort.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownShortLen)).EndInit();
            this.groupBoxListThumb.ResumeLayout(false);
            this.groupBoxListThumb.PerformLayout();
            this.groupBoxListToolTip.ResumeLayout(false);
            this.groupBoxListToolTip.PerformLayout();
            this.groupBoxListThumbSize.ResumeLayout(false);
            this.groupBoxListThumbSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarIconSize)).EndInit();
            this.groupBoxListView.ResumeLayout(false);
            this.groupBoxListView.PerformLayout();
            this.tabFolder.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxFolderGroup.ResumeLayout(false);
            this.contextMenuStripFolderGroup.ResumeLayout(false);
            this.tabDialog.ResumeLayout(false);
            this.groupBoxDialogSetting.ResumeLayout(false);
            this.groupBoxDialogSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDialogHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDialogWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPosX)).EndInit();
            this.groupBoxDialogLocation.ResumeLayout(false);
            this.groupBoxDialogLocation.PerformLayout();
            this.groupBoxDialogMenu.ResumeLayout(false);
            this.groupBoxDialogMenu.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.groupBoxControlMove.ResumeLayout(false);
            this.groupBoxControlMove.PerformLayout();
            this.groupBoxControlAuto.ResumeLayout(false);
            this.groupBoxControlAuto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            this.groupBoxControlKeySetting.ResumeLayout(false);
            this.contextMenuStripKeyEdit.ResumeLayout(false);
            this.tabProgram.ResumeLayout(false);
            this.groupBox24.ResumeLayout(false);
            this.groupBox24.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.contextMenuStripEdit.ResumeLayout(false);
            this.tabHistory.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.contextMenuStripHistory.ResumeLayout(false);
            this.tabFavoriteFolder.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.contextMenuStripFavorite.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabUrlRule.ResumeLayout(false);
            this.groupBox25.ResumeLayout(false);
            this.groupBox25.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarUrlSearchLevel)).EndInit();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.contextMenuStripUrlRule.ResumeLayout(false);
            this.tabToolbar.ResumeLayout(false);
            this.groupBox26.ResumeLayout(false);
            this.groupBox26.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSelectCursor)).EndInit();
            this.tabSystem.ResumeLayout(false);
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCacheMax)).EndInit();
            this.groupBox16.ResumeLayout(false);
            this.groupBoxHistory.ResumeLayout(false);
            this.groupBoxHistory.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarMaxHistory)).EndInit();
            this.groupBoxSettingFile.ResumeLayout(false);
            this.groupBoxSettingFile.PerformLayout();
            this.groupBoxExplorer.ResumeLayout(false);
            this.groupBoxExplorer.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.tabInfo.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
    }
}
