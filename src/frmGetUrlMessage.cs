/*
 * A small dialog asks whether to fetch URLs. Yes passes true to frmFolderList.SetUrlProgram with
 * sProgramPath, and No passes false unless bCancelButton is set. Either button then hides the form
 * and calls clsWinAPI.SetWindowPos on hFolderListBase, so callers set both fields before showing
 * it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark
{
	public class frmGetUrlMessage : Form
	{
		
#region  Windowsフォーム デザイナで生成されたコード 
	private System.ComponentModel.IContainer components;
	protected override void Dispose(bool disposing)
	{
		if (disposing) {
				if (! (components == null)) {
					components.Dispose();
				}
			}
		base.Dispose(disposing);
	}
	public Label lblMessage1;
	public Label lblMessage2;
	public Button btnYes;
	public Button btnNo;
	private void InitializeComponent()
	{
		this.lblMessage1 = new Label();
		this.lblMessage2 = new Label();
		this.btnYes = new Button();
		this.btnNo = new Button();
		this.SuspendLayout();
		//
		//lblMessage1
		//
		this.lblMessage1.AutoSize = true;
		this.lblMessage1.Location = new Point(28, 19);
		this.lblMessage1.Name = "lblMessage1";
		this.lblMessage1.Size = new Size(173, 12);
		this.lblMessage1.TabIndex = 7;
		this.lblMessage1.Text = " はURL毎の履歴登録が可能です。";
		//
		//lblMessage2
		//
		this.lblMessage2.AutoSize = true;
		this.lblMessage2.Location = new Point(28, 36);
		this.lblMessage2.Name = "lblMessage2";
		this.lblMessage2.Size = new Size(110, 12);
		this.lblMessage2.TabIndex = 8;
		this.lblMessage2.Text = "URLを取得しますか？";
		//
		//btnYes
		//
		this.btnYes.DialogResult = DialogResult.Yes;
		this.btnYes.Location = new Point(102, 66);
		this.btnYes.Name = "btnYes";
		this.btnYes.Size = new Size(99, 28);
		this.btnYes.TabIndex = 9;
		this.btnYes.Text = "取得する(&Y)";
		this.btnYes.UseVisualStyleBackColor = true;
		this.btnYes.Click += new EventHandler(btnYes_Click);
		//
		//btnNo
		//
		this.btnNo.DialogResult = DialogResult.No;
		this.btnNo.Location = new Point(207, 66);
		this.btnNo.Name = "btnNo";
		this.btnNo.Size = new Size(99, 28);
		this.btnNo.TabIndex = 10;
		this.btnNo.Text = "取得しない(&N)";
		this.btnNo.UseVisualStyleBackColor = true;
		this.btnNo.Click += new EventHandler(btnNo_Click);
		//
		//frmGetUrlMessage
		//
		this.AcceptButton = this.btnYes;
		this.AutoScaleDimensions = new SizeF(6.0f, 12.0f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(400, 106);
		this.Controls.Add(this.btnNo);
		this.Controls.Add(this.btnYes);
		this.Controls.Add(this.lblMessage2);
		this.Controls.Add(this.lblMessage1);
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmGetUrlMessage";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.Manual;
		this.Text = "フォルダの足あと";
		this.FormClosed += new FormClosedEventHandler(frmGetUrlMessage_FormClosed);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
		
		/// <summary>
		/// Passed as it stands to frmFolderList.SetUrlProgram by both button handlers.
		/// </summary>
		public string sProgramPath = "";
		public IntPtr hFolderListBase = IntPtr.Zero;
		public bool bUserMove;
		public bool bCancelButton;
		
		public frmGetUrlMessage()
		{
			
			//この呼び出しは(ウィンドウ フォーム デザイナで)必要です。
			InitializeComponent();
			
			
			
		}
		
		private void btnYes_Click(object sender, EventArgs e)
		{
			
			try {
				frmFolderList.SetUrlProgram(true, sProgramPath);
				this.Hide();
				clsWinAPI.SetWindowPos(hFolderListBase, new IntPtr(-2), 0, 0, 0, 0, 67u);
			} catch (Exception ex) {
				//エラーハンドル
				var err = new StackTrace();
			}
		}
		
		private void btnNo_Click(object sender, EventArgs e)
		{
			
			try {
				// With bCancelButton set, No only hides the dialog and records no choice.
				if (! bCancelButton) {
					frmFolderList.SetUrlProgram(false, sProgramPath);
				}
				this.Hide();
				clsWinAPI.SetWindowPos(hFolderListBase, new IntPtr(-2), 0, 0, 0, 0, 67u);
			} catch (Exception ex) {
				//エラーハンドル
				var err = new StackTrace();
			}
		}

		/// <summary>
		/// Closing disposes the four controls and sets their fields to null, so this instance
		/// cannot be shown or clicked again.
		/// </summary>
		private void frmGetUrlMessage_FormClosed(object sender, FormClosedEventArgs e)
		{
			try {
				this.lblMessage2.Dispose();
				this.lblMessage2 = null;
				this.btnYes.Dispose();
				this.btnYes = null;
				this.btnNo.Dispose();
				this.btnNo = null;
				this.lblMessage1.Dispose();
				this.lblMessage1 = null;
			} catch (Exception ex) {
				//エラーハンドル
				var err = new StackTrace();
			}
		}
	}
	
}
