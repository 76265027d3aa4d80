/*
 * Edits one favorite-folder entry in a modal dialog whose inputs and outputs are static fields on
 * frmSettingDailog. The constructor reads the folder path, name, icon choice and program lists
 * from those fields, and btnOK_Click validates the input and writes it back before closing with
 * OK. The icon is either a predefined colored icon picked in cbIconResource or an icon chosen
 * through frmExtractIconSelect, and DrawSelectIcon refreshes the preview from the shared index or
 * bitmap after either changes. An optional program filter lists the working programs as
 * checkboxes, and ChgTargetProgram grows or shrinks the form to show or hide it. F1 and the
 * title-bar help button post a WM_COMMAND to the main form's window instead of handling help here.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace f_footmark
{
    /// <summary>
    /// お気に入りフォルダ処理画面
    /// </summary>
    public class frmFavoriteFolderEdit
        : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The controls are created and laid out in InitializeComponent.
        /// frmFavoriteFolderEdit_FormClosed disposes each of them and sets its field to null, so
        /// any code that reads these fields after the form closes finds null.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.GroupBox groupBoxSelectProgram;
        private System.Windows.Forms.Button btnFolderBrowse;
        /// <summary>
        /// The first column holds the program path, which btnOK_Click stores as the item Text, and
        /// the second holds the title; the checkbox of each row marks whether that program belongs
        /// to this favorite.
        /// </summary>
        private System.Windows.Forms.ListView lvFavoriteFolderProgram;
        private System.Windows.Forms.ColumnHeader columnHeaderProgramPath;
        private System.Windows.Forms.Button btnFavoriteAllCancel;
        private System.Windows.Forms.ContextMenuStrip contextMenuFavorite;
        private System.Windows.Forms.ToolStripMenuItem MenuItemAllCancel;
        private System.Windows.Forms.ColumnHeader columnHeaderTitle;
        private System.Windows.Forms.TextBox txtRegistProgramStatus;
        /// <summary>
        /// Both its CheckedChanged handler and ChgTargetProgram set this box. The loop stops after
        /// one round because setting the same value again raises no further event.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxProgramSelect;
        private System.Windows.Forms.Label lblFavariteName;
        private System.Windows.Forms.TextBox txtFavariteName;
        private System.Windows.Forms.GroupBox groupBoxIconSelect;
        private System.Windows.Forms.ComboBox cbIconResource;
        private System.Windows.Forms.Button btnIconFileBrowse;
        private System.Windows.Forms.RadioButton radioIconFile;
        private System.Windows.Forms.RadioButton radioIconResource;
        /// <summary>
        /// Holds a bitmap made by DrawSelectIcon, so the form owns that image and disposes it when
        /// it closes.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureIcon;
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// ファイルからアイコンを選択済みか
        /// </summary>
        private static bool bSelectedFileBrowseIcon = false;

        /// <summary>
        /// WM_COMMAND メッセージ
        /// </summary>
        private const uint WM_COMMAND = 0x0111;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components holds the context menu strip created in InitializeComponent, so
                // disposing it releases that menu.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs whether disposing is true or false and releases the form and its
            // child controls.
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBoxIconSelect = new System.Windows.Forms.GroupBox();
            this.cbIconResource = new System.Windows.Forms.ComboBox();
            this.btnIconFileBrowse = new System.Windows.Forms.Button();
            this.radioIconFile = new System.Windows.Forms.RadioButton();
            this.radioIconResource = new System.Windows.Forms.RadioButton();
            this.pictureIcon = new System.Windows.Forms.PictureBox();
            this.lblFavariteName = new System.Windows.Forms.Label();
            this.txtFavariteName = new System.Windows.Forms.TextBox();
            this.checkBoxProgramSelect = new System.Windows.Forms.CheckBox();
            this.btnFolderBrowse = new System.Windows.Forms.Button();
            this.groupBoxSelectProgram = new System.Windows.Forms.GroupBox();
            this.txtRegistProgramStatus = new System.Windows.Forms.TextBox();
            this.btnFavoriteAllCancel = new System.Windows.Forms.Button();
            this.lvFavoriteFolderProgram = new System.Windows.Forms.ListView();
            this.columnHeaderProgramPath = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTitle = new System.Windows.Forms.ColumnHeader();
            this.contextMenuFavorite = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemAllCancel = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBoxIconSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).BeginInit();
            this.groupBoxSelectProgram.SuspendLayout();
            this.contextMenuFavorite.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(345, 460);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 901;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnOK.Location = new System.Drawing.Point(239, 460);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 25);
            this.btnOK.TabIndex = 900;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.groupBoxIconSelect);
            this.groupBox1.Controls.Add(this.lblFavariteName);
            this.groupBox1.Controls.Add(this.txtFavariteName);
            this.groupBox1.Controls.Add(this.checkBoxProgramSelect);
            this.groupBox1.Controls.Add(this.btnFolderBrowse);
            this.groupBox1.Controls.Add(this.groupBoxSelectProgram);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtFolderPath);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(429, 433);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "お気に入りフォルダ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(289, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "※任意";
            // 
            // groupBoxIconSelect
            // 
            this.groupBoxIconSelect.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxIconSelect.Controls.Add(this.cbIconResource);
            this.groupBoxIconSelect.Controls.Add(this.btnIconFileBrowse);
            this.groupBoxIconSelect.Controls.Add(this.radioIconFile);
            this.groupBoxIconSelect.Controls.Add(this.radioIconResource);
            this.groupBoxIconSelect.Controls.Add(this.pictureIcon);
            this.groupBoxIconSelect.Location = new System.Drawing.Point(20, 88);
            this.groupBoxIconSelect.Name = "groupBoxIconSelect";
            this.groupBoxIconSelect.Size = new System.Drawing.Size(387, 89);
            this.groupBoxIconSelect.TabIndex = 6;
            this.groupBoxIconSelect.TabStop = false;
            this.groupBoxIconSelect.Text = "アイコン";
            // 
            // cbIconResource
            // 
            this.cbIconResource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbIconResource.FormattingEnabled = true;
            this.cbIconResource.Location = new System.Drawing.Point(199, 19);
            this.cbIconResource.Name = "cbIconResource";
            this.cbIconResource.Size = new System.Drawing.Size(104, 20);
            this.cbIconResource.TabIndex = 9;
            this.cbIconResource.SelectedIndexChanged += new System.EventHandler(this.cbIconResource_SelectedIndexChanged);
            // 
            // btnIconFileBrowse
            // 
            this.btnIconFileBrowse.Location = new System.Drawing.Point(199, 49);
            this.btnIconFileBrowse.Name = "btnIconFileBrowse";
            this.btnIconFileBrowse.Size = new System.Drawing.Size(64, 25);
            this.btnIconFileBrowse.TabIndex = 10;
            this.btnIconFileBrowse.Text = "参照(&E)...";
            this.btnIconFileBrowse.UseVisualStyleBackColor = true;
            this.btnIconFileBrowse.Click += new System.EventHandler(this.btnIconFileBrowse_Click);
            // 
            // radioIconFile
            // 
            this.radioIconFile.AutoSize = true;
            this.radioIconFile.Location = new System.Drawing.Point(72, 53);
            this.radioIconFile.Name = "radioIconFile";
            this.radioIconFile.Size = new System.Drawing.Size(110, 16);
            this.radioIconFile.TabIndex = 8;
            this.radioIconFile.TabStop = true;
            this.radioIconFile.Text = "ファイルから取得(&I)";
            this.radioIconFile.UseVisualStyleBackColor = true;
            this.radioIconFile.CheckedChanged += new System.EventHandler(this.radioIcon_CheckedChanged);
            // 
            // radioIconResource
            // 
            this.radioIconResource.AutoSize = true;
            this.radioIconResource.Location = new System.Drawing.Point(72, 20);
            this.radioIconResource.Name = "radioIconResource";
            this.radioIconResource.Size = new System.Drawing.Size(121, 16);
            this.radioIconResource.TabIndex = 7;
            this.radioIconResource.TabStop = true;
            this.radioIconResource.Text = "定義済みアイコン(&R)";
            this.radioIconResource.UseVisualStyleBackColor = true;
            this.radioIconResource.CheckedChanged += new System.EventHandler(this.radioIcon_CheckedChanged);
            // 
            // pictureIcon
            // 
            this.pictureIcon.BackColor = System.Drawing.Color.Transparent;
            this.pictureIcon.Location = new System.Drawing.Point(21, 27);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureIcon.TabIndex = 1;
            this.pictureIcon.TabStop = false;
            // 
            // lblFavariteName
            // 
            this.lblFavariteName.AutoSize = true;
            this.lblFavariteName.Location = new System.Drawing.Point(18, 59);
            this.lblFavariteName.Name = "lblFavariteName";
            this.lblFavariteName.Size = new System.Drawing.Size(45, 12);
            this.lblFavariteName.TabIndex = 4;
            this.lblFavariteName.Text = "名称(&N)";
            // 
            // txtFavariteName
            // 
            this.txtFavariteName.AllowDrop = true;
            this.txtFavariteName.HideSelection = false;
            this.txtFavariteName.Location = new System.Drawing.Point(81, 56);
            this.txtFavariteName.MaxLength = 1024;
            this.txtFavariteName.Name = "txtFavariteName";
            this.txtFavariteName.Size = new System.Drawing.Size(202, 19);
            this.txtFavariteName.TabIndex = 5;
            this.txtFavariteName.Leave += new System.EventHandler(this.txtFavariteName_Leave);
            this.txtFavariteName.Enter += new System.EventHandler(this.txtFavariteName_Enter);
            // 
            // checkBoxProgramSelect
            // 
            this.checkBoxProgramSelect.AutoSize = true;
            this.checkBoxProgramSelect.Location = new System.Drawing.Point(20, 191);
            this.checkBoxProgramSelect.Name = "checkBoxProgramSelect";
            this.checkBoxProgramSelect.Size = new System.Drawing.Size(224, 16);
            this.checkBoxProgramSelect.TabIndex = 11;
            this.checkBoxProgramSelect.Text = "お気に入りフォルダをプログラム別に指定(&S)";
            this.checkBoxProgramSelect.UseVisualStyleBackColor = true;
            this.checkBoxProgramSelect.CheckedChanged += new System.EventHandler(this.checkBoxProgramSelect_CheckedChanged);
            // 
            // btnFolderBrowse
            // 
            this.btnFolderBrowse.Location = new System.Drawing.Point(347, 24);
            this.btnFolderBrowse.Name = "btnFolderBrowse";
            this.btnFolderBrowse.Size = new System.Drawing.Size(64, 25);
            this.btnFolderBrowse.TabIndex = 3;
            this.btnFolderBrowse.Text = "参照(&B)...";
            this.btnFolderBrowse.UseVisualStyleBackColor = true;
            this.btnFolderBrowse.Click += new System.EventHandler(this.btnFolderBrowse_Click);
            // 
            // groupBoxSelectProgram
            // 
            this.groupBoxSelectProgram.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.groupBoxSelectProgram.Controls.Add(this.txtRegistProgramStatus);
            this.groupBoxSelectProgram.Controls.Add(this.btnFavoriteAllCancel);
            this.groupBoxSelectProgram.Controls.Add(this.lvFavoriteFolderProgram);
            this.groupBoxSelectProgram.Location = new System.Drawing.Point(20, 222);
            this.groupBoxSelectProgram.Name = "groupBoxSelectProgram";
            this.groupBoxSelectProgram.Size = new System.Drawing.Size(391, 195);
            this.groupBoxSelectProgram.TabIndex = 12;
            this.groupBoxSelectProgram.TabStop = false;
            this.groupBoxSelectProgram.Text = "対象プログラム(&P)";
            // 
            // txtRegistProgramStatus
            // 
            this.txtRegistProgramStatus.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left))));
            this.txtRegistProgramStatus.Location = new System.Drawing.Point(12, 160);
            this.txtRegistProgramStatus.Name = "txtRegistProgramStatus";
            this.txtRegistProgramStatus.ReadOnly = true;
            this.txtRegistProgramStatus.Size = new System.Drawing.Size(251, 19);
            this.txtRegistProgramStatus.TabIndex = 14;
            this.txtRegistProgramStatus.TabStop = false;
            // 
            // btnFavoriteAllCancel
            // 
            this.btnFavoriteAllCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom));
            this.btnFavoriteAllCancel.Location = new System.Drawing.Point(267, 157);
            this.btnFavoriteAllCancel.Name = "btnFavoriteAllCancel";
            this.btnFavoriteAllCancel.Size = new System.Drawing.Size(103, 25);
            this.btnFavoriteAllCancel.TabIndex = 15;
            this.btnFavoriteAllCancel.Text = "全選択解除(&C)";
            this.btnFavoriteAllCancel.UseVisualStyleBackColor = true;
            this.btnFavoriteAllCancel.Click += new System.EventHandler(this.btnFavoriteAllCancel_Click);
            // 
            // lvFavoriteFolderProgram
            // 
            this.lvFavoriteFolderProgram.AllowDrop = true;
            this.lvFavoriteFolderProgram.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            this.lvFavoriteFolderProgram.CheckBoxes = true;
            this.lvFavoriteFolderProgram.Columns.AddRange(new ColumnHeader[] {
                        this.columnHeaderProgramPath,
                        this.columnHeaderTitle});
            this.lvFavoriteFolderProgram.ContextMenuStrip = this.contextMenuFavorite;
            this.lvFavoriteFolderProgram.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvFavoriteFolderProgram.HideSelection = false;
            this.lvFavoriteFolderProgram.Location = new System.Drawing.Point(12, 22);
            this.lvFavoriteFolderProgram.Name = "lvFavoriteFolderProgram";
            this.lvFavoriteFolderProgram.Size = new System.Drawing.Size(358, 129);
            this.lvFavoriteFolderProgram.TabIndex = 13;
            this.lvFavoriteFolderProgram.UseCompatibleStateImageBehavior = false;
            this.lvFavoriteFolderProgram.View = System.Windows.Forms.View.Details;
            this.lvFavoriteFolderProgram.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvFavoriteFolderProgram_ItemChecked);
            // 
            // columnHeaderProgramPath
            // 
            this.columnHeaderProgramPath.Text = "プログラム";
            this.columnHeaderProgramPath.Width = 225;
            // 
            // columnHeaderTitle
            // 
            this.columnHeaderTitle.Text = "タイトル";
            this.columnHeaderTitle.Width = 100;
            // 
            // contextMenuFavorite
            // 
            this.contextMenuFavorite.Items.AddRange(new ToolStripItem[] {
            this.MenuItemAllCancel});
            this.contextMenuFavorite.Name = "contextMenuFavorite";
            this.contextMenuFavorite.Size = new System.Drawing.Size(147, 26);
            // 
            // MenuItemAllCancel
            // 
            this.MenuItemAllCancel.Name = "MenuItemAllCancel";
            this.MenuItemAllCancel.Size = new System.Drawing.Size(146, 22);
            this.MenuItemAllCancel.Text = "全選択解除(&C)";
            this.MenuItemAllCancel.Click += new System.EventHandler(this.MenuItemAllCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "フォルダ(&F)";
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.AllowDrop = true;
            this.txtFolderPath.HideSelection = false;
            this.txtFolderPath.Location = new System.Drawing.Point(81, 27);
            this.txtFolderPath.MaxLength = 1024;
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new System.Drawing.Size(260, 19);
            this.txtFolderPath.TabIndex = 2;
            this.txtFolderPath.DragDrop += new DragEventHandler(this.txtFolderPath_DragDrop);
            this.txtFolderPath.Leave += new System.EventHandler(this.txtFolderPath_Leave);
            this.txtFolderPath.Enter += new System.EventHandler(this.txtFolderPath_Enter);
            this.txtFolderPath.DragEnter += new DragEventHandler(this.txtFolderPath_DragEnter);
            // 
            // frmFavoriteFolderEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(461, 497);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFavoriteFolderEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "お気に入りフォルダ";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmFavoriteFolderEdit_HelpButtonClicked);
            this.FormClosed += new FormClosedEventHandler(this.frmFavoriteFolderEdit_FormClosed);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmFavoriteFolderEdit_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxIconSelect.ResumeLayout(false);
            this.groupBoxIconSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).EndInit();
            this.groupBoxSelectProgram.ResumeLayout(false);
            this.groupBoxSelectProgram.PerformLayout();
            this.contextMenuFavorite.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmFavoriteFolderEdit()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            try
            {
                // Layout is held off until ResumeLayout below, so the many property changes made
                // here don't each lay out the form again.
                this.SuspendLayout();
                //
                // Form アクティブ用コンポーネント
                //
                this.Icon = MainResource.f_footmark;
                this.Text = frmSettingDailog.sEditFavoriteTitle;
                //
                // ここでシステムメニューを制御
                //
                clsCommonFunction.DisableSystemMenu(this.Handle
                             , true // true:最大化ボタン使用不可
                             , false // true:最小化ボタン使用不可
                             , true // true:Closeボタン使用不可
                             , true  // true:コントロールボックス・Closeボタン使用不可
                             , true // true:Form最大化・移動・サイズ機能使用不可
                             , false
                    );
                // The text boxes start from the values the settings dialog staged for this edit.
                this.txtFolderPath.Text = frmSettingDailog.sEditFavoriteFolderPath;
                this.txtFavariteName.Text = frmSettingDailog.sEditFavoriteName;
                // The static flag is cleared for each new dialog and set again only when an icon
                // file is already chosen and its small bitmap exists. btnOK_Click refuses
                // file-icon mode while the flag stays false.
                bSelectedFileBrowseIcon = false;
                // Icon type 1 means an icon taken from a file, and any other value means a
                // predefined icon. Setting the radio buttons raises their CheckedChanged, which
                // calls SetIconSelectCtrl.
                if (frmSettingDailog.nEditFavoriteIconType == 1)
                {
                	this.radioIconResource.Checked = false;
                	this.radioIconFile.Checked = true;
                	if (frmSettingDailog.bitmapEditFavoriteSmall != null)
                	{
                		bSelectedFileBrowseIcon = true;
                	}
                }
                else
                {
                	this.radioIconResource.Checked = true;
                	this.radioIconFile.Checked = false;
                }
                // The position of each entry is the index stored in nEditFavoriteIconResourceIndex
                // and read by DrawSelectIcon, so the entries must keep this order. Index 0 shows
                // the default icon and indices 1 to 7 show the colored ones.
                cbIconResource.Items.Clear();
            	cbIconResource.Items.Add("通常");
                cbIconResource.Items.Add("白");
                cbIconResource.Items.Add("青");
                cbIconResource.Items.Add("シアン");
                cbIconResource.Items.Add("緑");
                cbIconResource.Items.Add("マゼンタ");
                cbIconResource.Items.Add("紫");
                cbIconResource.Items.Add("赤");
                if (frmSettingDailog.nEditFavoriteIconType == 0)
                {
	                // A stored index outside the list, for example 8 or -1, falls back to 0.
	                // Setting SelectedIndex raises cbIconResource_SelectedIndexChanged, which
	                // writes the index back to the shared field and redraws the preview.
	                if (frmSettingDailog.nEditFavoriteIconResourceIndex >= 0 && frmSettingDailog.nEditFavoriteIconResourceIndex < cbIconResource.Items.Count)
	            	{
	                	cbIconResource.SelectedIndex = frmSettingDailog.nEditFavoriteIconResourceIndex;
	            	}
	                else
	                {
	                	cbIconResource.SelectedIndex = 0;
	                }
                }
                else
                {
                	// In file-icon mode the combo still gets index 0. Through the
                	// SelectedIndexChanged handler, this also sets the shared resource index to 0.
                	cbIconResource.SelectedIndex = 0;
                }
                // Called once more so that the enabled controls and the preview match the final
                // radio and index values, whichever events fired above.
                SetIconSelectCtrl();
                
                this.lvFavoriteFolderProgram.Items.Clear();
                int nCheckCnt = 0;
                // Builds one row for each program in the working list and skips any whose trimmed
                // path equals a path queued in programSettingDelete. Equality is decided by string
                // CompareTo on the trimmed text, so it follows the current culture's comparison
                // rules.
                for (int i = 0; i < frmSettingDailog.programSettingWork.Length; i++)
                {
                	bool bFindDeleteLine = false;
                	for (int k = 0; k < frmSettingDailog.programSettingDelete.Length; k++)
                	{
                		if (frmSettingDailog.programSettingDelete[k].sProgramPath.Trim().CompareTo(frmSettingDailog.programSettingWork[i].sProgramPath.Trim()) == 0)
                	    {
                		    bFindDeleteLine = true;
                		    break;
                	    }
                	}
                	if (bFindDeleteLine == false)
                	{
	                	// A row is ticked when its path appears among the favorite's saved program
	                	// paths. Each working-list row that is ticked adds one to nCheckCnt.
	                	bool bFind = false;
	                	for (int j = 0; j < frmSettingDailog.sEditFavoriteProgramPath.Length; j++)
	                	{
	                		if (frmSettingDailog.sEditFavoriteProgramPath[j].Trim().CompareTo(frmSettingDailog.programSettingWork[i].sProgramPath.Trim()) == 0)
		            	    {
	                			bFind = true;
	                			nCheckCnt++;
	                			break;
		            	    }
	                	}
		                // The column order, path then title, matches the column headers. The
		                // untrimmed path is kept as the row text.
		                ListViewItem listItem = new ListViewItem(new string[] {frmSettingDailog.programSettingWork[i].sProgramPath, frmSettingDailog.programSettingWork[i].sProgramTitle});
		                listItem.Checked = bFind;
		                this.lvFavoriteFolderProgram.Items.Add(listItem);
                	}
                }
                // Each saved path that is not blank and has no row yet is appended ticked, with an
                // empty title. This covers a program missing from the working list or queued for
                // deletion. Example: saved paths "a.exe" and "  ", with a.exe absent from the
                // list, add one row and raise nCheckCnt by 1.
                for (int i = 0; i < frmSettingDailog.sEditFavoriteProgramPath.Length; i++)
            	{
                	if (frmSettingDailog.sEditFavoriteProgramPath[i].Trim().Length > 0)
                	{
                        bool bLvFind = false;
                        for (int j = 0; j < this.lvFavoriteFolderProgram.Items.Count; j++)
                        {
                            ListViewItem iItem = this.lvFavoriteFolderProgram.Items[j];
                            string sProgramPath = iItem.SubItems[0].Text;
                            if (frmSettingDailog.sEditFavoriteProgramPath[i].Trim().CompareTo(sProgramPath.Trim()) == 0)
                            {
                            	bLvFind = true;
                            	break;
                            }
                        }
                        if (bLvFind == false)
                        {
                            ListViewItem listItem = new ListViewItem(new string[] {frmSettingDailog.sEditFavoriteProgramPath[i], ""});
                            listItem.Checked = true;
                            this.lvFavoriteFolderProgram.Items.Add(listItem);
                            nCheckCnt++;
                        }
                	}
            	}
                this.txtFolderPath.Focus();
                this.ResumeLayout(false);
                // Any ticked row turns the program filter on and enlarges the form. Otherwise the
                // filter stays off and the form stays short.
                if (nCheckCnt > 0)
                {
                    ChgTargetProgram(true);
                }
                else
                {
                    ChgTargetProgram(false);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception during setup is caught here, so the dialog still opens with
                // whatever state was reached.
                new StackTrace();
            }
        }

        /// <summary>
        /// FormクローズイベントProcedure
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmFavoriteFolderEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Closing disposes every control one by one and nulls each field, in no particular
                // order of dependency. Read control values before close, never after it.
                this.btnCancel.Dispose();
                this.btnCancel = null;
                this.btnOK.Dispose();
                this.btnOK = null;
                this.groupBox1.Dispose();
                this.groupBox1 = null;
                this.label1.Dispose();
                this.label1 = null;
                this.txtFolderPath.Dispose();
                this.txtFolderPath = null;
                this.groupBoxSelectProgram.Dispose();
                this.groupBoxSelectProgram = null;
                this.btnFolderBrowse.Dispose();
                this.btnFolderBrowse = null;
                this.lvFavoriteFolderProgram.Dispose();
                this.lvFavoriteFolderProgram = null;
                this.columnHeaderProgramPath.Dispose();
                this.columnHeaderProgramPath = null;
                this.btnFavoriteAllCancel.Dispose();
                this.btnFavoriteAllCancel = null;
                this.contextMenuFavorite.Dispose();
                this.contextMenuFavorite = null;
                this.MenuItemAllCancel.Dispose();
                this.MenuItemAllCancel = null;
                this.columnHeaderTitle.Dispose();
                this.columnHeaderTitle = null;
                this.txtRegistProgramStatus.Dispose();
                this.txtRegistProgramStatus = null;
                this.checkBoxProgramSelect.Dispose();
                this.checkBoxProgramSelect = null;
                this.lblFavariteName.Dispose();
                this.lblFavariteName = null;
                this.txtFavariteName.Dispose();
                this.txtFavariteName = null;
                this.groupBoxIconSelect.Dispose();
                this.groupBoxIconSelect = null;
                this.cbIconResource.Dispose();
                this.cbIconResource = null;
                this.btnIconFileBrowse.Dispose();
                this.btnIconFileBrowse = null;
                this.radioIconFile.Dispose();
                this.radioIconFile = null;
                this.radioIconResource.Dispose();
                this.radioIconResource = null;
                // The preview image is a bitmap made by ToBitmap or Clone in DrawSelectIcon, not a
                // shared resource, so it is disposed before its PictureBox.
                if (this.pictureIcon.Image != null)
                {
                    this.pictureIcon.Image.Dispose();
                }
                this.pictureIcon.Dispose();
                this.pictureIcon = null;
                this.label2.Dispose();
                this.label2 = null;
            }
            catch (System.Exception ex)
            {
                new StackTrace();
            }
        }
        #region コントロールイベント制御

        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            DialogResult result;
            try
            {
                // フォルダ入力チェック
                if (this.txtFolderPath.Text.Trim().Length == 0)
                {
                    MessageBox.Show("フォルダが未入力です。", "お気に入りフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.txtFolderPath.Focus();
                    this.txtFolderPath.SelectAll();
                    // btnOK has no DialogResult (taken out of the designer for Mono), so the form
                    // closes only at the end of this handler and an early return keeps it open. The
                    // reset to None here and at every early return below is harmless.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }
                else if (!System.IO.Directory.Exists(this.txtFolderPath.Text.Trim()))
                {
                	// A folder that doesn't exist only brings a warning. Choosing OK goes on, and
                	// the trimmed path is saved as typed.
                	result = MessageBox.Show(this.txtFolderPath.Text.Trim() + " は無効なフォルダです。"
                	                         + "登録しますか？", "お気に入りフォルダ", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                	if (result != DialogResult.OK)
                	{
                		this.txtFolderPath.Focus();
                    	this.txtFolderPath.SelectAll();
                    	this.DialogResult = System.Windows.Forms.DialogResult.None;
                    	return;
                	}
                }
                
                // アイコン入力チェック
                if (this.radioIconFile.Checked && !bSelectedFileBrowseIcon)
                {
                	// File-icon mode needs an icon that was actually chosen. The static flag set
                	// in the constructor or in btnIconFileBrowse_Click records that.
                	MessageBox.Show("アイコンが未選択です。参照ボタンからアイコンを選択してください。", "お気に入りフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.btnIconFileBrowse.Focus();
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;                   
                }
                
                // プログラム登録件数チェック
                int nCheckedListItemCount = 0;
                // Counts the ticked rows. This count decides both the confirmation below and the
                // upper limit.
                for (int i = 0; i < this.lvFavoriteFolderProgram.Items.Count; i++)
                {
                	if (this.lvFavoriteFolderProgram.Items[i].Checked == true) { nCheckedListItemCount++; }
                }
                // When the filter box is off but rows are still ticked, the user either clears
                // every tick and goes on with the count reset to 0, or returns to the dialog with
                // nothing changed.
                if (this.checkBoxProgramSelect.Checked == false && nCheckedListItemCount > 0)
                {
                	result = MessageBox.Show(nCheckedListItemCount.ToString() + "件のプログラムが指定されています。"
                	                         + Environment.NewLine + "指定を解除しますか？", "お気に入りフォルダ", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                	if (result != DialogResult.OK)
                	{
                		this.DialogResult = System.Windows.Forms.DialogResult.None;
                    	return;
                	}
                	// 全件チェック解除
                    for (int i = 0; i < this.lvFavoriteFolderProgram.Items.Count; i++)
                    {
                        this.lvFavoriteFolderProgram.Items[i].Checked = false;
                    }
                    nCheckedListItemCount = 0;
                }
                // At most 49 ticked programs can pass. For example, 49 ticked rows are saved,
                // while 50 stop here with the message.
                if (nCheckedListItemCount >= 50)
                {
                	MessageBox.Show("プログラムは" + 50.ToString() + "件以上登録できません。"
                	                + Environment.NewLine + "不要なプログラムの選択を解除してください。", "お気に入りフォルダ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.lvFavoriteFolderProgram.Focus();
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;                   
                }

                // The shared fields are overwritten only after every check passes, so a rejected
                // OK leaves folder, name and program list unchanged. The icon index and bitmaps
                // are the exception, because other handlers have already updated them.
                frmSettingDailog.sEditFavoriteFolderPath = this.txtFolderPath.Text.Trim();
                frmSettingDailog.sEditFavoriteName = this.txtFavariteName.Text.Trim();
                // The path array is rebuilt from an empty array and grows by one for each ticked
                // row, in list order. Example: ticked rows 0 and 2 give an array of length 2
                // holding their untrimmed paths.
                Array.Resize<string>(ref frmSettingDailog.sEditFavoriteProgramPath, 0);
                for (int i = 0; i < this.lvFavoriteFolderProgram.Items.Count; i++)
                {
                	if (this.lvFavoriteFolderProgram.Items[i].Checked == true)
                	{
                		int nArrayIndex = frmSettingDailog.sEditFavoriteProgramPath.Length;
                		Array.Resize<string>(ref frmSettingDailog.sEditFavoriteProgramPath, nArrayIndex + 1);
                        frmSettingDailog.sEditFavoriteProgramPath[nArrayIndex] = this.lvFavoriteFolderProgram.Items[i].Text;
                	}
                }
                // Resource mode stores the combo index. File mode sets only the type, because
                // btnIconFileBrowse_Click has already stored the file path, icon index and
                // bitmaps.
                if (this.radioIconResource.Checked)
                {
                	frmSettingDailog.nEditFavoriteIconType = 0;
                	frmSettingDailog.nEditFavoriteIconResourceIndex = cbIconResource.SelectedIndex;
                }
                else
                {
                	frmSettingDailog.nEditFavoriteIconType = 1;
                }

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (System.Exception ex)
            {
                new StackTrace();
            }
        }

        /// <summary>
        /// キャンセル押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Closes without writing the folder, name or program list back to the shared
                // fields.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
            catch (System.Exception ex)
            {
                new StackTrace();
            }
        }

        /// <summary>
        /// フォルダパス入力エリアフォーカスイン時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void txtFolderPath_Enter(object sender, System.EventArgs e)
		{
		    try
		    {
		        // Selecting all on entry lets typing replace the whole path. An empty box is left
		        // alone.
		        if (this.txtFolderPath.Text.Length > 0 )
		        {
		            this.txtFolderPath.SelectAll();
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// フォルダパス入力エリアフォーカスアウト時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void txtFolderPath_Leave(object sender, System.EventArgs e)
		{
		    try
		    {
		        if (this.txtFolderPath.Text.Length > 0 )
		        {
		            // Select(0, 0) moves the caret to the start and clears the highlight. Because
		            // HideSelection is false, the highlight would otherwise stay visible after
		            // focus leaves.
		            this.txtFolderPath.Select(0, 0);
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// ファイル名称入力エリアフォーカスイン時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void txtFavariteName_Enter(object sender, System.EventArgs e)
		{
		    try
		    {
		        if (this.txtFavariteName.Text.Length > 0 )
		        {
		            // Same select-all on entry as the folder box, so typing replaces the whole
		            // name.
		            this.txtFavariteName.SelectAll();
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// ファイル名称入力エリアフォーカスアウト時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void txtFavariteName_Leave(object sender, System.EventArgs e)
		{
		    try
		    {
		        if (this.txtFavariteName.Text.Length > 0 )
		        {
		            // Clears the highlight kept visible by HideSelection = false, as for the
		            // folder box.
		            this.txtFavariteName.Select(0, 0);
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// ドラッグ中処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void txtFolderPath_DragEnter(object sender, DragEventArgs e)
		{
		    try
		    {
		        // Only file-drop data shows the copy cursor. Any other data is refused, so
		        // DragDrop never sees it.
		        if(e.Data.GetDataPresent(DataFormats.FileDrop))
		        {
		            //ドラッグされたデータ形式を調べ、ファイルのときはコピーとする
		            e.Effect = DragDropEffects.Copy;
		        }
		        else
		        {
		            //ファイル以外は受け付けない
		            e.Effect = DragDropEffects.None;
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// ドラッグドロップ時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void txtFolderPath_DragDrop(object sender, DragEventArgs e)
		{
		    try
		    {
		        if (e.Data.GetDataPresent(DataFormats.FileDrop))
		        {
		            //ドラッグアンドドロップされたファイル名を取得する
		            string[] fileNames =
		                (string[])e.Data.GetData(DataFormats.FileDrop,false);
		            // Only the first dropped item is used, and only when it is an existing folder.
		            // Dropped files and any extra items are ignored.
		            if (fileNames.Length >= 1 && Directory.Exists((fileNames[0])))
		            {
			            txtFolderPath.Text = fileNames[0];
		            }
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// フォルダ参照ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnFolderBrowse_Click(object sender, System.EventArgs e)
		{
		    try
		    {
				// The browser opens at the typed folder only when that folder exists. Otherwise it
				// opens at its default location.
				FolderBrowserDialog fdr = new FolderBrowserDialog();
				fdr.Description = "お気に入りフォルダを指定してください。";
			
				//初期フォルダを指定する
				if (this.txtFolderPath.Text.Trim().Length > 0 && System.IO.Directory.Exists(this.txtFolderPath.Text.Trim()))
				{
					fdr.SelectedPath = this.txtFolderPath.Text.Trim();
				}

				//ダイアログを表示する
				if (fdr.ShowDialog() == DialogResult.OK)
				{
					// Cancelling the browser keeps the typed text.
					this.txtFolderPath.Text = fdr.SelectedPath;
				}
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// 全選択解除ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnFavoriteAllCancel_Click(object sender, System.EventArgs e)
		{
		    try
		    {
		        // Each row that is unticked raises lvFavoriteFolderProgram_ItemChecked, which
		        // refreshes the status text.
		        for (int i = 0; i < this.lvFavoriteFolderProgram.Items.Count; i++)
		        {
		            this.lvFavoriteFolderProgram.Items[i].Checked = false;
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// コンテキストメニューの全選択解除押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void MenuItemAllCancel_Click(object sender, System.EventArgs e)
		{
		    try
		    {
		        // Does the same as the button above for the list's context menu. Each untick
		        // raises the ItemChecked handler.
		        for (int i = 0; i < this.lvFavoriteFolderProgram.Items.Count; i++)
		        {
		            this.lvFavoriteFolderProgram.Items[i].Checked = false;
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// プログラムチェックボックス変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void lvFavoriteFolderProgram_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
		    try
		    {
		        // Recounts all rows on every tick change instead of tracking a difference, so the
		        // status stays right however many rows change. Example: three ticked rows show a
		        // count of 3, and none shows the message that every program is targeted.
		        int nCheckCnt = 0;
		        for (int i = 0; i < this.lvFavoriteFolderProgram.Items.Count; i++)
		        {
		            if (this.lvFavoriteFolderProgram.Items[i].Checked == true)
		            {
		            	nCheckCnt++;
		            }
		        }
		        if (nCheckCnt == 0)
		        {
		        	this.txtRegistProgramStatus.Text = "未指定(全プログラム対象となります)";
		        }
		        else
		        {
		        	this.txtRegistProgramStatus.Text = nCheckCnt.ToString() + "件のプログラムが選択中です";
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// キー押上記処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void frmFavoriteFolderEdit_KeyUp(object sender, KeyEventArgs e)
		{
		    try
		    {
		        // KeyPreview is on, so F1 reaches this form-level handler even while a child
		        // control has focus.
		        if (e.KeyCode == System.Windows.Forms.Keys.F1)
		        {
		            // The request goes to the main form's window through the handle kept in
		            // MainForm.hMainForm. The form's own code does nothing more.
		            clsWinAPI.PostMessage(MainForm.hMainForm, WM_COMMAND, 100u, 240u);
		        }
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}

        /// <summary>
        /// ヘルプクリック時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void frmFavoriteFolderEdit_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
		    try
		    {
		        // Cancelling the event stops the standard help-cursor mode, and the same message
		        // as the F1 key is posted instead.
		        e.Cancel = true;
		        clsWinAPI.PostMessage(MainForm.hMainForm, WM_COMMAND, 100u, 240u);
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
		}
		
        /// <summary>
        /// アイコン指定ラジオボタン変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioIcon_CheckedChanged(object sender, EventArgs e)
        {
		    try
		    {
		    	// Both radio buttons share this handler. One switch raises it twice, once for the
		    	// button that is unchecked and once for the button that is checked.
		    	SetIconSelectCtrl();
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
        }
        /// <summary>
        /// Enables only the input for the chosen icon source, the combo for predefined icons or the
        /// browse button for files, then redraws the preview.
        /// </summary>
        private void SetIconSelectCtrl()
        {
		    try
		    {
            	if (radioIconResource.Checked)
            	{
            		cbIconResource.Enabled = true;
            		btnIconFileBrowse.Enabled = false;
            	}
            	else
            	{
            		cbIconResource.Enabled = false;
            		btnIconFileBrowse.Enabled = true;
            	}
            	DrawSelectIcon();
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
        }
        /// <summary>
        /// プログラム指定チェックボックス変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxProgramSelect_CheckedChanged(object sender, System.EventArgs e)
        {
		    try
		    {
		    	// Passes the new state on. ChgTargetProgram then sets the box to the same value,
		    	// which raises no second event.
		    	ChgTargetProgram(this.checkBoxProgramSelect.Checked);
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
        }
        
        /// <summary>
        /// プログラム指定の有効・無効を切り替える
        /// </summary>
        /// <param name="bProgramSelect"></param>
        private void ChgTargetProgram(bool bProgramSelect)
        {
		    try
		    {
		    	// Height 522 (360 + 162) shows the program group box, and 310 cuts the form off
		    	// above it. The OK and Cancel buttons are anchored to the bottom, so they move
		    	// with the new height.
		    	if (bProgramSelect)
		    	{
		    		this.Height = 360 + 162;
		            // Setting Checked here can re-enter this method once through
		            // checkBoxProgramSelect_CheckedChanged. The inner call finds the value already
		            // set and raises no further event.
		            this.checkBoxProgramSelect.Checked = true;
		            this.groupBoxSelectProgram.Enabled = true;
		            this.lvFavoriteFolderProgram.Enabled = true;
		            this.txtRegistProgramStatus.Enabled = true;
		            this.btnFavoriteAllCancel.Enabled = true;
		    	}
		    	else
		    	{
		    		this.Height = 310;
		            this.checkBoxProgramSelect.Checked = false;
		            this.groupBoxSelectProgram.Enabled = false;
		            this.lvFavoriteFolderProgram.Enabled = false;
		            this.txtRegistProgramStatus.Enabled = false;
		            this.btnFavoriteAllCancel.Enabled = false;
		    	}
		    }
		    catch(System.Exception ex)
		    {
		        new StackTrace();
		    }
        }

        /// <summary>
        /// ドロップダウンリスト選択変更時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbIconResource_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            	// The shared index is updated on every selection change, not only on OK, because
            	// DrawSelectIcon reads the shared field rather than the combo.
            	frmSettingDailog.nEditFavoriteIconResourceIndex  = cbIconResource.SelectedIndex;
            	DrawSelectIcon();
            }
            catch (System.Exception ex)
            {
                new StackTrace();
            }
        }
        
        /// <summary>
        /// 選択色アイコン表示
        /// </summary>
        private void DrawSelectIcon()
        {
            try
            {
            	// The preview is cleared first. Each branch below then assigns a newly made
            	// bitmap.
            	this.pictureIcon.Image = null;
            	if (radioIconResource.Checked)
            	{
            		// The cases follow the combo order set in the constructor. 0 and any unmatched
            		// value use the default icon.
            		switch (frmSettingDailog.nEditFavoriteIconResourceIndex)
            		{
            			case 1 : this.pictureIcon.Image = MainResource.IconFavoriteFolderWhite.ToBitmap(); break;
            			case 2 : this.pictureIcon.Image = MainResource.IconFavoriteFolderBlue.ToBitmap(); break;
            			case 3 : this.pictureIcon.Image = MainResource.IconFavoriteFolderCyan.ToBitmap(); break;
            			case 4 : this.pictureIcon.Image = MainResource.IconFavoriteFolderGreen.ToBitmap(); break;
            			case 5 : this.pictureIcon.Image = MainResource.IconFavoriteFolderMagenta.ToBitmap(); break;
            			case 6 : this.pictureIcon.Image = MainResource.IconFavoriteFolderPurple.ToBitmap(); break;
            			case 7 : this.pictureIcon.Image = MainResource.IconFavoriteFolderRed.ToBitmap(); break;
            			default : this.pictureIcon.Image = MainResource.IconFavoriteFolderYellow.ToBitmap(); break;
            		}
            	}
            	else
            	{
            		// File mode shows a clone of the large bitmap, so disposing the preview on
            		// close leaves the shared bitmap intact. A placeholder icon is shown when no
            		// bitmap is set.
            		if (frmSettingDailog.bitmapEditFavoriteLarge != null)
            		{	
            			this.pictureIcon.Image = (Bitmap) frmSettingDailog.bitmapEditFavoriteLarge.Clone(); 
            		}
            		else
            		{	
            			this.pictureIcon.Image = MainResource.IconNone.ToBitmap(); 
            		}
            	}
            }
            catch(System.Exception ex)
            {
                new StackTrace();
            }
        }
        
        /// <summary>
        /// アイコンファイル選択ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIconFileBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
            	frmExtractIconSelect frmEtra = new frmExtractIconSelect();
            	
                // Centers the child dialog over this form. Example: widths 467 and 300 give (467 -
                // 300) / 2 = 83 with integer division, added to this form's Left.
                frmEtra.Left = ((this.Width - frmEtra.Width) / 2) + this.Left;
                frmEtra.Top = ((this.Height - frmEtra.Height) / 2) + this.Top;
            	
                // Passes the current path, the icon index (0 unless a file icon is already chosen)
                // and the current bitmaps to the child, which reads them from its static fields.
                frmEtra.txtBrowsePath.Text = frmSettingDailog.sEditFavoriteIconFilePath;
                if (frmSettingDailog.nEditFavoriteIconType == 1)
                {
                	frmExtractIconSelect.nIconIndex = frmSettingDailog.nEditFavoriteIconFileIndex;
                }
                else
                {
                	frmExtractIconSelect.nIconIndex = 0;
                }
                frmExtractIconSelect.bitmapEditSmall = frmSettingDailog.bitmapEditFavoriteSmall;
                frmExtractIconSelect.bitmapEditLarge = frmSettingDailog.bitmapEditFavoriteLarge;
                // Reading Handle creates the child's window, so the post has a target. The message
                // waits in the queue until ShowDialog starts the dialog's message loop.
                clsWinAPI.PostMessage(frmEtra.Handle, WM_COMMAND, 1u, 0u);
                if (frmEtra.ShowDialog() == DialogResult.OK)
                {
                	// On OK the file icon becomes the choice. The radios switch over, which calls
                	// SetIconSelectCtrl, and the path and index are copied from the child's static
                	// fields.
                	frmSettingDailog.nEditFavoriteIconType = 1;
                	radioIconResource.Checked = false;
                	radioIconFile.Checked = true;
                	frmSettingDailog.sEditFavoriteIconFilePath = frmExtractIconSelect.sBrowsePath;
                	frmSettingDailog.nEditFavoriteIconFileIndex = frmExtractIconSelect.nIconIndex;
                	// The old shared bitmaps are disposed and then replaced with clones of the
                	// child's bitmaps. The child's own bitmaps are disposed and nulled, so its
                	// static fields hold nothing between uses.
                	if (frmSettingDailog.bitmapEditFavoriteSmall != null) { frmSettingDailog.bitmapEditFavoriteSmall.Dispose(); }
                	if (frmSettingDailog.bitmapEditFavoriteLarge != null) { frmSettingDailog.bitmapEditFavoriteLarge.Dispose(); }
                	if (frmExtractIconSelect.bitmapEditSmall != null)
                	{
                		frmSettingDailog.bitmapEditFavoriteSmall = (Bitmap) frmExtractIconSelect.bitmapEditSmall.Clone();
                		frmSettingDailog.bitmapEditFavoriteLarge = (Bitmap) frmExtractIconSelect.bitmapEditLarge.Clone();
                		frmExtractIconSelect.bitmapEditSmall.Dispose();
                		frmExtractIconSelect.bitmapEditSmall = null;
                		frmExtractIconSelect.bitmapEditLarge.Dispose();	
                		frmExtractIconSelect.bitmapEditLarge = null;
                	}
                	// bEditFavoriteIconChange records the new file icon on the settings dialog.
                	// The local flag lets btnOK_Click accept file-icon mode.
                	frmSettingDailog.bEditFavoriteIconChange = true;
                	bSelectedFileBrowseIcon = true;
                	DrawSelectIcon();
                }
                // The child dialog is disposed whether the user pressed OK or cancelled.
                frmEtra.Dispose();
                frmEtra = null;
            }
            catch (System.Exception ex)
            {
                new StackTrace();
            }
        }
        #endregion
    }
}
