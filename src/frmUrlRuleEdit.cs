/*
 * Edits one URL rule in a modal dialog. The constructor fills the controls from frmSettingDailog's
 * static edit fields. OK rejects an empty rule; otherwise it writes the trimmed values back to
 * those same fields and closes with OK. Cancel leaves the fields untouched.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// URLルールの追加・編集画面。frmSettingDailog の sEditUrlRule* / nEditUrlRuleType / bEditUrlRuleUpper で受け渡す
	/// </summary>
	public class frmUrlRuleEdit : Form
	{
		#region コントロール
		private Label lblRuleName;
		private TextBox txtRuleName;
		private Label lblRuleString;
		private TextBox txtRuleString;
		private GroupBox groupBoxRuleType;
		private RadioButton radioWildCard;
		private RadioButton radioRegular;
		private RadioButton radioString;
		private CheckBox checkBoxUpper;
		private Button btnOK;
		private Button btnCancel;
		#endregion

		#region constructor
		public frmUrlRuleEdit()
		{
			InitializeComponent();
			try {
				this.Text = frmSettingDailog.sEditUrlRuleTitle;
				txtRuleName.Text = frmSettingDailog.sEditUrlRuleName;
				txtRuleString.Text = frmSettingDailog.sEditUrlRuleString;
				// ルールタイプ 0:ワイルドカード 1:正規表現 2:文字列 (それ以外はワイルドカード)
				radioRegular.Checked = frmSettingDailog.nEditUrlRuleType == 1;
				// Exactly one button ends up checked: 1 and 2 select their own button, and any
				// other value, such as 5, falls to wildcard.
				radioString.Checked = frmSettingDailog.nEditUrlRuleType == 2;
				radioWildCard.Checked = !radioRegular.Checked && !radioString.Checked;
				checkBoxUpper.Checked = frmSettingDailog.bEditUrlRuleUpper;
				this.Icon = MainResource.f_footmark;
				//system menu disable
				clsCommonFunction.DisableSystemMenu(this.Handle, true, false, true, true, true, false);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void InitializeComponent()
		{
			this.lblRuleName = new Label();
			this.txtRuleName = new TextBox();
			this.lblRuleString = new Label();
			this.txtRuleString = new TextBox();
			this.groupBoxRuleType = new GroupBox();
			this.radioWildCard = new RadioButton();
			this.radioRegular = new RadioButton();
			this.radioString = new RadioButton();
			this.checkBoxUpper = new CheckBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			// 
			// lblRuleName
			// 
			this.lblRuleName.Text = "ルール名(&N):";
			this.lblRuleName.Location = new Point(12, 15);
			this.lblRuleName.AutoSize = true;
			// 
			// txtRuleName
			// 
			this.txtRuleName.Name = "txtRuleName";
			this.txtRuleName.Location = new Point(110, 12);
			this.txtRuleName.Size = new Size(330, 19);
			this.txtRuleName.MaxLength = Program.URL_RULE_NAME_MAX_LEN;
			this.txtRuleName.TabIndex = 1;
			// 
			// lblRuleString
			// 
			this.lblRuleString.Text = "URLルール(&R):";
			this.lblRuleString.Location = new Point(12, 43);
			this.lblRuleString.AutoSize = true;
			// 
			// txtRuleString
			// 
			this.txtRuleString.Name = "txtRuleString";
			this.txtRuleString.Location = new Point(110, 40);
			this.txtRuleString.Size = new Size(330, 19);
			this.txtRuleString.MaxLength = Program.URL_RULE_MAX_LEN;
			this.txtRuleString.TabIndex = 3;
			// 
			// groupBoxRuleType
			// 
			this.groupBoxRuleType.Text = "ルールの種類";
			this.groupBoxRuleType.Location = new Point(12, 70);
			this.groupBoxRuleType.Size = new Size(428, 95);
			this.groupBoxRuleType.TabIndex = 4;
			// 
			// radioWildCard
			// 
			this.radioWildCard.Name = "radioWildCard";
			this.radioWildCard.Text = "ワイルドカード(&W)  (* ? が使えます)";
			this.radioWildCard.Location = new Point(14, 20);
			this.radioWildCard.AutoSize = true;
			// 
			// radioRegular
			// 
			this.radioRegular.Name = "radioRegular";
			this.radioRegular.Text = "正規表現(&E)";
			this.radioRegular.Location = new Point(14, 44);
			this.radioRegular.AutoSize = true;
			// 
			// radioString
			// 
			this.radioString.Name = "radioString";
			this.radioString.Text = "文字列を含む(&S)  (空白区切りで複数文字列)";
			this.radioString.Location = new Point(14, 68);
			this.radioString.AutoSize = true;
			groupBoxRuleType.Controls.AddRange(new Control[] { radioWildCard, radioRegular, radioString });
			// 
			// checkBoxUpper
			// 
			this.checkBoxUpper.Name = "checkBoxUpper";
			this.checkBoxUpper.Text = "英字の大文字と小文字を区別する(&U)";
			this.checkBoxUpper.Location = new Point(14, 175);
			this.checkBoxUpper.AutoSize = true;
			this.checkBoxUpper.TabIndex = 5;
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.Location = new Point(234, 205);
			this.btnOK.Size = new Size(100, 25);
			this.btnOK.TabIndex = 6;
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Location = new Point(340, 205);
			this.btnCancel.Size = new Size(100, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);

			this.SuspendLayout();
			this.Controls.AddRange(new Control[] { lblRuleName, txtRuleName, lblRuleString, txtRuleString, groupBoxRuleType, checkBoxUpper, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(455, 243);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUrlRuleEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region ボタン
		// OK: ルールが空なら受け付けない
		private void btnOK_Click(object sender, EventArgs e)
		{
			try {
				if (txtRuleString.Text.Trim().Length == 0) {
					MessageBox.Show("URLルールが未入力です。", "URLルール", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					txtRuleString.Focus();
					// Setting None keeps the form open so that a rule can be entered.
					DialogResult = DialogResult.None;
					return;
				}
				frmSettingDailog.sEditUrlRuleName = txtRuleName.Text.Trim();
				frmSettingDailog.sEditUrlRuleString = txtRuleString.Text.Trim();
				// The reverse of the constructor's mapping: regular expression 1, contains-text 2,
				// wildcard 0.
				frmSettingDailog.nEditUrlRuleType = radioRegular.Checked ? 1 : (radioString.Checked ? 2 : 0);
				frmSettingDailog.bEditUrlRuleUpper = checkBoxUpper.Checked;
				this.DialogResult = DialogResult.OK;
				this.Close();
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion
	}
}
