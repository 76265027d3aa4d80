using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace f_footmark
{
    public partial class frmFolderGroupEdit
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFolderGroupPath;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFolderGroupName;
        private System.Windows.Forms.GroupBox groupBoxIconSelect;
        private System.Windows.Forms.Button btnFolderBrowse;
        private System.Windows.Forms.PictureBox pictureIcon;
        private System.Windows.Forms.RadioButton radioIconFile;
        private System.Windows.Forms.RadioButton radioIconResource;
        private System.Windows.Forms.ComboBox cbIconResource;
        private System.Windows.Forms.Button btnIconFileBrowse;
        private System.Windows.Forms.CheckBox checkBoxSubFolder;
        private System.Windows.Forms.CheckBox checkBoxNoLearn;

        #region Windows Form Designer generated code

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">
        /// true:Resourece disposed
        /// false:not disposed
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxSubFolder = new System.Windows.Forms.CheckBox();
            this.groupBoxIconSelect = new System.Windows.Forms.GroupBox();
            this.cbIconResource = new System.Windows.Forms.ComboBox();
            this.btnIconFileBrowse = new System.Windows.Forms.Button();
            this.radioIconFile = new System.Windows.Forms.RadioButton();
            this.radioIconResource = new System.Windows.Forms.RadioButton();
            this.pictureIcon = new System.Windows.Forms.PictureBox();
            this.btnFolderBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFolderGroupPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFolderGroupName = new System.Windows.Forms.TextBox();
            this.checkBoxNoLearn = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBoxIconSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(342, 291);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 907;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(236, 291);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 25);
            this.btnOK.TabIndex = 906;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.checkBoxNoLearn);
            this.groupBox1.Controls.Add(this.checkBoxSubFolder);
            this.groupBox1.Controls.Add(this.groupBoxIconSelect);
            this.groupBox1.Controls.Add(this.btnFolderBrowse);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtFolderGroupPath);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtFolderGroupName);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(429, 267);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "フォルダグループ";
            // 
            // checkBoxSubFolder
            // 
            this.checkBoxSubFolder.AutoSize = true;
            this.checkBoxSubFolder.Location = new System.Drawing.Point(20, 91);
            this.checkBoxSubFolder.Name = "checkBoxSubFolder";
            this.checkBoxSubFolder.Size = new System.Drawing.Size(131, 16);
            this.checkBoxSubFolder.TabIndex = 6;
            this.checkBoxSubFolder.Text = "下位フォルダに適用(&S)";
            this.checkBoxSubFolder.UseVisualStyleBackColor = true;
            // 
            // groupBoxIconSelect
            // 
            this.groupBoxIconSelect.Controls.Add(this.cbIconResource);
            this.groupBoxIconSelect.Controls.Add(this.btnIconFileBrowse);
            this.groupBoxIconSelect.Controls.Add(this.radioIconFile);
            this.groupBoxIconSelect.Controls.Add(this.radioIconResource);
            this.groupBoxIconSelect.Controls.Add(this.pictureIcon);
            this.groupBoxIconSelect.Location = new System.Drawing.Point(20, 122);
            this.groupBoxIconSelect.Name = "groupBoxIconSelect";
            this.groupBoxIconSelect.Size = new System.Drawing.Size(387, 100);
            this.groupBoxIconSelect.TabIndex = 7;
            this.groupBoxIconSelect.TabStop = false;
            this.groupBoxIconSelect.Text = "アイコン";
            // 
            // cbIconResource
            // 
            this.cbIconResource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIconResource.FormattingEnabled = true;
            this.cbIconResource.Location = new System.Drawing.Point(199, 27);
            this.cbIconResource.Name = "cbIconResource";
            this.cbIconResource.Size = new System.Drawing.Size(104, 20);
            this.cbIconResource.TabIndex = 10;
            this.cbIconResource.SelectedIndexChanged += new System.EventHandler(this.cbIconResource_SelectedIndexChanged);
            // 
            // btnIconFileBrowse
            // 
            this.btnIconFileBrowse.Location = new System.Drawing.Point(199, 57);
            this.btnIconFileBrowse.Name = "btnIconFileBrowse";
            this.btnIconFileBrowse.Size = new System.Drawing.Size(64, 25);
            this.btnIconFileBrowse.TabIndex = 11;
            this.btnIconFileBrowse.Text = "参照(&E)...";
            this.btnIconFileBrowse.UseVisualStyleBackColor = true;
            this.btnIconFileBrowse.Click += new System.EventHandler(this.btnIconFileBrowse_Click);
            // 
            // radioIconFile
            // 
            this.radioIconFile.AutoSize = true;
            this.radioIconFile.Location = new System.Drawing.Point(72, 61);
            this.radioIconFile.Name = "radioIconFile";
            this.radioIconFile.Size = new System.Drawing.Size(110, 16);
            this.radioIconFile.TabIndex = 9;
            this.radioIconFile.TabStop = true;
            this.radioIconFile.Text = "ファイルから取得(&I)";
            this.radioIconFile.UseVisualStyleBackColor = true;
            this.radioIconFile.CheckedChanged += new System.EventHandler(this.radioIcon_CheckedChanged);
            // 
            // radioIconResource
            // 
            this.radioIconResource.AutoSize = true;
            this.radioIconResource.Location = new System.Drawing.Point(72, 28);
            this.radioIconResource.Name = "radioIconResource";
            this.radioIconResource.Size = new System.Drawing.Size(121, 16);
            this.radioIconResource.TabIndex = 8;
            this.radioIconResource.TabStop = true;
            this.radioIconResource.Text = "定義済みアイコン(&R)";
            this.radioIconResource.UseVisualStyleBackColor = true;
            this.radioIconResource.CheckedChanged += new System.EventHandler(this.radioIcon_CheckedChanged);
            // 
            // pictureIcon
            // 
            this.pictureIcon.BackColor = System.Drawing.Color.Transparent;
            this.pictureIcon.Location = new System.Drawing.Point(21, 35);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureIcon.TabIndex = 1;
            this.pictureIcon.TabStop = false;
            // 
            // btnFolderBrowse
            // 
            this.btnFolderBrowse.Location = new System.Drawing.Point(343, 54);
            this.btnFolderBrowse.Name = "btnFolderBrowse";
            this.btnFolderBrowse.Size = new System.Drawing.Size(64, 25);
            this.btnFolderBrowse.TabIndex = 5;
            this.btnFolderBrowse.Text = "参照(&B)...";
            this.btnFolderBrowse.UseVisualStyleBackColor = true;
            this.btnFolderBrowse.Click += new System.EventHandler(this.btnFolderBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "フォルダ(&F)";
            // 
            // txtFolderGroupPath
            // 
            this.txtFolderGroupPath.AllowDrop = true;
            this.txtFolderGroupPath.HideSelection = false;
            this.txtFolderGroupPath.Location = new System.Drawing.Point(95, 57);
            this.txtFolderGroupPath.MaxLength = 1024;
            this.txtFolderGroupPath.Name = "txtFolderGroupPath";
            this.txtFolderGroupPath.Size = new System.Drawing.Size(242, 19);
            this.txtFolderGroupPath.TabIndex = 4;
            this.txtFolderGroupPath.Leave += new System.EventHandler(this.txtFolderGroupPath_Leave);
            this.txtFolderGroupPath.Enter += new System.EventHandler(this.txtFolderGroupPath_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "グループ名(&N)";
            // 
            // txtFolderGroupName
            // 
            this.txtFolderGroupName.AllowDrop = true;
            this.txtFolderGroupName.HideSelection = false;
            this.txtFolderGroupName.Location = new System.Drawing.Point(95, 27);
            this.txtFolderGroupName.MaxLength = 30;
            this.txtFolderGroupName.Name = "txtFolderGroupName";
            this.txtFolderGroupName.Size = new System.Drawing.Size(242, 19);
            this.txtFolderGroupName.TabIndex = 2;
            this.txtFolderGroupName.Leave += new System.EventHandler(this.txtFolderGroupName_Leave);
            this.txtFolderGroupName.Enter += new System.EventHandler(this.txtFolderGroupName_Enter);
            // 
            // checkBoxNoLearn
            // 
            this.checkBoxNoLearn.AutoSize = true;
            this.checkBoxNoLearn.Location = new System.Drawing.Point(20, 236);
            this.checkBoxNoLearn.Name = "checkBoxNoLearn";
            this.checkBoxNoLearn.Size = new System.Drawing.Size(122, 16);
            this.checkBoxNoLearn.TabIndex = 12;
            this.checkBoxNoLearn.Text = "履歴取得対象外(&L)";
            this.checkBoxNoLearn.UseVisualStyleBackColor = true;
            // 
            // frmFolderGroupEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(455, 329);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFolderGroupEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "フォルダグループ";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmFolderGroupEdit_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFolderGroupEdit_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxIconSelect.ResumeLayout(false);
            this.groupBoxIconSelect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        public frmFolderGroupEdit()
        {
            InitializeComponent();

            try
            {
                this.SuspendLayout();

                this.Icon = MainResource.f_footmark;
                this.Text = frmSettingDailog.sEditFolderGroupTitle;

                //system menu disable
                clsCommonFunction.DisableSystemMenu(this.Handle, true, false, true, true, true, false);

                this.txtFolderGroupName.Text = frmSettingDailog.sEditFolderGroupName;
                this.txtFolderGroupName.MaxLength = 30;
                this.checkBoxSubFolder.Checked = frmSettingDailog.bEditFolderGroupSubFolder;
                this.checkBoxNoLearn.Checked = frmSettingDailog.bEditFolderGroupNoHistory;
                this.txtFolderGroupPath.Text = frmSettingDailog.sEditFolderGroupPath;
                bSelectedFileBrowseIcon = false;
                if (frmSettingDailog.nEditFolderGroupIconType == 2)
                {
                    this.radioIconResource.Checked = false;
                    this.radioIconFile.Checked = true;
                    if (frmSettingDailog.bitmapEditFolderGroupSmall != null)
                    {
                        bSelectedFileBrowseIcon = true;
                    }
                }
                else
                {
                    this.radioIconResource.Checked = true;
                    this.radioIconFile.Checked = false;
                }
                cbIconResource.Items.Clear();
                cbIconResource.Items.Add("通常");
                cbIconResource.Items.Add("白");
                cbIconResource.Items.Add("青");
                cbIconResource.Items.Add("シアン");
                cbIconResource.Items.Add("緑");
                cbIconResource.Items.Add("マゼンタ");
                cbIconResource.Items.Add("紫");
                cbIconResource.Items.Add("赤");
                if (frmSettingDailog.nEditFolderGroupIconType == 1)
                {
                    if (frmSettingDailog.nEditGroupIconResourceIndex >= 0 && frmSettingDailog.nEditGroupIconResourceIndex < cbIconResource.Items.Count)
                    {
                        cbIconResource.SelectedIndex = frmSettingDailog.nEditGroupIconResourceIndex;
                    }
                    else
                    {
                        cbIconResource.SelectedIndex = 0;
                    }
                }
                else if (frmSettingDailog.nEditFolderGroupIconType == 0)
                {
                    cbIconResource.SelectedIndex = 0;
                }
                else
                {
                    cbIconResource.SelectedIndex = 0;
                }
                SetIconSelectCtrl();
                this.ResumeLayout(false);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }
        #endregion

        /// <summary>
        /// [EVENT]FormClosed
        /// </summary>
        private void frmFolderGroupEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // コントロールの破棄
                this.btnCancel.Dispose();
                this.btnCancel = null;
                this.btnOK.Dispose();
                this.btnOK = null;
                this.groupBox1.Dispose();
                this.groupBox1 = null;
                this.label2.Dispose();
                this.label2 = null;
                this.txtFolderGroupPath.Dispose();
                this.txtFolderGroupPath = null;
                this.label1.Dispose();
                this.label1 = null;
                this.txtFolderGroupName.Dispose();
                this.txtFolderGroupName = null;
                this.groupBoxIconSelect.Dispose();
                this.groupBoxIconSelect = null;
                this.btnFolderBrowse.Dispose();
                this.btnFolderBrowse = null;
                if (this.pictureIcon.Image != null)
                {
                    this.pictureIcon.Image.Dispose();
                }
                this.pictureIcon.Dispose();
                this.pictureIcon = null;
                this.radioIconFile.Dispose();
                this.radioIconFile = null;
                this.radioIconResource.Dispose();
                this.radioIconResource = null;
                this.cbIconResource.Dispose();
                this.cbIconResource = null;
                this.btnIconFileBrowse.Dispose();
                this.btnIconFileBrowse = null;
                this.checkBoxSubFolder.Dispose();
                this.checkBoxSubFolder = null;
                this.checkBoxNoLearn.Dispose();
                this.checkBoxNoLearn = null;
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        #region private Method
        /// <summary>
        /// [EVENT]OKボタン
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // validation check
                // 入力チェック
                if (this.txtFolderGroupName.Text.Length == 0)
                {
                    MessageBox.Show("グループ名が未入力です。", "フォルダグループ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.txtFolderGroupName.Focus();
                    this.txtFolderGroupName.SelectAll();
                    DialogResult = DialogResult.None;
                    return;
                }
                if (this.txtFolderGroupPath.Text.Trim().Length == 0)
                {
                    MessageBox.Show("フォルダが未入力です。", "フォルダグループ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.txtFolderGroupPath.Focus();
                    this.txtFolderGroupPath.SelectAll();
                    DialogResult = DialogResult.None;
                    return;
                }

                string sDirectory = this.txtFolderGroupPath.Text.Trim();
                if (sDirectory.Substring(sDirectory.Length - 1, 1).Equals(Path.DirectorySeparatorChar.ToString()) && sDirectory.Length != 3)
                {
                    sDirectory = sDirectory.Substring(0, sDirectory.Length - 1);
                }
                this.txtFolderGroupPath.Text = sDirectory;
                if (this.radioIconFile.Checked && !bSelectedFileBrowseIcon)
                {
                    MessageBox.Show("アイコンが未選択です。参照ボタンからアイコンを選択してください。", "フォルダグループ", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.btnIconFileBrowse.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
                frmSettingDailog.sEditFolderGroupName = this.txtFolderGroupName.Text;
                frmSettingDailog.sEditFolderGroupPath = this.txtFolderGroupPath.Text.Trim();
                frmSettingDailog.bEditFolderGroupSubFolder = this.checkBoxSubFolder.Checked;
                frmSettingDailog.bEditFolderGroupNoHistory = this.checkBoxNoLearn.Checked;
                if (this.radioIconResource.Checked)
                {
                    if (this.cbIconResource.SelectedIndex == 0)
                    {
                        frmSettingDailog.nEditFolderGroupIconType = 0;
                        frmSettingDailog.nEditGroupIconResourceIndex = 0;
                    }
                    else
                    {
                        frmSettingDailog.nEditFolderGroupIconType = 1;
                        frmSettingDailog.nEditGroupIconResourceIndex = this.cbIconResource.SelectedIndex;
                    }
                }
                else
                {
                    frmSettingDailog.nEditFolderGroupIconType = 2;
                }
                
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// [EVENT]cancel button
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }
        #endregion

        private void btnFolderBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog fbd = new FolderBrowserDialog();
                fbd.Description = "対象となるフォルダを指定してください。";
                if (txtFolderGroupPath.Text.Trim().Length > 0)
                {
                    if (Directory.Exists(txtFolderGroupPath.Text.Trim()))
                    {
                        fbd.SelectedPath = txtFolderGroupPath.Text.Trim();
                    }
                }
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    txtFolderGroupPath.Text = fbd.SelectedPath;
                }
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// [EVENT]Enter
        /// </summary>
        private void txtFolderGroupName_Enter(object sender, EventArgs e)
        {
            try
            {
                if (txtFolderGroupName.Text.Length > 0)
                {
                    txtFolderGroupName.SelectAll();
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }


        /// <summary>
        /// [EVENT]Leave
        /// </summary>
        private void txtFolderGroupName_Leave(object sender, EventArgs e)
        {
            try
            {
                if (txtFolderGroupName.Text.Length > 0)
                {
                    txtFolderGroupName.Select(0, 0);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// [EVENT]Enter
        /// </summary>
        private void txtFolderGroupPath_Enter(object sender, EventArgs e)
        {
            try
            {
                if (txtFolderGroupPath.Text.Length > 0)
                {
                    txtFolderGroupPath.SelectAll();
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }


        /// <summary>
        /// [EVENT]Leave
        /// </summary>
        private void txtFolderGroupPath_Leave(object sender, EventArgs e)
        {
            try
            {
                if (txtFolderGroupPath.Text.Length > 0)
                {
                    txtFolderGroupPath.Select(0, 0);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// [EVENT]ヘルプボタン
        /// </summary>
        private void frmFolderGroupEdit_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // ベースへの伝播をキャンセル
                e.Cancel = true;
                clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100u, MainForm.HELP_KEYINDEX_SETTING_FOLDER);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }
        private static bool bSelectedFileBrowseIcon = false;

        /// <summary>
        /// [EVENT]Check change
        /// </summary>
        private void radioIcon_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                SetIconSelectCtrl();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }
        private void SetIconSelectCtrl()
        {
            try
            {
                if (this.radioIconResource.Checked)
                {
                    cbIconResource.Enabled = true;
                    btnIconFileBrowse.Enabled = false;
                }
                else
                {
                    cbIconResource.Enabled = false;
                    btnIconFileBrowse.Enabled = true;
                }
                // アイコンの描画
                DrawSelectIcon();
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }

        /// <summary>
        /// [EVENT]抽出アイコンを変更
        /// </summary>
        private void cbIconResource_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // 抽出アイコンのインデックス保存
                frmSettingDailog.nEditGroupIconResourceIndex = this.cbIconResource.SelectedIndex;

                // アイコンの描画
                DrawSelectIcon();
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.StackTrace stackTrace = new StackTrace();
            }
        }
        private void DrawSelectIcon()
        {
            try
            {
                this.pictureIcon.Image = null;
                if (this.radioIconResource.Checked)
                {
                    switch (frmSettingDailog.nEditGroupIconResourceIndex)
                    {
                        case 1:
                            this.pictureIcon.Image = MainResource.IconFolderWhite.ToBitmap();
                            break;
                        case 2:
                            this.pictureIcon.Image = MainResource.IconFolderBlue.ToBitmap();
                            break;
                        case 3:
                            this.pictureIcon.Image = MainResource.IconFolderCyan.ToBitmap();
                            break;

                        case 4:
                            this.pictureIcon.Image = MainResource.IconFolderGreen.ToBitmap();
                            break;

                        case 5:
                            this.pictureIcon.Image = MainResource.IconFolderMagenta.ToBitmap();
                            break;

                        case 6:
                            this.pictureIcon.Image = MainResource.IconFolderPurple.ToBitmap();
                            break;

                        case 7:
                            this.pictureIcon.Image = MainResource.IconFolderRed.ToBitmap();
                            break;

                        default:
                            this.pictureIcon.Image = frmFolderList.imageLargeIcon.Images[frmFolderList.nIconFolderIndex[0]];
                            break;

                    }
                }
                else
                {
                    if (frmSettingDailog.bitmapEditFolderGroupLarge != null)
                    {
                        this.pictureIcon.Image = (System.Drawing.Bitmap)frmSettingDailog.bitmapEditFolderGroupLarge.Clone();
                    }
                    else
                    {
                        this.pictureIcon.Image = MainResource.IconNone.ToBitmap();
                    }
                }
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }
        private void btnIconFileBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                frmExtractIconSelect f = new frmExtractIconSelect();
                //親フォームとの中央位置を設定
                f.Left = (this.Width - f.Width) / 2 + this.Left;
                f.Top = (this.Height - f.Height) / 2 + this.Top;

                f.txtBrowsePath.Text = frmSettingDailog.sEditGroupIconFilePath;
                if (frmSettingDailog.nEditFolderGroupIconType == 2)
                {
                    frmExtractIconSelect.nIconIndex = frmSettingDailog.nEditGroupIconFileIndex;
                }
                else
                {
                    frmExtractIconSelect.nIconIndex = 0;
                }
                frmExtractIconSelect.bitmapEditSmall = frmSettingDailog.bitmapEditFolderGroupSmall;
                frmExtractIconSelect.bitmapEditLarge = frmSettingDailog.bitmapEditFolderGroupLarge;
                // アイコンを更新させる
                clsWinAPI.PostMessage(f.Handle, clsWinAPI.WM_COMMAND, 1u, 0u);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // ユーザ定義アイコン
                    frmSettingDailog.nEditFolderGroupIconType = 2;
                    radioIconResource.Checked = false;
                    radioIconFile.Checked = true;
                    // アイコンの元データパス
                    frmSettingDailog.sEditGroupIconFilePath = frmExtractIconSelect.sBrowsePath;
                    // ファイル選択のインデックス
                    frmSettingDailog.nEditGroupIconFileIndex = frmExtractIconSelect.nIconIndex;
                    // イメージを保持する為にコピー
                    if (frmSettingDailog.bitmapEditFolderGroupSmall != null)
                    {
                        frmSettingDailog.bitmapEditFolderGroupSmall.Dispose();
                    }
                    if (frmSettingDailog.bitmapEditFolderGroupLarge != null)
                    {
                        frmSettingDailog.bitmapEditFolderGroupLarge.Dispose();
                    }
                    if (frmExtractIconSelect.bitmapEditSmall != null)
                    {
                        frmSettingDailog.bitmapEditFolderGroupSmall = (System.Drawing.Bitmap)frmExtractIconSelect.bitmapEditSmall.Clone();
                        frmSettingDailog.bitmapEditFolderGroupLarge = (System.Drawing.Bitmap)frmExtractIconSelect.bitmapEditLarge.Clone();
                        frmExtractIconSelect.bitmapEditSmall.Dispose();
                        frmExtractIconSelect.bitmapEditSmall = null;
                        frmExtractIconSelect.bitmapEditLarge.Dispose();
                        frmExtractIconSelect.bitmapEditLarge = null;
                    }
                    frmSettingDailog.bEditFolderGroupIconChange = true;
                    bSelectedFileBrowseIcon = true;
                    // アイコンの描画
                    DrawSelectIcon();
                }
                f.Dispose();
                f = null;
            }
            catch (Exception exc)
            {
                StackTrace stackTrace = new StackTrace();
            }
        }
    }
}
