/*
 * Shows details about one program in a fixed-size dialog: its path, bitness, URL-fetch setting,
 * title/URL, registered folder count, last use time, status and cached icon. Other code fills the
 * public static fields and then sends WM_COMMAND. Low word 1 copies every field into the text
 * boxes, and low word 2 copies only the status. Closing by the user hides the form instead of
 * disposing it, so the same instance keeps taking these messages and can be shown again.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// プログラム情報ウィンドウ
	/// 表示内容は frmFolderList.ShowProgramInfo が静的フィールドに設定し、WM_COMMAND 1 で読み込む
	/// </summary>
	public class frmProgramInfo : Form
	{
		#region 静的フィールド (表示内容)

		public static IntPtr hDialog;
		public static IntPtr hFolderListBase;
		public static IntPtr hFolderListParts;
		public static string sProgramPath = "";
		public static bool b64bitProgram;
		/// <summary>
		/// Compared with Program.GET_URL_YES and Program.GET_URL_NO; any other value is shown as
		/// not yet checked.
		/// </summary>
		public static int nGetUrl;
		public static string sProgramUrl = "";
		public static int nRegistCount;
		public static DateTime dtBeforeUseDate;
		public static string sStatus = "";

		#endregion

		const int WM_COMMAND_LOAD_INFO = 1;			// 表示内容の読み込み
		const int WM_COMMAND_UPDATE_STATUS = 2;		// 状態の更新

		PictureBox picProgramIcon = new PictureBox();
		/// <summary>
		/// Index order follows the label array in the constructor; index 6 is the status box, which
		/// WM_COMMAND 2 updates on its own.
		/// </summary>
		TextBox[] txtValue = new TextBox[7];
		Button btnClose = new Button();

		public frmProgramInfo()
		{
			try
			{
				this.SuspendLayout();
				// The order must match the txtValue indices used in LoadProgramInfo and WndProc.
				string[] sLabel = { "プログラム", "種類", "URL取得", "タイトル/URL", "登録フォルダ数", "前回使用日時", "状態" };
				picProgramIcon.Location = new Point(12, 12);
				picProgramIcon.Size = new Size(32, 32);
				this.Controls.Add(picProgramIcon);
				for (int i = 0; i < txtValue.Length; i++)
				{
					Label lbl = new Label();
					lbl.AutoSize = true;
					// Rows are 26 pixels apart, and each label sits 3 pixels below its text box.
					lbl.Location = new Point(56, 15 + i * 26);
					lbl.Text = sLabel[i];
					this.Controls.Add(lbl);
					txtValue[i] = new TextBox();
					txtValue[i].ReadOnly = true;
					txtValue[i].Location = new Point(150, 12 + i * 26);
					txtValue[i].Size = new Size(330, 19);
					this.Controls.Add(txtValue[i]);
				}
				btnClose.Text = "閉じる(&C)";
				// Placed below the seventh row: 12 + 7 * 26 + 6 = 200.
				btnClose.Location = new Point(390, 12 + txtValue.Length * 26 + 6);
				btnClose.Size = new Size(90, 26);
				btnClose.Click += new EventHandler(btnClose_Click);
				this.Controls.Add(btnClose);
				// Enter and Esc both go to the close button, so both only hide the form.
				this.AcceptButton = btnClose;
				this.CancelButton = btnClose;
				// Client height is the button bottom (200 + 26 = 226) plus a 12-pixel margin, 238.
				this.ClientSize = new Size(494, btnClose.Bottom + 12);
				this.FormBorderStyle = FormBorderStyle.FixedDialog;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.CenterScreen;
				this.Text = "プログラム情報";
				this.FormClosing += new FormClosingEventHandler(frmProgramInfo_FormClosing);
				this.ResumeLayout(false);
				this.PerformLayout();
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}

		/// <summary>
		/// WM_COMMAND 1:表示内容の読み込み 2:状態の更新
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			try
			{
				if (m.Msg == (int)clsWinAPI.WM_COMMAND)
				{
					// Only the low 16 bits of WParam carry the command id; the high word is masked
					// off.
					switch ((int)m.WParam & 0xffff)
					{
						case WM_COMMAND_LOAD_INFO:
							LoadProgramInfo();
							// Handled commands return early and skip base.WndProc.
							return;
						case WM_COMMAND_UPDATE_STATUS:
							txtValue[6].Text = sStatus;
							return;
					}
				}
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
			// Other messages, unknown command ids and commands whose handling threw an exception
			// all reach default processing.
			base.WndProc(ref m);
		}

		/// <summary>
		/// 静的フィールドの内容を画面に反映する
		/// </summary>
		void LoadProgramInfo()
		{
			txtValue[0].Text = sProgramPath;
			txtValue[1].Text = b64bitProgram ? "64bitプログラム" : "32bitプログラム";
			switch (nGetUrl)
			{
				case Program.GET_URL_YES: txtValue[2].Text = "取得する"; break;
				case Program.GET_URL_NO: txtValue[2].Text = "取得しない"; break;
				default: txtValue[2].Text = "未確認"; break;
			}
			txtValue[3].Text = sProgramUrl;
			txtValue[4].Text = nRegistCount.ToString();
			// 未使用 (DateTime.MinValue) は空欄
			txtValue[5].Text = (dtBeforeUseDate == DateTime.MinValue) ? "" : dtBeforeUseDate.ToString("yyyy/MM/dd HH:mm:ss");
			txtValue[6].Text = sStatus;
			// キャッシュのアイコンは共有なので破棄しない
			Icon iconLarge;
			Icon iconSmall;
			// Cleared first so a program with no cached icon does not keep the previous program's
			// picture.
			picProgramIcon.Image = null;
			if (Program.GetCacheProgramIcon(sProgramPath, out iconLarge, out iconSmall) && iconLarge != null)
			{
				picProgramIcon.Image = iconLarge.ToBitmap();
			}
		}

		/// <summary>
		/// 閉じるボタンは隠すだけ
		/// </summary>
		void btnClose_Click(object sender, EventArgs e)
		{
			this.Hide();
		}

		/// <summary>
		/// ユーザが閉じたときは隠すだけ (インスタンスは MainForm.fProgramInfo で使い回す)
		/// </summary>
		void frmProgramInfo_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a close by the user is cancelled; any other close reason lets the form close
			// for real.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
			}
		}
	}
}
