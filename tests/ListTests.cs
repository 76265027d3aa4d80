using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace f_footmark.Tests
{
	[Collection("forms")]
	public class ListTests
	{
		// 設定を初期化し、フォルダ一覧を表示して管理情報に登録する (履歴は存在しないフォルダ)
		static frmFolderListParts CreateList(int nGetUrl)
		{
			Program.InitSettingData(ref Program.settingData);
			Program.CheckSettingData(ref Program.settingData);
			frmFolderListParts f = new frmFolderListParts();
			frmFolderList.folderListManager = new FolderListManager[1];
			frmFolderList.folderListManager[0].fFolderListParts = f;
			frmFolderList.folderListManager[0].sProgramPath = "/bin/prog";
			frmFolderList.folderListManager[0].nGetUrl = nGetUrl;
			frmFolderList.folderListManager[0].bUrlRuleCheckEnable = true;
			frmFolderList.cacheFolderList = new frmFolderList.CacheFolderList[1];
			frmFolderList.SelectFolderList[] sfl = new frmFolderList.SelectFolderList[3];
			for (int i = 0; i < sfl.Length; i++)
			{
				sfl[i].sFolder = "/nonexistent/f" + i;
				sfl[i].sItemTitle = "f" + i;
				f.lstFolderList.Items.Add("f" + i);
			}
			frmFolderList.cacheFolderList[0].sflData = sfl;
			frmFolderList.cacheFolderList[0].sflFavorite = new frmFolderList.SelectFolderList[] { sfl[2] };
			f.nCachePos = 0;
			f.bSortAsc = true;
			f.Show();
			return f;
		}

		static ToolStripMenuItem FindItem(ToolStripItemCollection items, string sText)
		{
			foreach (ToolStripItem item in items)
			{
				ToolStripMenuItem tsmi = item as ToolStripMenuItem;
				if (tsmi == null) continue;
				if (tsmi.Text == sText) return tsmi;
				ToolStripMenuItem sub = FindItem(tsmi.DropDownItems, sText);
				if (sub != null) return sub;
			}
			return null;
		}

		[Fact]
		public void MenusCarryCommandsThatMenuCommandProcRuns()
		{
			frmFolderListParts f = CreateList(1);
			frmContextMenu cm = f.fContextMenu;
			cm.UpdateContextMenu((int)ContextMenuGroup.Main, f.Handle);

			// 表示切替: クリックで切り替わり、作り直したメニューのチェックに反映される
			bool bStatus = f.bViewStatusLabel;
			FindItem(cm.contextMenuMain.Items, "ステータスバー(&B)").PerformClick();
			Assert.Equal(!bStatus, f.bViewStatusLabel);
			Assert.Equal(!bStatus, FindItem(cm.contextMenuMain.Items, "ステータスバー(&B)").Checked);

			// URLを取得するプログラムの絞り込みは4項目、タグはコンボボックスの位置
			Assert.Equal("3", FindItem(cm.contextMenuMain.Items, "全て表示(&A)").Tag);

			// ダイアログ履歴・お気に入りはタグでフォルダを指し、存在しないフォルダは無効と表示
			FindItem(cm.contextMenuMain.Items, "f1").PerformClick();
			Assert.Equal("/nonexistent/f1 は無効なフォルダです", f.StatusBarLabel.Text);
			cm.UpdateContextMenu((int)ContextMenuGroup.Favorite, f.Handle);
			FindItem(cm.contextMenuToolbarFavorite.Items, "f2").PerformClick();
			Assert.Equal("/nonexistent/f2 は無効なフォルダです", f.StatusBarLabel.Text);

			// エクスプローラのフォルダがなければ選べない「(なし)」だけ
			cm.UpdateContextMenu((int)ContextMenuGroup.Exploler, f.Handle);
			Assert.Single(cm.contextMenuToolbarExploler.Items);
			Assert.False(cm.contextMenuToolbarExploler.Items[0].Enabled);
			f.Hide();
		}

		[Fact]
		public void HotkeysSelectRowsAndMoveTheDialog()
		{
			frmFolderListParts f = CreateList(0);
			Program.RegistKeyAssign(ref Program.settingData.KeyAssign);
			MethodInfo keyUp = typeof(frmFolderListParts).GetMethod("frmFolderListParts_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
			Action<Keys> press = k => keyUp.Invoke(f, new object[] { f, new KeyEventArgs(k) });

			press(Keys.Control | Keys.D2);
			Assert.Equal(1, f.lstFolderList.FocusedItem.Index);
			Assert.Equal("/nonexistent/f1 は無効なフォルダです", f.StatusBarLabel.Text);
			// 次選択は末尾で止まる
			press(Keys.Control | Keys.F6);
			press(Keys.Control | Keys.F6);
			Assert.Equal(2, f.lstFolderList.FocusedItem.Index);
			// 降順表示では行と履歴が逆順
			f.bSortAsc = false;
			press(Keys.Control | Keys.F5);
			Assert.Equal("/nonexistent/f1 は無効なフォルダです", f.StatusBarLabel.Text);
			press(Keys.Control | Keys.D1);
			Assert.Equal("/nonexistent/f2 は無効なフォルダです", f.StatusBarLabel.Text);
			// 割り当てのないキー・修飾キー違いは何もしない
			press(Keys.D3);
			Assert.Equal(0, f.lstFolderList.FocusedItem.Index);
			f.Hide();
		}
	}
}
