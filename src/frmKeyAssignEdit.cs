/*
 * Modal editor for one key assignment, exchanging data through static fields. The caller sets the
 * function name, key list and current codes; the constructor fills and preselects the two combos
 * from them, and OK writes the chosen key and modifier back before closing with DialogResult.OK.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// キー割り当ての編集画面。選択できるキーは keyCodeMapEdit、結果は nEditKeyCode / nEditKeyModCode で受け渡す
	/// </summary>
	internal class frmKeyAssignEdit : Form
	{
		#region 編集ワーク
		public static string sEditFunctionName = "";
		public static frmSettingDailog.KeyCodeMap[] keyCodeMapEdit = new frmSettingDailog.KeyCodeMap[0];
		public static int nEditKeyCode = 0;
		public static int nEditKeyModCode = 0;
		// 修飾キーの選択肢 (KeyModEnum。組み合わせは使わない)
		private static readonly string[] sKeyModLabel = { "(なし)", "Shift", "Ctrl", "Alt" };
		/// <summary>
		/// Parallel to sKeyModLabel: the label at index i maps to the code at index i.
		/// </summary>
		private static readonly int[] nKeyModCode = { (int)KeyModEnum.None, (int)KeyModEnum.Shift, (int)KeyModEnum.Ctrl, (int)KeyModEnum.Alt };
		#endregion

		#region コントロール
		private Label lblFunction;
		private Label lblKey;
		private ComboBox cbKey;
		private Label lblKeyMod;
		private ComboBox cbKeyMod;
		private Button btnOK;
		private Button btnCancel;
		#endregion

		#region constructor
		public frmKeyAssignEdit()
		{
			InitializeComponent();
			try {
				this.Text = "キー割り当て 編集";
				lblFunction.Text = "機能: " + sEditFunctionName;
				for (int i = 0; i < keyCodeMapEdit.Length; i++) {
					cbKey.Items.Add(keyCodeMapEdit[i].sKeyLabel);
					// Preselects the matching key; if none matches, no key is selected, and a
					// later duplicate wins.
					if (keyCodeMapEdit[i].nKeyCode == nEditKeyCode) {
						cbKey.SelectedIndex = i;
					}
				}
				cbKeyMod.Items.AddRange(sKeyModLabel);
				// A code not in the list gives IndexOf -1, which falls back to index 0.
				cbKeyMod.SelectedIndex = Math.Max(Array.IndexOf(nKeyModCode, nEditKeyModCode), 0);
				this.Icon = MainResource.f_footmark;
				//system menu disable
				clsCommonFunction.DisableSystemMenu(this.Handle, true, false, true, true, true, false);
			} catch (Exception) {
				new StackTrace();
			}
		}

		private void InitializeComponent()
		{
			this.lblFunction = new Label();
			this.lblKey = new Label();
			this.cbKey = new ComboBox();
			this.lblKeyMod = new Label();
			this.cbKeyMod = new ComboBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			// 
			// lblFunction
			// 
			this.lblFunction.Location = new Point(12, 12);
			this.lblFunction.AutoSize = true;
			// 
			// lblKey
			// 
			this.lblKey.Text = "キー(&K):";
			this.lblKey.Location = new Point(12, 43);
			this.lblKey.AutoSize = true;
			// 
			// cbKey
			// 
			this.cbKey.Name = "cbKey";
			this.cbKey.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbKey.Location = new Point(100, 40);
			this.cbKey.Size = new Size(150, 20);
			this.cbKey.TabIndex = 1;
			// 
			// lblKeyMod
			// 
			this.lblKeyMod.Text = "修飾キー(&M):";
			this.lblKeyMod.Location = new Point(12, 73);
			this.lblKeyMod.AutoSize = true;
			// 
			// cbKeyMod
			// 
			this.cbKeyMod.Name = "cbKeyMod";
			this.cbKeyMod.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbKeyMod.Location = new Point(100, 70);
			this.cbKeyMod.Size = new Size(150, 20);
			this.cbKeyMod.TabIndex = 3;
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			this.btnOK.Text = "OK";
			this.btnOK.Location = new Point(72, 110);
			this.btnOK.Size = new Size(100, 25);
			this.btnOK.TabIndex = 4;
			// 
			// btnCancel
			// 
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.Location = new Point(178, 110);
			this.btnCancel.Size = new Size(100, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);

			this.SuspendLayout();
			this.Controls.AddRange(new Control[] { lblFunction, lblKey, cbKey, lblKeyMod, cbKeyMod, btnOK, btnCancel });
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(290, 147);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmKeyAssignEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region ボタン
		private void btnOK_Click(object sender, EventArgs e)
		{
			try {
				// No selection means key code 0.
				nEditKeyCode = cbKey.SelectedIndex >= 0 ? keyCodeMapEdit[cbKey.SelectedIndex].nKeyCode : 0;
				// キーなしの時は修飾キーも無し
				nEditKeyModCode = nEditKeyCode == 0 ? 0 : nKeyModCode[Math.Max(cbKeyMod.SelectedIndex, 0)];
				// On OK the statics hold the result; Cancel closes through its DialogResult
				// without writing them.
				this.DialogResult = DialogResult.OK;
				this.Close();
			} catch (Exception) {
				new StackTrace();
			}
		}
		#endregion
	}
}
