/*
 * Shows a modal dialog that lists the icons inside a chosen .ico, .exe or .dll file and hands the
 * picked one back through static fields. The path comes from the text box or an open-file dialog.
 * SetIconList counts the icons with ExtractIconEx, extracts each one into two parallel Icon arrays
 * and shows the large copies in the list view, where the item index equals the icon index. OK
 * copies the path, the selected index and bitmaps of both sizes into the statics and closes with
 * DialogResult.OK. A WM_COMMAND whose wParam is 1 also reloads the list, and closing the form
 * disposes the icons and controls.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// ファイルに含まれるアイコンの選択ﾌｫｰﾑ
	/// </summary>
	public class frmExtractIconSelect : System.Windows.Forms.Form
	{
		#region メンバ変数

		/// <summary>必要なデザイナ変数です。</summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btnFolderBrowse;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox txtBrowsePath;
		private ListViewIconSelect lvIconSelect;
		/// <summary>
		/// Static, so the result outlives this form instance. It is set only when OK succeeds and
		/// holds the trimmed path the icons came from.
		/// </summary>
		public static string sBrowsePath = "";
		/// <summary>
		/// Static index of the chosen icon. SetIconList reuses it to preselect the same icon when a
		/// list is rebuilt. Picking a new file through the browse button resets it to 0.
		/// </summary>
		public static int nIconIndex = 0;
		//--- ｿﾌﾄｳｪｱ ｶｽﾀﾑ ｺﾝﾄﾛｰﾙ ﾒﾝﾊﾞ変数を追加 ---//
		private System.Drawing.Icon[] iconSelectSmall = new System.Drawing.Icon[0];		// 小ｻｲｽﾞ
		/// <summary>
		/// Parallel to iconSelectSmall: slot i of both arrays holds owned clones of icon i from the
		/// current file. They are always disposed, resized and refilled together. A slot stays null
		/// when extraction of that index failed.
		/// </summary>
		private System.Drawing.Icon[] iconSelectLarge = new System.Drawing.Icon[0];		// 大ｻｲｽﾞ
		/// <summary>
		/// Holds only the large icons, scaled to 32x32. It is attached as the list view's
		/// LargeImageList, so image index i lines up with item i when every extraction succeeds.
		/// </summary>
		private System.Windows.Forms.ImageList imageListSelect = new System.Windows.Forms.ImageList();
		/// <summary>
		/// Static bitmaps made from the selected icon on OK. They are separate objects from the
		/// icons, so they stay valid after FormClosed disposes the icon arrays.
		/// </summary>
		public static Bitmap bitmapEditSmall;												// 小ｻｲｽﾞﾋﾞｯﾄﾏｯﾌﾟ
		public static Bitmap bitmapEditLarge;												// 大ｻｲｽﾞﾋﾞｯﾄﾏｯﾌﾟ
		#endregion

		#region デストラクタ

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region ｺﾝﾊﾟｲﾙ生成ｺｰﾄﾞ

		/// <summary>
		/// デザイナをサポートするために必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lvIconSelect = new f_footmark.ListViewIconSelect();
			this.label2 = new System.Windows.Forms.Label();
			this.btnFolderBrowse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.txtBrowsePath = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(301, 317);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 25);
			this.btnCancel.TabIndex = 909;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(195, 317);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 25);
			this.btnOK.TabIndex = 908;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.lvIconSelect);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.btnFolderBrowse);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.txtBrowsePath);
			this.groupBox1.Location = new System.Drawing.Point(13, 13);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(388, 293);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "フォルダグループ";
			// 
			// lvIconSelect
			// 
			this.lvIconSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvIconSelect.Location = new System.Drawing.Point(20, 84);
			this.lvIconSelect.Name = "lvIconSelect";
			this.lvIconSelect.Size = new System.Drawing.Size(346, 190);
			this.lvIconSelect.TabIndex = 6;
			this.lvIconSelect.UseCompatibleStateImageBehavior = false;
			this.lvIconSelect.DoubleClick += new System.EventHandler(this.lvIconSelect_DoubleClick);
			this.lvIconSelect.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvIconSelect_ItemSelectionChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(18, 65);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "下の一覧からアイコンを選択(&S)";
			// 
			// btnFolderBrowse
			// 
			this.btnFolderBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFolderBrowse.Location = new System.Drawing.Point(302, 24);
			this.btnFolderBrowse.Name = "btnFolderBrowse";
			this.btnFolderBrowse.Size = new System.Drawing.Size(64, 25);
			this.btnFolderBrowse.TabIndex = 4;
			this.btnFolderBrowse.Text = "参照(&B)...";
			this.btnFolderBrowse.UseVisualStyleBackColor = true;
			this.btnFolderBrowse.Click += new System.EventHandler(this.btnFolderBrowse_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(18, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(78, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "参照ファイル(&F)";
			// 
			// txtBrowsePath
			// 
			this.txtBrowsePath.AllowDrop = true;
			this.txtBrowsePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtBrowsePath.HideSelection = false;
			this.txtBrowsePath.Location = new System.Drawing.Point(102, 27);
			this.txtBrowsePath.MaxLength = 30;
			this.txtBrowsePath.Name = "txtBrowsePath";
			this.txtBrowsePath.Size = new System.Drawing.Size(194, 19);
			this.txtBrowsePath.TabIndex = 3;
			this.txtBrowsePath.Leave += new System.EventHandler(this.txtBrowsePath_Leave);
			// 
			// frmExtractIconSelect
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(414, 355);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmExtractIconSelect";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "アイコン選択";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmExtractIconSelect_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region 便利関数

		// ｺﾝｽﾄﾗｸﾀ
		public frmExtractIconSelect() {
			InitializeComponent();
			try {
				// ｱｲｺﾝｻｲｽﾞ初期化
				// ｲﾒｰｼﾞﾘｽﾄ ｻｲｽﾞ 
				this.imageListSelect.ImageSize = new Size(32, 32);
				imageListSelect.TransparentColor = Color.Transparent;
				imageListSelect.ColorDepth = ColorDepth.Depth32Bit;
				// LVM_SETICONSPACING packs the horizontal spacing in the low word and the vertical
				// spacing in the high word. Here (64 << 16) + 48 = 4194352 gives 48 pixels across
				// and 64 pixels down. It needs the list view's handle, so it must run after
				// InitializeComponent.
				clsWinAPI.SendMessage(lvIconSelect.Handle, 0x1035u, 0, (IntPtr)((64 << 16) + 48));	// 間隔 (LVM_SETICONSPACING)
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}

		// ｳｨﾝﾄﾞｳﾌﾟﾛｼｰｼﾞｬ
		/// <summary>
		/// ｳｨﾝﾄﾞｳﾌﾟﾛｼｰｼﾞｬ
		/// </summary>
		/// <param name="msg">ｳｨﾝﾄﾞｳﾒｯｾｰｼﾞ</param>
		protected override void WndProc(ref Message msg) {
			try {
				// Default processing runs first. Afterwards, a WM_COMMAND whose wParam is exactly
				// 1 rebuilds the icon list from the current path, so another window can post that
				// command to refresh this dialog. Any other command is left to the default
				// handling.
				base.WndProc(ref msg);	// ﾃﾞﾌｫﾙﾄのｳｨﾝﾄﾞｳﾌﾟﾛｼｰｼﾞｬ
				// ﾒｯｾｰｼﾞ解析
				if (msg.Msg == clsWinAPI.WM_COMMAND) {	// WM_COMMAND を拾う
					int wmId = (int)msg.WParam;
					if (wmId == 1) {
						// ｱｲｺﾝﾘｽﾄ更新
						SetIconList();
					}
				}
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}
		#endregion
		#region ｲﾍﾞﾝﾄ処理
		// 終了
		/// <summary>
		/// ﾌｫｰﾑｸﾛｰｽﾞ後の処理
		/// </summary>
		/// <param name="sender">ｲﾍﾞﾝﾄの発生源</param>
		/// <param name="e">ｲﾍﾞﾝﾄの引数</param>
		private void frmExtractIconSelect_FormClosed(object sender, FormClosedEventArgs e) {
			try {
				this.lvIconSelect.Items.Clear();
				// The image list is detached before its images are cleared and the icons disposed,
				// so the list view no longer draws from images that are about to go away.
				this.lvIconSelect.LargeImageList = null;
				// ImageList
				this.imageListSelect.Images.Clear();
				// Icon
				for (int i = 0; i < iconSelectSmall.Length; i++) {
					if (iconSelectSmall[i] != null) {
						// ｱﾝﾏﾈｰｼﾞﾘｿｰｽの解放
						iconSelectSmall[i].Dispose();
						iconSelectSmall[i] = null;
					}
					if (iconSelectLarge[i] != null) {
						// ｱﾝﾏﾈｰｼﾞﾘｿｰｽの解放
						iconSelectLarge[i].Dispose();
						iconSelectLarge[i] = null;
					}
				}
				System.Array.Resize(ref this.iconSelectSmall, 0);
				System.Array.Resize(ref this.iconSelectLarge, 0);
				iconSelectSmall = null;
				iconSelectLarge = null;
				// ｺﾝﾄﾛｰﾙ
				this.btnCancel.Dispose(); this.btnCancel = null;
				this.btnOK.Dispose(); this.btnOK = null;
				this.groupBox1.Dispose(); this.groupBox1 = null;
				this.btnFolderBrowse.Dispose(); this.btnFolderBrowse = null;
				this.label1.Dispose(); this.label1 = null;
				this.label2.Dispose(); this.label2 = null;
				this.txtBrowsePath.Dispose(); this.txtBrowsePath = null;
				this.lvIconSelect.Dispose(); this.lvIconSelect = null;
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}
		/// <summary>
		/// ﾘｽﾄﾋﾞｭｰをﾀﾞﾌﾞﾙｸﾘｯｸ
		/// </summary>
		/// <param name="sender">ｲﾍﾞﾝﾄの発生源</param>
		/// <param name="e">ｲﾍﾞﾝﾄの引数</param>
		private void lvIconSelect_DoubleClick(object sender, EventArgs e) {
			try {
				if (lvIconSelect.SelectedItems.Count == 1) {
					btnOK_Click(sender, e);
				}
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// ﾘｽﾄﾋﾞｭｰ選択変更ｲﾍﾞﾝﾄ
		/// </summary>
		/// <param name="sender">ｲﾍﾞﾝﾄの発生源</param>
		/// <param name="e">ｲﾍﾞﾝﾄの引数</param>
		private void lvIconSelect_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e) {
			// OK is enabled only for exactly one selected item. Deselecting everything disables
			// it, which is also why a double-click on empty space does nothing.
			try {
				// 項目が選択されたのみ｢OK｣ﾎﾞﾀﾝを有効にする
				if (lvIconSelect.SelectedItems.Count == 1) {
					btnOK.Enabled = true;
				}
				else {
					btnOK.Enabled = false;
				}
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// ﾌｧｲﾙ選択ﾎﾞﾀﾝ
		/// </summary>
		/// <param name="sender">ｲﾍﾞﾝﾄの発生源</param>
		/// <param name="e">ｲﾍﾞﾝﾄの引数</param>
		private void btnFolderBrowse_Click(object sender, System.EventArgs e) {
			try {
				string sInitialDirectory = "";
				string sFileName = "";
				// ﾌｧｲﾙ情報取得
				if (txtBrowsePath.Text.Trim().Length > 0) {
					// Splits the typed path so the dialog opens beside the current file. For
					// example, C:\Windows\explorer.exe gives the folder C:\Windows and the name
					// explorer.exe.
					sInitialDirectory = System.IO.Path.GetDirectoryName(txtBrowsePath.Text.Trim());
					sFileName = System.IO.Path.GetFileName(txtBrowsePath.Text.Trim());
				}

				// ﾌｧｲﾙ選択ﾀﾞｲｱﾛｸﾞ
				System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog();
				// 最初に表示するフォルダ
				dlg.InitialDirectory = sInitialDirectory;
				dlg.FileName = sFileName;
				// アイコンを含むファイルを抽出
				dlg.Filter = "アイコンファイル(*.ico;*.exe;*.dll)|*.ico;*.exe;*.dll|すべてのファイル(*.*)|*.*";
				dlg.FilterIndex = 1;
				dlg.Title = "アイコンをファイルから取得";
				// ファイルを選択してOKボタンが押された場合
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					txtBrowsePath.Text = dlg.FileName.Trim();
					// A different file may have fewer icons, so the saved index is reset and the
					// first icon is preselected by SetIconList.
					nIconIndex = 0;
					SetIconList();
				}
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// OKﾎﾞﾀﾝ押下処理
		/// </summary>
		/// <param name="sender">ｲﾍﾞﾝﾄの発生源</param>
		/// <param name="e">ｲﾍﾞﾝﾄの引数</param>
		private void btnOK_Click(object sender, System.EventArgs e) {
			try {
				// 選択されている項目の indexを得る
				int nIconSelectedItemIndex = -1;
				// Takes the first selected item. Its position equals the icon index because
				// SetIconList adds one item for each index from 0 upward.
				if (lvIconSelect.Items.Count > 0) {
					for (int i = 0; i < lvIconSelect.Items.Count; i++) {
						if (lvIconSelect.Items[i].Selected == true) {
							nIconSelectedItemIndex = i;
							break;
						}
					}
				}
				// 何も選択されていない場合はｷｬﾝｾﾙ
				if (nIconSelectedItemIndex < 0) {
					MessageBox.Show("アイコンが選択されていません。", "アイコン選択", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					// btnOK has no DialogResult (taken out of the designer for Mono), so the dialog
					// stays open when nothing is selected; the reset to None is harmless.
					this.DialogResult = DialogResult.None;
				}
				else {
					// 選択したアイコンを有効なｱｲｺﾝと見なす
					sBrowsePath = this.txtBrowsePath.Text.Trim();			// 参照ﾊﾟｽ
					// If extraction failed for this index, the array slot is null and ToBitmap
					// throws. The catch below swallows that, so the statics keep the path and
					// index but the dialog stays open.
					nIconIndex = nIconSelectedItemIndex;					// ｱｲｺﾝIndex
					// アイコン
					bitmapEditSmall = iconSelectSmall[nIconIndex].ToBitmap();								// 小ｻｲｽﾞ
					bitmapEditLarge = iconSelectLarge[nIconIndex].ToBitmap();								// 大ｻｲｽﾞ
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}

		/// <summary>
		/// ｷｬﾝｾﾙﾎﾞﾀﾝ押下処理
		/// </summary>
		/// <param name="sender">ｲﾍﾞﾝﾄの発生源</param>
		/// <param name="e">ｲﾍﾞﾝﾄの引数</param>
		private void btnCancel_Click(object sender, System.EventArgs e) {
		}
		#endregion

		#region アイコン取得

		/// <summary>
		/// 選択したファイルからアイコンを取得して ListViewに表示
		/// </summary>
		/// <returns>true-成功 false-失敗</returns>
		private bool SetIconList() {
			try {
				this.Cursor = Cursors.WaitCursor;
				// ﾘｽﾄﾋﾞｭｰ
				this.lvIconSelect.Items.Clear();
				// Reattached on each load, because FormClosed sets the property to null.
				this.lvIconSelect.LargeImageList = this.imageListSelect;
				// 選択したファイルからアイコンを取得して ListViewに表示
				imageListSelect.Images.Clear();
				// Icon
				for (int i = 0; i < iconSelectSmall.Length; i++) {
					if (iconSelectSmall[i] != null) {
						// ｱﾝﾏﾈｰｼﾞﾘｿｰｽの解放
						iconSelectSmall[i].Dispose();
						iconSelectSmall[i] = null;
					}
					if (iconSelectLarge[i] != null) {
						// ｱﾝﾏﾈｰｼﾞﾘｿｰｽの解放
						iconSelectLarge[i].Dispose();
						iconSelectLarge[i] = null;
					}
				}
				// Shrinking to zero after disposing leaves no stale icons from the previous file.
				// If the new file has no icons, the arrays stay empty.
				System.Array.Resize(ref this.iconSelectSmall, 0);
				System.Array.Resize(ref this.iconSelectLarge, 0);

				// 参照ﾊﾟｽが空の場合はOKﾎﾞﾀﾝを無効にする
				if (this.txtBrowsePath.Text.Trim().Length <= 0) {
					this.btnOK.Enabled = false;
				}
				// ﾌｧｲﾙ内部に含まれるｱｲｺﾝの総数を取得
				int nIconFiles = clsWinAPI.ExtractIconEx(this.txtBrowsePath.Text, -1, System.IntPtr.Zero, IntPtr.Zero, 0);  // ｱｲｺﾝ ﾌｧｲﾙ内のｱｲｺﾝの数を取得する
				// ｱｲｺﾝｻｲｽﾞ
				if (nIconFiles > 0) {
					// 内部的に広げる
					System.Array.Resize(ref this.iconSelectSmall, nIconFiles);
					System.Array.Resize(ref this.iconSelectLarge, nIconFiles);
					// ｱｲｺﾝが有る場合はListView
					Icon iconSmall = null;
					Icon iconLarge = null;
					// The count comes from calling ExtractIconEx with index -1 and no output
					// buffers, which returns the number of icons in the file. An unreadable or
					// icon-less file yields 0 and takes the else branch.
					for (int i = 0; i < nIconFiles; ++i) {
						if (clsCommonFunction.GetIconExtract(txtBrowsePath.Text, i, out iconSmall, out iconLarge)) {
							// Clones are stored so the arrays own their own icons. The originals
							// returned by the extraction helper are disposed right after.
							iconSelectSmall[i] = (Icon)iconSmall.Clone();
							iconSelectLarge[i] = (Icon)iconLarge.Clone();
							// ｲﾒｰｼﾞ ﾘｽﾄへｱｲｺﾝ（ﾋﾞｯﾄﾏｯﾌﾟ）を追加する
							this.imageListSelect.Images.Add(iconSelectLarge[i]);
							// ｱﾝﾏﾈｰｼﾞ ﾘｿｰｽの解放
							if (iconLarge != null) {
								iconLarge.Dispose();
								iconLarge = null;
							}
							if (iconSmall != null) {
								iconSmall.Dispose();
								iconSmall = null;
							}
						}
						// ｱｲｺﾝへ追加
						lvIconSelect.Items.Add(i.ToString(), i);
					}
					// ｱﾝﾏﾈｰｼﾞ ﾘｿｰｽの解放
					iconLarge = null;
					iconSmall = null;
					// アイコンを初期化
					if (nIconIndex >= 0 && nIconIndex < lvIconSelect.Items.Count) {
						// 前回選択したｱｲｺﾝがまだあればそれを選択する
						lvIconSelect.Items[nIconIndex].Selected = true;
					}
					else {
						// ﾃﾞﾌｫﾙﾄは初めのｱｲｺﾝを選択する
						lvIconSelect.Items[0].Selected = true;
					}
					// ｢アイコン｣選択ﾘｽﾄへﾌｫｰｶｽ
					this.lvIconSelect.Focus();
					// A saved index beyond this file's item count falls back to item 0. A count
					// greater than zero guarantees that item 0 exists.
					btnOK.Enabled = true;
				}
				else {
					this.txtBrowsePath.Focus();
					this.btnOK.Enabled = false;
				}
				// Returns true even when the file had no icons. False comes only from an
				// exception, and the finally block restores the cursor in both cases.
				this.lvIconSelect.Invalidate();
				return true;
			}
			catch (System.Exception) {
				new StackTrace();
				return false;
			}
			finally {
				try {
					this.Cursor = Cursors.Default;
				}
				catch (System.Exception) {
					new StackTrace();
				}
			}
		}

		/// <summary>
		/// ﾌｧｲﾙからｱｲｺﾝを取得
		/// </summary>
		/// <param name="sPath">ﾌｧｲﾙのﾊﾟｽ</param>
		/// <param name="nIndex">ｱｲｺﾝのIndex</param>
		/// <param name="iconSmall">取得したｱｲｺﾝ(小)-失敗時はnull</param>
		/// <param name="iconLarge">取得したｱｲｺﾝ(大)-失敗時はnull</param>
		/// <returns>true-成功 false-失敗</returns>
		private static bool GetIconExtract(string sPath, int nIndex, out Icon iconSmall, out Icon iconLarge) {
			try {
				iconLarge = null;
				iconSmall = null;
				IntPtr phiconLarge = IntPtr.Zero;
				IntPtr phiconSmall = IntPtr.Zero;
				// With a count of 1, one large and one small icon handle are written for the given
				// index.
				clsWinAPI.ExtractIconEx(sPath, nIndex, out phiconLarge, out phiconSmall, 1); // ﾌｧｲﾙからｱｲｺﾝを取得する
				// Icon.FromHandle does not take ownership of the handle, so a clone is kept and
				// both raw handles are freed with DestroyIcon. If extraction leaves a zero handle,
				// FromHandle throws and the method returns false with both outputs null.
				iconLarge = (Icon)System.Drawing.Icon.FromHandle(phiconLarge).Clone();
				iconSmall = (Icon)System.Drawing.Icon.FromHandle(phiconSmall).Clone();
				clsWinAPI.DestroyIcon(phiconLarge);
				clsWinAPI.DestroyIcon(phiconSmall);
				return true;
			}
			catch (System.Exception) {
				new StackTrace();
				iconLarge = null;
				iconSmall = null;
				return false;
			}
		}

		#endregion

		#region テキストボックス処理
		// 左隅に移動させる
		/// <summary>
		/// テキストボックスからﾌｫｰｶｽが外れたとき
		/// </summary>
		/// <param name="sender">ｲﾍﾞﾝﾄの発生源</param>
		/// <param name="e">ｲﾍﾞﾝﾄの引数</param>
		private void txtBrowsePath_Leave(object sender, System.EventArgs e) {
			try {
				// HideSelection is false, so a selection would stay highlighted after focus
				// leaves. Collapsing it to position 0 also scrolls the box back to the start of
				// the path.
				if (txtBrowsePath.Text.Length > 0) {
					txtBrowsePath.Select(0, 0);
				}
			}
			catch (System.Exception) {
				new StackTrace();
			}
		}
		#endregion
	}
}
