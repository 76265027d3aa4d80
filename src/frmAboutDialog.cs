/*
 * Shows the application icon, the title and a version string built from the assembly version in a
 * fixed-size dialog that is reused through Instance(). The single instance is created when the
 * class is first used. It is rebuilt only after it has been closed and disposed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// バージョン情報ダイアログ（タスクトレイの「バージョン情報(&A)...」から表示）
	/// </summary>
	public class frmAboutDialog : Form
	{
		#region Windows フォーム デザイナ生成コード

		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Button btnOK;

		private void InitializeComponent()
		{
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// pictureBoxIcon
			//
			this.pictureBoxIcon.Location = new System.Drawing.Point(16, 16);
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxIcon.TabStop = false;
			//
			// lblTitle
			//
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new System.Drawing.Point(64, 18);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Text = Program.APP_TITLE;
			//
			// lblVersion
			//
			this.lblVersion.AutoSize = true;
			this.lblVersion.Location = new System.Drawing.Point(64, 40);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Text = "Ver.0.00";
			//
			// btnOK
			//
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(176, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(74, 28);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// frmAboutDialog
			//
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(262, 112);
			this.Controls.Add(this.pictureBoxIcon);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAboutDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "バージョン情報";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		// コンストラクタ
		public frmAboutDialog()
		{
			InitializeComponent();

			try
			{
				this.Icon = MainResource.f_footmark;
				pictureBoxIcon.Image = MainResource.f_footmark.ToBitmap();

				// アプリケーション バージョンを１つの double に戻す（1.4.7 → Ver.1.47）
				Version verExe = Assembly.GetExecutingAssembly().GetName().Version;
				// Example: version 2.0.5 gives 2 + 0.0 + 0.05 = 2.05, which is shown as Ver.2.05.
				double dVersion = verExe.Major + verExe.Minor / 10.0 + verExe.Build / 100.0;
				lblVersion.Text = "Ver." + dVersion.ToString("#0.00");
			}
			catch (Exception err)
			{
				new StackTrace(err, true);
			}
		}

		#region 唯一のインスタンスを返す静的メソッド
		/// <summary>
		/// frmSettingDailog.Instance() と同じく、閉じられて破棄された後にだけ作り直す
		/// </summary>
		private static frmAboutDialog instance = new frmAboutDialog();

		public static frmAboutDialog Instance()
		{
			try
			{
				// A closed modeless form is disposed and cannot be shown again, so it has to be
				// recreated.
				if (instance.IsDisposed)
				{
					instance = new frmAboutDialog();
				}
				else
				{
					// 表示中ならば前面に出す
					instance.Activate();
				}
				return instance;
			}
			catch (Exception err)
			{
				new StackTrace(err, true);
				return instance;
			}
		}
		#endregion

		// OK
		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// Close also covers modeless display, where the button's DialogResult alone does
				// not close the form.
				this.Close();
			}
			catch (Exception err)
			{
				new StackTrace(err, true);
			}
		}
	}
}
