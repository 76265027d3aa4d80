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
			lblRuleName = new Label { Text = "ルール名(&N):", Location = new Point(12, 15), AutoSize = true };
			txtRuleName = new TextBox { Name = "txtRuleName", Location = new Point(110, 12), Size = new Size(330, 19), MaxLength = Program.URL_RULE_NAME_MAX_LEN, TabIndex = 1 };
			lblRuleString = new Label { Text = "URLルール(&R):", Location = new Point(12, 43), AutoSize = true };
			txtRuleString = new TextBox { Name = "txtRuleString", Location = new Point(110, 40), Size = new Size(330, 19), MaxLength = Program.URL_RULE_MAX_LEN, TabIndex = 3 };
			groupBoxRuleType = new GroupBox { Text = "ルールの種類", Location = new Point(12, 70), Size = new Size(428, 95), TabIndex = 4 };
			radioWildCard = new RadioButton { Name = "radioWildCard", Text = "ワイルドカード(&W)  (* ? が使えます)", Location = new Point(14, 20), AutoSize = true };
			radioRegular = new RadioButton { Name = "radioRegular", Text = "正規表現(&E)", Location = new Point(14, 44), AutoSize = true };
			radioString = new RadioButton { Name = "radioString", Text = "文字列を含む(&S)  (空白区切りで複数文字列)", Location = new Point(14, 68), AutoSize = true };
			groupBoxRuleType.Controls.AddRange(new Control[] { radioWildCard, radioRegular, radioString });
			checkBoxUpper = new CheckBox { Name = "checkBoxUpper", Text = "英字の大文字と小文字を区別する(&U)", Location = new Point(14, 175), AutoSize = true, TabIndex = 5 };
			btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(234, 205), Size = new Size(100, 25), TabIndex = 6 };
			btnCancel = new Button { Name = "btnCancel", Text = "キャンセル", Location = new Point(340, 205), Size = new Size(100, 25), TabIndex = 7, DialogResult = DialogResult.Cancel };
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
					DialogResult = DialogResult.None;
					return;
				}
				frmSettingDailog.sEditUrlRuleName = txtRuleName.Text.Trim();
				frmSettingDailog.sEditUrlRuleString = txtRuleString.Text.Trim();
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
