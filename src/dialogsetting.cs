/*
 * Provides two WinForms windows for the footmark program: a modal editor for one monitored
 * program's settings, and a borderless topmost message strip shown under another window.
 * frmProgramEdit reads the pending values from frmSettingDailog's static sEdit/bEdit/nEdit fields
 * in its constructor and fills its controls from them. On OK it validates new entries, writes the
 * values back to the same statics and closes with DialogResult.OK. frmPopupMessage.DisplayMessage
 * places the strip under a target window, sets its text and opacity and starts a timer. Each tick
 * of that timer shows or hides the strip according to the active window and slides it away once
 * the tick count runs out. ClearMessage stops the strip early, and the strip's context menu
 * changes the shared Program.settingData.
 */
using Microsoft.VisualBasic;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace f_footmark
{
    /// <summary>
    /// フォルダの足跡プログラム監視設定ダイアログ
    /// </summary>
    public class frmProgramEdit : System.Windows.Forms.Form
    {
        ///<summary>
        ///Required designer variable.
        ///</summary>

        #region メンバー変数のデフォルト宣言
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shows frmSettingDailog.sEditProgramPath; the box is read-only, so the path is not typed
        /// here.
        /// </summary>
        private System.Windows.Forms.TextBox txtProgramPath;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButtonActive;
        private System.Windows.Forms.RadioButton radioButtonIgnore;
        /// <summary>
        /// Maps to nEditGetUrl: checked saves 1 and unchecked saves 2. It is disabled when the
        /// program is ignored or when the default list excludes it from URL retrieval.
        /// </summary>
        private System.Windows.Forms.CheckBox checkGetUrl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Interval in seconds with one decimal place, from 0 to 999. It is stored in tenths of a
        /// second, so 2.5 here is saved as 25.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProgramTitle;
        /// <summary>
        /// Made visible only when the default program list marks this program's file name with
        /// nGetUrl 2.
        /// </summary>
        private System.Windows.Forms.Label lblNoUrlComment;
        /// <summary>
        /// Mirrors frmSettingDailog.bEditNoResize directly, both on load and on OK.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxNoSize;

        #endregion

        //类级变量
        private static bool bNoGetUrl;

        #region 解放

        /// <summary>
        /// リソースの後始末をします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // This form's InitializeComponent never assigns components, so the check keeps it
                // from being used while null. The child controls are disposed by base.Dispose
                // through the Controls collection.
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows フォーム デザイナからの生成コード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtProgramPath = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxNoSize = new System.Windows.Forms.CheckBox();
            this.lblNoUrlComment = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtProgramTitle = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.checkGetUrl = new System.Windows.Forms.CheckBox();
            this.radioButtonActive = new System.Windows.Forms.RadioButton();
            this.radioButtonIgnore = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.numericUpDownInterval.BeginInit();
            this.SuspendLayout();
            // 
            // txtProgramPath
            // 
            this.txtProgramPath.AllowDrop = true;
            this.txtProgramPath.Location = new System.Drawing.Point(24, 24);
            this.txtProgramPath.Name = "txtProgramPath";
            this.txtProgramPath.ReadOnly = true;
            this.txtProgramPath.Size = new System.Drawing.Size(310, 19);
            this.txtProgramPath.TabIndex = 0;
            this.txtProgramPath.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this.checkBoxNoSize);
            this.groupBox1.Controls.Add(this.lblNoUrlComment);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtProgramTitle);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numericUpDownInterval);
            this.groupBox1.Controls.Add(this.checkGetUrl);
            this.groupBox1.Controls.Add(this.radioButtonActive);
            this.groupBox1.Controls.Add(this.radioButtonIgnore);
            this.groupBox1.Location = new System.Drawing.Point(24, 52);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(315, 197);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "設定";
            // 
            // checkBoxNoSize
            // 
            this.checkBoxNoSize.AutoSize = true;
            this.checkBoxNoSize.Location = new System.Drawing.Point(40, 161);
            this.checkBoxNoSize.Name = "checkBoxNoSize";
            this.checkBoxNoSize.Size = new System.Drawing.Size(203, 16);
            this.checkBoxNoSize.TabIndex = 9;
            this.checkBoxNoSize.Text = "ダイアログサイズ・位置指定対象外(&P)";
            this.checkBoxNoSize.UseVisualStyleBackColor = true;
            // 
            // lblNoUrlComment
            // 
            this.lblNoUrlComment.AutoSize = true;
            this.lblNoUrlComment.Location = new System.Drawing.Point(125, 106);
            this.lblNoUrlComment.Name = "lblNoUrlComment";
            this.lblNoUrlComment.Size = new System.Drawing.Size(174, 12);
            this.lblNoUrlComment.TabIndex = 9;
            this.lblNoUrlComment.Text = "※URL取得対象外のプログラムです";
            this.lblNoUrlComment.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "タイトル(&T)";
            // 
            // txtProgramTitle
            // 
            this.txtProgramTitle.Location = new System.Drawing.Point(81, 21);
            this.txtProgramTitle.MaxLength = 1024;
            this.txtProgramTitle.Name = "txtProgramTitle";
            this.txtProgramTitle.Size = new System.Drawing.Size(211, 19);
            this.txtProgramTitle.TabIndex = 2;
            this.txtProgramTitle.Enter += new System.EventHandler(this.txtProgramTitle_Enter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(38, 134);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "表示間隔(&I)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(160, 134);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "秒";
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.DecimalPlaces = 1;
            this.numericUpDownInterval.Location = new System.Drawing.Point(105, 131);
            this.numericUpDownInterval.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownInterval.TabIndex = 7;
            this.numericUpDownInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownInterval.Enter += new System.EventHandler(this.numericUpDownInterval_Enter);
            // 
            // checkGetUrl
            // 
            this.checkGetUrl.AutoSize = true;
            this.checkGetUrl.Location = new System.Drawing.Point(40, 104);
            this.checkGetUrl.Name = "checkGetUrl";
            this.checkGetUrl.Size = new System.Drawing.Size(86, 16);
            this.checkGetUrl.TabIndex = 5;
            this.checkGetUrl.Text = "URL取得(&U)";
            this.checkGetUrl.UseVisualStyleBackColor = true;
            // 
            // radioButtonActive
            // 
            this.radioButtonActive.AutoSize = true;
            this.radioButtonActive.Location = new System.Drawing.Point(20, 76);
            this.radioButtonActive.Name = "radioButtonActive";
            this.radioButtonActive.Size = new System.Drawing.Size(139, 16);
            this.radioButtonActive.TabIndex = 4;
            this.radioButtonActive.TabStop = true;
            this.radioButtonActive.Text = "有効 ダイアログ監視 (&E)";
            this.radioButtonActive.UseVisualStyleBackColor = true;
            this.radioButtonActive.CheckedChanged += new System.EventHandler(this.radioButtonIgnore_CheckedChanged);
            // 
            // radioButtonIgnore
            // 
            this.radioButtonIgnore.AutoSize = true;
            this.radioButtonIgnore.Location = new System.Drawing.Point(20, 53);
            this.radioButtonIgnore.Name = "radioButtonIgnore";
            this.radioButtonIgnore.Size = new System.Drawing.Size(186, 16);
            this.radioButtonIgnore.TabIndex = 3;
            this.radioButtonIgnore.TabStop = true;
            this.radioButtonIgnore.Text = "無効 ダイアログ監視の対象外 (&D)";
            this.radioButtonIgnore.UseVisualStyleBackColor = true;
            this.radioButtonIgnore.CheckedChanged += new System.EventHandler(this.radioButtonIgnore_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(240, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 25);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(134, 260);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 25);
            this.btnOK.TabIndex = 100;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmProgramEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(363, 297);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtProgramPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProgramEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "プログラム別設定";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmProgramEdit_FormClosed);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmProgramEdit_HelpButtonClicked);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmProgramEdit_KeyUp);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.numericUpDownInterval.EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        #region 初期化
        /// <summary>
        /// 設定ダイアログ コンストラクタ
        /// </summary>
        public frmProgramEdit()
        {
            // Must run first: it creates the controls and wires both radio CheckedChanged
            // handlers, so the Checked assignments below already run
            // radioButtonIgnore_CheckedChanged.
            this.InitializeComponent();

            // Any exception is caught below, and every later step is skipped, including the
            // checkGetUrl handler hookup and ResumeLayout.
            try
            {
                //ウィンドウ初期化中はレイアウト処理を行わない
                this.SuspendLayout();

                #region ■メンバー変数初期値
                this.Icon = MainResource.f_footmark;  // アプリアイコン設定

                //システムメニューのサイズ変更，最小化，最大化を無効にする
                clsCommonFunction.DisableSystemMenu(this.Handle, true, false, true, true, true, false);

                #endregion

                #region ■プログラムパス行
                this.txtProgramPath.Text = frmSettingDailog.sEditProgramPath;
                this.txtProgramPath.ReadOnly = true;
                this.txtProgramPath.TabStop = false;
                #endregion

                #region ■プログラムタイトル行
                // タイトル設定初期化
                this.txtProgramTitle.Focus();
                // Cleared first so that a null sEditProgramTitle leaves an empty box.
                this.txtProgramTitle.Text = "";
                // 設定されているタイトルを入力
                if (frmSettingDailog.sEditProgramTitle != null)
                {
                    // MaxLength only limits typing, not text assigned in code, so longer titles
                    // are cut here. For example, a 1500-character title keeps its first 1024
                    // characters.
                    if (frmSettingDailog.sEditProgramTitle.Length > this.txtProgramTitle.MaxLength)
                    {
                        this.txtProgramTitle.Text = frmSettingDailog.sEditProgramTitle.Substring(0, this.txtProgramTitle.MaxLength);
                    }
                    else
                    {
                        this.txtProgramTitle.Text = frmSettingDailog.sEditProgramTitle;
                    }
                }
                #endregion

                #region ■無効な設定です行
                // The ignore flag decides which radio is checked and whether the URL and interval
                // controls are enabled. The radio handler also fires on these assignments and
                // applies the same enabling.
                if (frmSettingDailog.bEditIgnore == false)
                {
                    this.radioButtonIgnore.Checked = false;
                    this.radioButtonActive.Checked = true;
                    this.checkGetUrl.Enabled = true;
                    this.numericUpDownInterval.Enabled = true;
                }
                else
                {
                    this.radioButtonIgnore.Checked = true;
                    this.radioButtonActive.Checked = false;
                    this.checkGetUrl.Enabled = false;
                    this.numericUpDownInterval.Enabled = false;
                }
                #endregion

                #region ■URL取得行

                // Only 1 checks the box; any other value, including 2, leaves it unchecked.
                if (frmSettingDailog.nEditGetUrl == 1)
                {
                    this.checkGetUrl.Checked = true;
                }
                else
                {
                    this.checkGetUrl.Checked = false;
                }
                #endregion

                #region ダイアログサイズ・位置指定対象外
                this.checkBoxNoSize.Checked = frmSettingDailog.bEditNoResize;
                #endregion

                #region ■URL取得対象外の場合
                this.lblNoUrlComment.Visible = false;
                // bNoGetUrl is static, so it is shared by every instance and must be reset for
                // each dialog. radioButtonIgnore_CheckedChanged reads it so that switching to
                // active does not re-enable URL retrieval for an excluded program.
                bNoGetUrl = false;
                // デフォルト設定の場合
                System.IO.FileInfo fi = new System.IO.FileInfo(frmSettingDailog.sEditProgramPath);
                // Matches only the file name, case-insensitively through ToUpper, against
                // Program.defaultProgramUrl, and stops at the first name match whether or not that
                // entry has nGetUrl 2. For example, C:\Tools\FOO.EXE matches an entry named
                // foo.exe.
                for (int nDefaultCount = 0; nDefaultCount < Program.defaultProgramUrl.Length; nDefaultCount++)
                {
                    // 同名のファイルがある場合
                    if (fi.Name.ToUpper().CompareTo(Program.defaultProgramUrl[nDefaultCount].sProgramName.ToUpper()) == 0)
                    {
                        // URL取得対象外属性がある場合
                        if (Program.defaultProgramUrl[nDefaultCount].nGetUrl == 2)
                        {
                            // URL取得をしない
                            bNoGetUrl = true;

                            // Forcing the box unchecked overrides the stored nEditGetUrl, so OK
                            // will save 2 for such a program.
                            this.checkGetUrl.Enabled = false;
                            this.checkGetUrl.Checked = false;
                            this.lblNoUrlComment.Visible = true;
                            break;
                        }
                        break;
                    }
                }
                #endregion

                #region ■表示間隔設定行
                // nEditIntervalTime is in tenths, so 25 becomes 2.5. A value outside 0 to 999
                // throws here and lands in the catch. The checkGetUrl handler is attached only
                // after this, so the Checked assignments above do not show the Chrome notice.
                numericUpDownInterval.Value = (decimal)(frmSettingDailog.nEditIntervalTime / 10.0);
                #endregion
                #region ■URL取得設定をしたときのハンドラ
                // URL取得設定をしたときのハンドラ
                this.checkGetUrl.CheckedChanged += new EventHandler(this.checkGetUrl_CheckedChanged);
                #endregion

                //レイアウト処理を再開する
                this.ResumeLayout(false);
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region フォームクローズ
        /// <summary>
        /// 設定ダイアログのフォームを閉じるイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmProgramEdit_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                #region ■メンバー変数リソース解放
                // Each control is disposed and its field set to null when the form closes, so the
                // instance cannot be shown again. The null checks let a repeated run pass without
                // error.
                if (txtProgramPath != null)
                {
                    txtProgramPath.Dispose();
                    txtProgramPath = null;
                }
                if (groupBox1 != null)
                {
                    groupBox1.Dispose();
                    groupBox1 = null;
                }
                if (radioButtonActive != null)
                {
                    radioButtonActive.Dispose();
                    radioButtonActive = null;
                }
                if (radioButtonIgnore != null)
                {
                    radioButtonIgnore.Dispose();
                    radioButtonIgnore = null;
                }
                if (checkGetUrl != null)
                {
                    checkGetUrl.Dispose();
                    checkGetUrl = null;
                }
                if (label4 != null)
                {
                    label4.Dispose();
                    label4 = null;
                }
                if (label3 != null)
                {
                    label3.Dispose();
                    label3 = null;
                }
                if (numericUpDownInterval != null)
                {
                    numericUpDownInterval.Dispose();
                    numericUpDownInterval = null;
                }
                if (btnCancel != null)
                {
                    btnCancel.Dispose();
                    btnCancel = null;
                }
                if (btnOK != null)
                {
                    btnOK.Dispose();
                    btnOK = null;
                }
                if (label1 != null)
                {
                    label1.Dispose();
                    label1 = null;
                }
                if (txtProgramTitle != null)
                {
                    txtProgramTitle.Dispose();
                    txtProgramTitle = null;
                }
                if (lblNoUrlComment != null)
                {
                    lblNoUrlComment.Dispose();
                    lblNoUrlComment = null;
                }
                if (checkBoxNoSize != null)
                {
                    checkBoxNoSize.Dispose();
                    checkBoxNoSize = null;
                }
                #endregion
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region 設定ボタン
        /// <summary>
        /// 設定ダイアログのOKボタンを押したときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                #region ■監視プログラムを追加しているかのチェック(新規のみ)
                // 新規プログラム追加
                if (frmSettingDailog.sEditProgramPath.Length == 0)
                {
                    #region ■プログラムパスの入力チェック
                    // These checks run only for a new entry, recognised by an empty
                    // sEditProgramPath; an existing entry keeps its path and only its settings
                    // change. Each failing check warns, refocuses the path box and returns,
                    // leaving the dialog open.
                    if (txtProgramPath.Text.Trim().Length == 0)
                    {
                        MessageBox.Show("プログラムパスを入力してください。",
                            this.Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        txtProgramPath.Focus();
                        txtProgramPath.SelectAll();
                        // btnOK has no DialogResult (taken out of the designer for Mono), so an
                        // early return keeps the dialog open; the reset to None is harmless.
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    #endregion

                    #region ■ファイルの存在チェック
                    // Uses the trimmed text; File.Exists also returns false for a directory path.
                    if (File.Exists(txtProgramPath.Text.Trim()) == false)
                    {
                        MessageBox.Show(txtProgramPath.Text.Trim() + " は無効なプログラムです。" + Environment.NewLine +
                            "正しいパスを指定してください。",
                            this.Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        txtProgramPath.Focus();
                        txtProgramPath.SelectAll();
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    #endregion

                    #region ■プログラムの重複確認
                    // Compares full paths with CompareTo, which is case-sensitive, so C:\a.exe and
                    // c:\A.exe count as different entries.
                    for (int nDupCount = 0; nDupCount < Program.settingData.ProgramSetting.Length; nDupCount++)
                    {
                        if (Program.settingData.ProgramSetting[nDupCount].sProgramPath.CompareTo(txtProgramPath.Text.Trim()) == 0)
                        {
                            MessageBox.Show(txtProgramPath.Text.Trim() + " は既に登録済みです。" + Environment.NewLine +
                                "別のプログラムを指定するか、登録済みのプログラムを設定してください。",
                                this.Text, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            txtProgramPath.Focus();
                            txtProgramPath.SelectAll();
                            this.DialogResult = DialogResult.None;
                            return;
                        }
                    }
                    #endregion

                    // The new path is committed only after the empty, existence and duplicate
                    // checks all pass.
                    frmSettingDailog.sEditProgramPath = txtProgramPath.Text.Trim();
                }
                #endregion

                #region ■プログラムタイトル行
                // Saved exactly as typed, including an empty title.
                frmSettingDailog.sEditProgramTitle = txtProgramTitle.Text;

                #endregion

                #region ■足跡表示間隔指定行
                // TryParse's out argument replaces the initial value of dTemp. For example, Value
                // 2.5 becomes "2.5", then 2.5, then 25 tenths. ToString and TryParse both use the
                // current culture, so the decimal separator round-trips. If parsing fails,
                // nEditIntervalTime keeps its old value.
                Double dTemp = frmSettingDailog.nEditIntervalTime * 10;
                if (Double.TryParse(numericUpDownInterval.Value.ToString(), out dTemp) == true)
                {
                    frmSettingDailog.nEditIntervalTime = (int)(dTemp * 10);
                }
                #endregion

                #region ■無効の設定です行
                // The ignore setting is stored even while the URL and interval controls are
                // disabled, and those controls' values are saved as well.
                if (radioButtonIgnore.Checked == true)
                {
                    frmSettingDailog.bEditIgnore = true;
                }
                else
                {
                    frmSettingDailog.bEditIgnore = false;
                }
                #endregion

                #region ■URL取得行
                // Stores 1 for checked and 2 for unchecked, the same codes the constructor reads
                // and the default list uses.
                if ((checkGetUrl.Checked == true))
                {
                    frmSettingDailog.nEditGetUrl = 1;
                }
                else
                {
                    frmSettingDailog.nEditGetUrl = 2;
                }
                #endregion
                // ダイアログサイズ・位置指定対象外
                frmSettingDailog.bEditNoResize = checkBoxNoSize.Checked;
                // ダイアログ結果設定
                DialogResult = DialogResult.OK;

                // フォームを閉じる
                this.Close();
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region キャンセルボタン
        /// <summary>
        /// 設定ダイアログのキャンセルボタンを押したときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                // btnCancel already carries DialogResult.Cancel and is the form's CancelButton;
                // this handler sets the result explicitly and closes. FormClosed then disposes the
                // controls as on OK.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region チェックボックスが押された
        /// <summary>
        /// 処理を行うプログラムと行わないプログラムのラジオ設定が変更されたときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonIgnore_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Both radios share this handler, and it branches on the current state rather than
                // on sender, so it gives the same result whichever radio raised it.
                if (this.radioButtonActive.Checked)
                {
                    this.radioButtonIgnore.Checked = false;
                    // URL取得対象外フラグがない場合
                    if (!bNoGetUrl)
                    {
                        checkGetUrl.Enabled = true;
                    }
                    numericUpDownInterval.Enabled = true;
                }
                else if (this.radioButtonIgnore.Checked)
                {
                    this.radioButtonActive.Checked = false;
                    // Disabling only greys out the controls; their current values are still
                    // written on OK.
                    this.checkGetUrl.Enabled = false;
                    numericUpDownInterval.Enabled = false;
                }
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region タイトル入力文字が選択された
        /// <summary>
        /// プログラムタイトル入力テキストボックスで文字列が選択できるようにするイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtProgramTitle_Enter(object sender, System.EventArgs e)
        {
            try
            {
                // Selects the whole title on entry so that typing replaces it; an empty box is
                // skipped.
                if (txtProgramTitle.Text.Length > 0)
                {
                    txtProgramTitle.Select(0, txtProgramTitle.Text.Length);
                }
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region 表示間隔設定が入力された
        /// <summary>
        /// 表示間隔設定を入力したときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDownInterval_Enter(object sender, System.EventArgs e)
        {
            try
            {
                // Selects up to 9 characters from the start. The longest text, 999.0, has 5
                // characters, so the whole value is always selected.
                numericUpDownInterval.Select(0, 9);
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region ヘルプに関する処理
        /// <summary>
        /// ファンクションキーを押したときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmProgramEdit_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // F1キーでヘルプ表示する
                if (e.KeyCode == Keys.F1)
                {
                    // KeyPreview is set, so the form sees F1 whichever control has focus.
                    // PostMessage queues the help request to the main form without waiting, which
                    // keeps this dialog responsive.
                    clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100u, MainForm.HELP_KEYINDEX_SETTING_PROGRAM);
                }
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }

        /// <summary>
        /// ヘルプボタン(?)をクリックしたときのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmProgramEdit_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling stops WinForms from entering its question-mark help cursor mode. The
                // same help request as F1 is posted instead.
                e.Cancel = true;
                clsWinAPI.PostMessage(MainForm.hMainForm, clsWinAPI.WM_COMMAND, 100u, MainForm.HELP_KEYINDEX_SETTING_PROGRAM);
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region URL取得に関する処理
        /// <summary>
        /// Runs on every change of the box, checked or unchecked, once the constructor has attached
        /// it. It scans folder list entries that have a program path and compares their file name
        /// exactly and case-sensitively with chrome.exe. The notice is shown at most once per
        /// change.
        /// </summary>
        private void checkGetUrl_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // フォルダリストで登録されているプログラムを確認
                for (int i = 0; i < frmFolderList.folderListManager.Length; i++)
                {
                    // プログラムの登録がある場合
                    if (frmFolderList.folderListManager[i].sProgramPath.Length > 0)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(frmFolderList.folderListManager[i].sProgramPath);
                        // Google Chromeが監視対象に登録してある場合
                        if (fi.Name.CompareTo("chrome.exe") == 0)
                        {

                            MessageBox.Show("Google Chromeでは、URL取得は表示中のフォルダリストに反映されません。",
                                this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion
    }







    /// <summary>
    /// A borderless, topmost strip placed under a target window. Its timer decides on each tick
    /// whether it stays visible and when it slides away.
    /// </summary>
    public class frmPopupMessage : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// No Interval is set, so it ticks at the WinForms Timer default of 100 ms, and each tick
        /// advances nTimerCount.
        /// </summary>
        private System.Windows.Forms.Timer timerDiplayMessage;
        private System.Windows.Forms.Label lblPopupMessage;
        private System.Windows.Forms.Panel panelDisplay;
        private ContextMenuStrip contextMenuStripPopup;
        private ToolStripMenuItem menuItemNoPopupMessage;
        private ToolStripMenuItem menuItemProgramEnable;
        /// <summary>
        /// Counts ticks since the last reset. The strip hides once the count exceeds 30, about 3.1
        /// seconds at the default interval. The count resets on display, while the pointer hovers
        /// over the strip and while its context menu is open.
        /// </summary>
        private int nTimerCount;
        /// <summary>
        /// True from a successful display until the timer, ClearMessage or an exception in
        /// DisplayMessage clears it. ClearMessage uses it to skip hiding when nothing is shown.
        /// </summary>
        private bool bDisplayMessage;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerDiplayMessage = new System.Windows.Forms.Timer(this.components);
            this.lblPopupMessage = new System.Windows.Forms.Label();
            this.panelDisplay = new System.Windows.Forms.Panel();
            this.contextMenuStripPopup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemProgramEnable = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNoPopupMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.panelDisplay.SuspendLayout();
            this.contextMenuStripPopup.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerDiplayMessage
            // 
            this.timerDiplayMessage.Tick += new System.EventHandler(this.timerDiplayMessage_Tick);
            // 
            // lblPopupMessage
            // 
            this.lblPopupMessage.AutoSize = true;
            this.lblPopupMessage.Location = new System.Drawing.Point(3, 0);
            this.lblPopupMessage.Margin = new System.Windows.Forms.Padding(0);
            this.lblPopupMessage.Name = "lblPopupMessage";
            this.lblPopupMessage.Size = new System.Drawing.Size(50, 12);
            this.lblPopupMessage.TabIndex = 0;
            this.lblPopupMessage.Text = "メッセージ";
            // 
            // panelDisplay
            // 
            this.panelDisplay.BackColor = System.Drawing.SystemColors.Control;
            this.panelDisplay.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelDisplay.Controls.Add(this.lblPopupMessage);
            this.panelDisplay.Location = new System.Drawing.Point(12, 12);
            this.panelDisplay.Name = "panelDisplay";
            this.panelDisplay.Size = new System.Drawing.Size(250, 23);
            this.panelDisplay.TabIndex = 1;
            // 
            // contextMenuStripPopup
            // 
            this.contextMenuStripPopup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemProgramEnable,
            this.menuItemNoPopupMessage});
            this.contextMenuStripPopup.Name = "contextMenuStrip1";
            this.contextMenuStripPopup.Size = new System.Drawing.Size(262, 70);
            // 
            // menuItemProgramEnable
            // 
            this.menuItemProgramEnable.Font = new System.Drawing.Font("メイリオ", 9F);
            this.menuItemProgramEnable.Name = "menuItemProgramEnable";
            this.menuItemProgramEnable.Size = new System.Drawing.Size(261, 22);
            this.menuItemProgramEnable.Text = "フォルダの足あとを有効にする(&E)";
            this.menuItemProgramEnable.Click += new System.EventHandler(this.menuItemProgramEnable_Click);
            // 
            // menuItemNoPopupMessage
            // 
            this.menuItemNoPopupMessage.Name = "menuItemNoPopupMessage";
            this.menuItemNoPopupMessage.Size = new System.Drawing.Size(261, 22);
            this.menuItemNoPopupMessage.Text = "メッセージを表示しない(&N)";
            this.menuItemNoPopupMessage.Click += new System.EventHandler(this.menuItemNoPopupMessage_Click);
            // 
            // frmPopupMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(274, 49);
            this.ContextMenuStrip = this.contextMenuStripPopup;
            this.ControlBox = false;
            this.Controls.Add(this.panelDisplay);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "frmPopupMessage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.panelDisplay.ResumeLayout(false);
            this.panelDisplay.PerformLayout();
            this.contextMenuStripPopup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// hDialog is the window the strip sits under. The two other handles are extra windows
        /// whose activation also keeps the strip visible; all three are set by DisplayMessage and
        /// read on each tick.
        /// </summary>
        private IntPtr hDialog = IntPtr.Zero;
        private IntPtr hFlwBase = IntPtr.Zero;
        private IntPtr hFlwParts = IntPtr.Zero;

        #region ポップアップメッセージ初期化
        /// <summary>
        /// ポップアップメッセージ初期化
        /// </summary>
        public frmPopupMessage()
        {
            // The strip and its enable-program menu item start hidden. Only
            // DisplayMessageDisableProgram shows the item, and ClearMessage hides it again.
            this.InitializeComponent();

            try
            {
                // ポップアップメッセージを最初は非表示にしておく
                this.Visible = false;
                // ポップアップメニューを最初は非表示にしておく
                menuItemProgramEnable.Visible = false;
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region 無効に設定がなされた時メッセージ表示
        /// <summary>
        /// 無効に設定がなされた時にポップアップメッセージを表示する
        /// </summary>
        /// <param name="hTargetDialog"></param>
        /// <returns></returns>
        public bool DisplayMessageDisableProgram(IntPtr hTargetDialog)
        {
            // Blocks the calling thread for 500 ms, shows the enable item, then calls
            // DisplayMessage on the MainForm.fPopupMessage instance. It passes zero for the two
            // extra handles and no context menu, so only the target dialog counts as active.
            // Returns false if anything throws.
            try
            {
                // メッセージ非表示時間待機
                System.Threading.Thread.Sleep(500);

                // プログラムを有効にするメニューのみ表示
                menuItemProgramEnable.Visible = true;
                // ポップアップメッセージ表示
                return MainForm.fPopupMessage.DisplayMessage("無効なプログラムとしてフォルダの足あとに登録しました。",
                    hTargetDialog, IntPtr.Zero, IntPtr.Zero, null);
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
                return false;
            }
        }
        #endregion

        #region ポップアップのメッセージ
        /// <summary>
        /// ポップアップのメッセージを表示する
        /// </summary>
        /// <param name="sMessageText"></param>
        /// <param name="hTargetDialog"></param>
        /// <param name="hTargetFlwBase"></param>
        /// <param name="hTargetFlwParts"></param>
        /// <param name="fContextMenu"></param>
        /// <returns></returns>
        public bool DisplayMessage(String sMessageText,
            IntPtr hTargetDialog,
            IntPtr hTargetFlwBase,
            IntPtr hTargetFlwParts,
            frmContextMenu fContextMenu)
        {
            // When popups are turned off or the given context menu is open, it returns true
            // without storing handles or showing anything.
            try
            {
                // ポップアップ表示しない場合
                if (Program.settingData.bShowPopupMessage == false)
                {
                    // 何もしない
                    return true;
                }
                // ポップアップメニューが表示されている場合
                if ((fContextMenu != null) && fContextMenu.bMenuOpen)
                {
                    // 何もしない
                    return true;
                }
                // 対象ダイアログのハンドルを保持
                hDialog = hTargetDialog;
                // Stored for the timer ticks. nOpacity is a percentage, so 80 gives an Opacity of
                // 0.8.
                hFlwBase = hTargetFlwBase;
                hFlwParts = hTargetFlwParts;
                // メッセージ設定
                lblPopupMessage.Text = sMessageText;
                // フォルダの足あとウィンドウの不透明率設定
                this.Opacity = (double)Program.settingData.nOpacity / 100.0;
                // メッセージ位置決めと表示
                if (this.MovePopupMessage(hDialog) == true)
                {
                    // メッセージ非表示のタイマー起動
                    timerDiplayMessage.Enabled = true;
                    // メッセージ非表示のタイマーカウントリセット
                    nTimerCount = 0;
                    // メッセージ表示中フラグをONにする
                    bDisplayMessage = true;
                    // 上から下にスライドして表示する (AW_SLIDE | AW_VER_POSITIVE)
                    clsWinAPI.AnimateWindow(this.Handle, 100u, 262148u);
                }
                // メッセージ変更を反映させるためウィンドウを再描画する
                this.Invalidate();

                // True means only that no exception occurred. MovePopupMessage returns true even
                // when it could not read the target rectangle, so the timer then starts with the
                // strip at its previous position.
                return true;
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
                // On failure the strip is hidden and the flag cleared, so later calls start from a
                // hidden state.
                this.Visible = false;
                bDisplayMessage = false;
                return false;
            }
        }
        #endregion

        #region 表示対象ウィンドウ下に足あとメッセージを移動
        /// <summary>
        /// 表示対象ウィンドウ下にポップアップメッセージを移動する
        /// </summary>
        /// <param name="hTargetDialog"></param>
        /// <returns></returns>
        public bool MovePopupMessage(IntPtr hTargetDialog)
        {
            try
            {
                // GetWindowRect returns nonzero on success. On failure nothing is moved, and the
                // method still returns true.
                clsWinAPI.RECT rectDialog;
                // 対象ダイアログの位置とサイズを取得
                if (clsWinAPI.GetWindowRect(hTargetDialog, out rectDialog) != 0)
                {
                    this.SuspendLayout();
                    // メッセージウィンドウの左位置を対象ダイアログの左位置に設定する
                    this.Left = rectDialog.left;
                    // Sits one pixel below the target, with the same left edge and width. For
                    // example, left 100, right 500 and bottom 300 give Left 100, Top 301, Width
                    // 400 and Height 26.
                    this.Top = rectDialog.bottom + 1;
                    this.Width = rectDialog.right - rectDialog.left;
                    // メッセージウィンドウの高さを26で固定
                    this.Height = 26;
                    TopLevel = true;

                    // 外枠との位置を2で固定
                    panelDisplay.Left = 2;
                    // The panel is inset 2 pixels on each side, so a 400 by 26 strip holds a 396
                    // by 22 panel.
                    panelDisplay.Top = 2;
                    // 外枠とのサイズ差を4で固定
                    panelDisplay.Width = this.Width - 4;
                    panelDisplay.Height = this.Height - 4;
                    // メッセージの位置を4で固定
                    lblPopupMessage.Left = 4;
                    lblPopupMessage.Top = 4;
                    // メッセージの幅設定
                    lblPopupMessage.Width = this.Width;
                    // Passing true performs the pending layout immediately with the new sizes.
                    this.ResumeLayout(true);
                }
                return true;
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
                return false;
            }
        }
        #endregion

        #region メッセージ非表示
        /// <summary>
        /// ポップアップメッセージを非表示にする
        /// </summary>
        /// <returns></returns>
        public bool ClearMessage()
        {
            try
            {
                // ポップアップメッセージ非表示して，タイマーを停止する
                if (bDisplayMessage == true)
                {
                    // Hides the strip and stops the timer only while a message is showing; a strip
                    // that is already hidden is left alone.
                    this.Visible = false;
                    timerDiplayMessage.Enabled = false;
                    bDisplayMessage = false;
                }
                // ポップアップメニューは常に非表示にしておく
                menuItemProgramEnable.Visible = false;
                return true;
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
                return false;
            }
        }
        #endregion

        #region メッセージ非表示のタイマーイベント
        /// <summary>
        /// メッセージ非表示のタイマーイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerDiplayMessage_Tick(object sender, EventArgs e)
        {
            // Step order matters. A vanished target or an inactive group forces the count to 30 so
            // that this tick's increment passes the limit. The hover and menu checks that follow
            // can reset it to 0 and keep the strip alive.
            try
            {
                // ポップアップ表示先のウィンドウがない場合
                if (clsWinAPI.IsWindow(hDialog) == 0)
                {
                    // 表示を消す
                    this.Visible = false;
                    // 続く処理で消されるようにする
                    nTimerCount = 30;
                }

                // アクティブウィンドウに応じて表示を切り替える
                System.IntPtr hActiveWindow = clsWinAPI.GetActiveWindow();
                // When GetActiveWindow returns zero, visibility is left as it was and the count
                // simply continues.
                if (hActiveWindow != System.IntPtr.Zero)
                {
                    // ポップアップメニューが表示中のときは親ダイアログをアクティブとする
                    if (hActiveWindow == this.Handle)
                    {
                        // Activating the strip itself, for example by right-clicking it for the
                        // menu, counts as activating the target dialog.
                        hActiveWindow = hDialog;
                    }

                    // 対象ダイアログまたは足あとウィンドウがアクティブな場合
                    if ((hActiveWindow == hDialog) || (hActiveWindow == hFlwBase) || (hActiveWindow == hFlwParts))
                    {
                        this.Visible = true;
                    }
                    else
                    {
                        this.Visible = false;
                        // 続く処理で消されるようにする
                        nTimerCount = 30;
                    }
                }

                // マウスポインタがポップアップメッセージ上にある間は消えないようにする
                if ((this.Left <= Cursor.Position.X) && (this.Right >= Cursor.Position.X))
                {
                    // Both bounds are inclusive and are compared in screen coordinates, which is
                    // what a top-level form's edges and Cursor.Position both use.
                    if ((this.Top <= Cursor.Position.Y) && (this.Bottom >= Cursor.Position.Y))
                    {
                        nTimerCount = 0;
                    }
                }

                // コンテキストメニュー表示時はポップアップ表示したままにする
                if (contextMenuStripPopup.Visible == true)
                {
                    nTimerCount = 0;
                }

                // 設定した表示時間を越えたら消す
                nTimerCount++;
                // Starting from 0, the count reaches 31 on the 31st tick. After a forced 30, it
                // reaches 31 on the same tick.
                if (nTimerCount > 30)
                {
                    // 下から上にスライドして非表示にする (AW_HIDE | AW_SLIDE | AW_VER_NEGATIVE)
                    clsWinAPI.AnimateWindow(this.Handle, 100u, 327688u);
                    // メッセージ非表示のタイマーを停止する
                    timerDiplayMessage.Enabled = false;
                    // Clearing the flag makes a later ClearMessage skip the hide and timer stop.
                    bDisplayMessage = false;
                }
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region プログラムを有効の設定に変更する
        /// <summary>
        /// メニュー クリック プログラムを有効の設定に変更する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemProgramEnable_Click(object sender, EventArgs e)
        {
            try
            {
                // 監視プログラム設定が無効になっている場合
                if (Program.settingData.ProgramSetting[0].bIgnore == true)
                {
                    // Acts only on the first ProgramSetting entry, and only while it is ignored;
                    // otherwise the click does nothing.
                    Program.settingData.ProgramSetting[0].bIgnore = false;

                    // メニュー非表示
                    this.menuItemProgramEnable.Visible = false;
                    // 有効の設定に変更したので，フォルダリストウィンドウを表示させる
                    clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, 5u /*フォルダリスト:表示*/, 0u);
                    // 次回リスト表示を通知
                    MessageBox.Show("フォルダの足あとを有効にしました。" + Environment.NewLine +
                        "次回からフォルダリストウィンドウが表示されます。",
                        "フォルダの足あと",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion

        #region メッセージを表示しない
        /// <summary>
        /// メニュー クリック メッセージを表示しない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menuItemNoPopupMessage_Click(object sender, EventArgs e)
        {
            try
            {
                // メッセージを表示しない？
                DialogResult isNoPopupMessage;
                // Only Yes changes anything. It hides the strip at once and turns off popups,
                // after which DisplayMessage returns at its first check.
                isNoPopupMessage = MessageBox.Show("メッセージ表示を無効にしますか？",
                    "フォルダの足あと", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (isNoPopupMessage == DialogResult.Yes)
                {
                    // すぐにポップアップメッセージを消す
                    this.Visible = false;
                    // ポップアップメッセージを表示しない状態に
                    Program.settingData.bShowPopupMessage = false;

                    // 無効にしたことを通知
                    MessageBox.Show("メッセージ表示を無効にしました。",
                        "フォルダの足あと",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
                new System.Diagnostics.StackTrace();
            }
        }
        #endregion
    }
}
