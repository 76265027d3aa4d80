/*
 * Holds nine context menus on a hidden zero-size form and rebuilds them on demand from the state
 * of one folder list. UpdateContextMenu records the target handle and looks the list up in
 * frmFolderList.folderListManager. It then refills either one toolbar menu or, for any other group
 * value, the main, item and column menus together. Every command item routes its Click to
 * MenuItem_Click, which looks the target up again by the stored handle and passes the event to
 * that list's MenuItemProc, so menus must be rebuilt for a list before they are shown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark
{
	/// <summary>
	/// UpdateContextMenuで作り直すメニューの種類
	/// </summary>
	public enum ContextMenuGroup
	{
		/// <summary>
		/// Main and Item both reach the default branch, as do unlisted values such as 7 to 13, and
		/// each rebuilds all three right-click menus.
		/// </summary>
		Main = 0,			// 右クリックメニュー (メイン・項目・列見出し)
		Item = 1,			// 項目選択の変更 (メイン・項目・列見出し)
		View = 2,			// ツールバー 表示
		Sort = 3,			// ツールバー 整列
		Favorite = 4,		// ツールバー お気に入り
		Exploler = 5,		// ツールバー エクスプローラ
		GroupList = 6,		// ツールバー グループリスト
		Setting = 14		// ツールバー 設定
	}

	/// <summary>
	/// フォルダ一覧のコンテキストメニューを持つ非表示フォーム
	/// メニューの表示文字列とタグは frmFolderListParts.MenuCommandProc が解釈する
	/// </summary>
	public class frmContextMenu : Form
	{
		#region 定数・変数

		/// <summary>
		/// The limit applies separately to each group submenu and to the ungrouped top-level list,
		/// so each can show up to 30 entries.
		/// </summary>
		const int DIALOG_HISTORY_MAX = 30;			// ダイアログ履歴メニューの最大件数 (グループ毎)

		// 開いているエクスプローラのフォルダ (列挙する手段がないときは空)
		public static string[] sExplolerPath = new string[0];
		const string EXPLOLER_CLASS_NAME = "CabinetWClass";		// エクスプローラのウィンドウクラス
		/// <summary>
		/// Set by UpdateContextMenu and read back on every click to find the list a command applies
		/// to.
		/// </summary>
		public IntPtr hTargetFolderListParts;
		public bool bMenuOpen;
		public int nMenuType;
		public ContextMenuStrip contextMenuMain = new ContextMenuStrip();
		public ContextMenuStrip contextMenuItem = new ContextMenuStrip();
		public ContextMenuStrip contextMenuColumn = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarSetting = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarView = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarSort = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarFavorite = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarExploler = new ContextMenuStrip();
		public ContextMenuStrip contextMenuToolbarGroupList = new ContextMenuStrip();

		#endregion

		public frmContextMenu()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			// Zero size, no border and no taskbar button keep the form out of sight while it owns
			// the menus.
			this.Size = new Size(0, 0);
			this.Text = "フォルダの足あと";
			// メニュー表示中はポップアップメッセージを出さない
			foreach (ContextMenuStrip cms in new ContextMenuStrip[] { contextMenuMain, contextMenuItem, contextMenuColumn, contextMenuToolbarSetting,
				contextMenuToolbarView, contextMenuToolbarSort, contextMenuToolbarFavorite, contextMenuToolbarExploler, contextMenuToolbarGroupList })
			{
				// The same two handlers serve all nine menus, so bMenuOpen is true from any menu's
				// Opened event until the next Closed event.
				cms.Opened += new EventHandler(contextMenu_Opened);
				cms.Closed += new ToolStripDropDownClosedEventHandler(contextMenu_Closed);
			}
		}

		// メニューが開いた
		void contextMenu_Opened(object sender, EventArgs e)
		{
			bMenuOpen = true;
		}

		// メニューが閉じた
		void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			bMenuOpen = false;
		}

		#region メニュー作成

		/// <summary>
		/// 対象フォルダ一覧の状態でメニューを作り直す
		/// </summary>
		/// <param name="nMenuGroup">ContextMenuGroup (0,1:右クリックメニュー 2～6,14:ツールバーのメニュー)</param>
		/// <param name="hFolderListParts">対象フォルダ一覧のハンドル</param>
		public void UpdateContextMenu(int nMenuGroup, IntPtr hFolderListParts)
		{
			try
			{
				// The handle is stored before the lookup, so even a failed lookup leaves later
				// clicks aimed at this handle.
				hTargetFolderListParts = hFolderListParts;
				int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, hFolderListParts);
				// If the list is not found (negative index) or has no parts form, the menus keep
				// their previous items.
				if (nPos < 0 || frmFolderList.folderListManager[nPos].fFolderListParts == null)
				{
					return;
				}
				FolderListManager flm = frmFolderList.folderListManager[nPos];
				frmFolderListParts fParts = flm.fFolderListParts;

				switch ((ContextMenuGroup)nMenuGroup)
				{
					case ContextMenuGroup.View:
						contextMenuToolbarView.Items.Clear();
						AddViewItems(contextMenuToolbarView.Items, fParts);
						break;
					case ContextMenuGroup.Sort:
						contextMenuToolbarSort.Items.Clear();
						AddSortItems(contextMenuToolbarSort.Items, fParts, flm);
						break;
					case ContextMenuGroup.Favorite:
						contextMenuToolbarFavorite.Items.Clear();
						AddFavoriteItems(contextMenuToolbarFavorite.Items, fParts);
						break;
					case ContextMenuGroup.Exploler:
						contextMenuToolbarExploler.Items.Clear();
						AddExplolerItems(contextMenuToolbarExploler.Items);
						break;
					case ContextMenuGroup.GroupList:
						contextMenuToolbarGroupList.Items.Clear();
						AddGroupItems(contextMenuToolbarGroupList.Items, fParts, flm);
						break;
					case ContextMenuGroup.Setting:
						contextMenuToolbarSetting.Items.Clear();
						AddWindowItems(contextMenuToolbarSetting.Items, fParts);
						contextMenuToolbarSetting.Items.Add(new ToolStripSeparator());
						AddUrlItems(contextMenuToolbarSetting.Items, flm);
						contextMenuToolbarSetting.Items.Add(new ToolStripSeparator());
						AddProgramItems(contextMenuToolbarSetting.Items);
						break;
					default:
						UpdateMainMenu(fParts, flm);
						break;
				}
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}

		/// <summary>
		/// 右クリックメニュー (メイン・項目・列見出し) の作成
		/// </summary>
		void UpdateMainMenu(frmFolderListParts fParts, FolderListManager flm)
		{
			ToolStripItemCollection items = contextMenuMain.Items;
			items.Clear();
			// AddSubMenu returns the new parent item, so the same Add* builders used for the
			// toolbar menus fill its drop-down.
			AddViewItems(AddSubMenu(items, "表示(&V)").DropDownItems, fParts);
			AddSortItems(AddSubMenu(items, "並べ替え(&O)").DropDownItems, fParts, flm);
			AddGroupItems(AddSubMenu(items, "グループ(&G)").DropDownItems, fParts, flm);
			AddFilterItems(AddSubMenu(items, "絞り込み(&I)").DropDownItems, flm);
			AddMenuItem(items, "検索(&S)", "", false, true);
			items.Add(new ToolStripSeparator());
			AddHistoryItems(AddSubMenu(items, "ダイアログ履歴(&R)").DropDownItems, fParts);
			AddFavoriteItems(AddSubMenu(items, "お気に入り(&F)").DropDownItems, fParts);
			AddExplolerItems(AddSubMenu(items, "エクスプローラのフォルダ(&E)").DropDownItems);
			items.Add(new ToolStripSeparator());
			AddWindowItems(AddSubMenu(items, "ウィンドウ(&W)").DropDownItems, fParts);
			AddUrlItems(AddSubMenu(items, "URLルール(&L)").DropDownItems, flm);
			AddProgramItems(AddSubMenu(items, "対象プログラム(&T)").DropDownItems);
			items.Add(new ToolStripSeparator());
			AddMenuItem(items, "ヘルプ(&H)", "", false, true);
			// Exactly one of Open and Close is enabled, depending on whether the list is visible.
			AddMenuItem(items, "開く(&O)", "", false, !fParts.Visible);
			AddMenuItem(items, "閉じる(&C)", "", false, fParts.Visible);

			// 項目のメニュー (フォーカス項目が対象)
			bool bItem = (fParts.lstFolderList.FocusedItem != null);
			items = contextMenuItem.Items;
			items.Clear();
			// Item commands need a focused item. Without one they stay visible but disabled.
			AddMenuItem(items, "Enter(&O)", "", false, bItem);
			AddMenuItem(items, "エクスプローラ(&X)", "", false, bItem);
			items.Add(new ToolStripSeparator());
			AddMenuItem(items, "パスとしてコピー(&A)", "", false, bItem);
			AddMenuItem(items, "履歴から削除(&D)...", "", false, bItem);
			// The thumbnail refresh entry is added only in thumbnail view.
			if (fParts.nViewType == Program.VIEW_TYPE_THUMB)
			{
				AddMenuItem(items, "縮小版を最新の情報に更新(&F)", "", false, bItem);
			}
			items.Add(new ToolStripSeparator());
			AddMenuItem(items, "閉じる(&C)", "", false, true);

			// 列見出しのメニュー
			items = contextMenuColumn.Items;
			items.Clear();
			AddSortItems(items, fParts, flm);
			items.Add(new ToolStripSeparator());
			AddMenuItem(items, "全ての列の幅を初期状態に戻す(&I)", "", false, true);
		}

		/// <summary>
		/// 表示形式 (ビュー種類とフォルダ名/パス)
		/// </summary>
		void AddViewItems(ToolStripItemCollection items, frmFolderListParts fParts)
		{
			AddMenuItem(items, "縮小版(&H)", "", fParts.nViewType == Program.VIEW_TYPE_THUMB, true);
			AddMenuItem(items, "並べて表示(&S)", "", fParts.nViewType == Program.VIEW_TYPE_TILE, true);
			AddMenuItem(items, "アイコン(&N)", "", fParts.nViewType == Program.VIEW_TYPE_ICON, true);
			// 一覧表示ではグループ表示ができないので解除される
			AddMenuItem(items, fParts.bFolderGroupView ? "一覧・グループ解除(&L)" : "一覧(&L)", "", fParts.nViewType == Program.VIEW_TYPE_LIST, true);
			AddMenuItem(items, "詳細(&D)", "", fParts.nViewType == Program.VIEW_TYPE_DETAIL, true);
			items.Add(new ToolStripSeparator());
			// Exactly one of these two entries is checked, following the global bDisplayFolderPath
			// setting.
			AddMenuItem(items, "フォルダ名(&F)", "", !Program.settingData.bDisplayFolderPath, true);
			AddMenuItem(items, "パス(&P)", "", Program.settingData.bDisplayFolderPath, true);
		}

		/// <summary>
		/// 並べ替え (タグは表示中の列位置)
		/// </summary>
		void AddSortItems(ToolStripItemCollection items, frmFolderListParts fParts, FolderListManager flm)
		{
			for (int i = 0; i < fParts.columnHeaderProperty.Length; i++)
			{
				string sText;
				// Only five column kinds get a sort entry. Other kinds are skipped without
				// renumbering, so each tag equals the column position i. Example: if column 2 has
				// another kind, the entries carry tags 0, 1 and 3.
				switch (fParts.columnHeaderProperty[i].nItem)
				{
					case frmFolderList.COLUMN_ITEM_PATH: sText = "プログラム(&P)"; break;
					case frmFolderList.COLUMN_ITEM_FOLDER: sText = "フォルダ(&F)"; break;
					case frmFolderList.COLUMN_ITEM_DATE: sText = "前回使用日時(&D)"; break;
					case frmFolderList.COLUMN_ITEM_URL: sText = "URL(&U)"; break;
					case frmFolderList.COLUMN_ITEM_ORDER: sText = "順位(&O)"; break;
					default: continue;
				}
				// The checked entry is the column whose position equals flm.nSortColumn.
				AddMenuItem(items, sText, i.ToString(), i == flm.nSortColumn, true);
			}
			items.Add(new ToolStripSeparator());
			AddMenuItem(items, "昇順(&A)", "", fParts.bSortAsc, true);
			AddMenuItem(items, "降順(&Z)", "", !fParts.bSortAsc, true);
		}

		/// <summary>
		/// グループ表示
		/// </summary>
		void AddGroupItems(ToolStripItemCollection items, frmFolderListParts fParts, FolderListManager flm)
		{
			AddMenuItem(items, "グループリスト表示(&V)", "", fParts.bGroupListView, true);
			items.Add(new ToolStripSeparator());
			AddMenuItem(items, "なし(&N)", "", !fParts.bFolderGroupView, true);
			// nFolderGroupType 0, 4 and 3 check grouping by group, by last-use date and by URL. If
			// grouping is on and the type has any other value, none of the four entries is
			// checked.
			AddMenuItem(items, "グループ別(&G)", "", fParts.bFolderGroupView && flm.nFolderGroupType == 0, true);
			AddMenuItem(items, "最終使用日時(&D)", "", fParts.bFolderGroupView && flm.nFolderGroupType == 4, true);
			AddMenuItem(items, "URL別(&U)", "", fParts.bFolderGroupView && flm.nFolderGroupType == 3, true);
			items.Add(new ToolStripSeparator());
			// Group ordering entries are enabled only while grouping is on.
			AddMenuItem(items, "グループ昇順(&A)", "", flm.nGroupSort == 0, fParts.bFolderGroupView);
			AddMenuItem(items, "グループ降順(&Z)", "", flm.nGroupSort == 1, fParts.bFolderGroupView);
		}

		/// <summary>
		/// 絞り込み (タグはフィルタのコンボボックス位置、URLを取得しないプログラムは2項目)
		/// </summary>
		void AddFilterItems(ToolStripItemCollection items, FolderListManager flm)
		{
			string[] sFilter;
			// nGetUrl 0 or 2 gives two entries with tags 0 and 1. Other values give four entries
			// with tags 0 to 3, so "show all" is tag 1 in the short list and tag 3 in the long
			// one.
			if (flm.nGetUrl == 0 || flm.nGetUrl == 2)
			{
				sFilter = new string[] { "通常(&N)", "全て表示(&A)" };
			}
			else
			{
				sFilter = new string[] { "通常(&N)", "URLが一致(&U)", "プログラムが一致(&P)", "全て表示(&A)" };
			}
			for (int i = 0; i < sFilter.Length; i++)
			{
				AddMenuItem(items, sFilter[i], i.ToString(), flm.nListFilterPos == i, true);
			}
		}

		/// <summary>
		/// ダイアログ履歴 (一覧の表示順、グループ表示中はグループ毎のサブメニュー)
		/// </summary>
		void AddHistoryItems(ToolStripItemCollection items, frmFolderListParts fParts)
		{
			frmFolderList.SelectFolderList[] sflData = new frmFolderList.SelectFolderList[0];
			frmFolderList.SelectFolderGroupList[] sfGroup = new frmFolderList.SelectFolderGroupList[0];
			// An out-of-range cache position leaves both arrays empty, which ends in the disabled
			// placeholder.
			if (fParts.nCachePos >= 0 && fParts.nCachePos < frmFolderList.cacheFolderList.Length)
			{
				sflData = frmFolderList.cacheFolderList[fParts.nCachePos].sflData ?? sflData;
				sfGroup = frmFolderList.cacheFolderList[fParts.nCachePos].sfGroup ?? sfGroup;
			}
			// Group submenus are built only when the list shows groups and the cache holds group
			// headers.
			bool bGroup = fParts.bFolderGroupView && sfGroup.Length > 0;
			ToolStripItemCollection[] groupItems = new ToolStripItemCollection[sfGroup.Length];
			int[] nGroupCount = new int[sfGroup.Length];
			int nCount = 0;
			for (int r = 0; r < sflData.Length; r++)
			{
				// Walks the entries in display order: ascending uses r directly and descending
				// reverses it. Example: with 5 entries in descending order, r = 0 gives i = 4. The
				// tag keeps i, the index into sflData, not the display position.
				int i = fParts.bSortAsc ? r : sflData.Length - r - 1;
				string sText = GetMenuText(sflData[i].sItemTitle, sflData[i].sFolder);
				int g = sflData[i].nFolderGroupIndex;
				// An entry whose group index falls outside sfGroup goes to the top-level list
				// instead.
				if (bGroup && g >= 0 && g < sfGroup.Length)
				{
					if (groupItems[g] == null)
					{
						// Submenus are created on first use, so groups appear in the order of
						// their first entry and groups with no entries get no submenu.
						groupItems[g] = AddSubMenu(items, GetMenuText(sfGroup[g].sGroupHeader, "")).DropDownItems;
					}
					// The post-increment compares the count before adding, so counts 0 to 29 pass
					// and at most 30 entries are added per group.
					if (nGroupCount[g]++ < DIALOG_HISTORY_MAX)
					{
						AddMenuItem(groupItems[g], sText, "MENU_TEXT_DIALOG_HISTORY_GROUP_SUB_" + i, false, true);
					}
				}
				else if (nCount++ < DIALOG_HISTORY_MAX)
				{
					AddMenuItem(items, sText, "MENU_TEXT_DIALOG_HISTORY_" + i, false, true);
				}
			}
			// Count includes group submenus, so the disabled placeholder appears only when nothing
			// was added at all.
			if (items.Count == 0)
			{
				AddMenuItem(items, Program.NO_PATH_MODULE, "", false, false);
			}
		}

		/// <summary>
		/// お気に入りフォルダ
		/// </summary>
		void AddFavoriteItems(ToolStripItemCollection items, frmFolderListParts fParts)
		{
			frmFolderList.SelectFolderList[] sflFavorite = new frmFolderList.SelectFolderList[0];
			if (fParts.nCachePos >= 0 && fParts.nCachePos < frmFolderList.cacheFolderList.Length)
			{
				sflFavorite = frmFolderList.cacheFolderList[fParts.nCachePos].sflFavorite ?? sflFavorite;
			}
			for (int i = 0; i < sflFavorite.Length; i++)
			{
				AddMenuItem(items, GetMenuText(sflFavorite[i].sItemTitle, sflFavorite[i].sFolder), "MENU_TEXT_FAVORITE_FOLDER_" + i, false, true);
			}
			// The placeholder appears only when there are no favorites, but the organize command
			// below is always added.
			if (sflFavorite.Length == 0)
			{
				AddMenuItem(items, Program.NO_PATH_MODULE, "", false, false);
			}
			items.Add(new ToolStripSeparator());
			AddMenuItem(items, "お気に入りフォルダの整理(O)...", "", false, true);
		}

		/// <summary>
		/// 開いているエクスプローラのフォルダ
		/// </summary>
		void AddExplolerItems(ToolStripItemCollection items)
		{
			// エクスプローラのウィンドウ (タイトルにフォルダのパスを表示) を順に探す
			sExplolerPath = new string[0];
			IntPtr hExploler = IntPtr.Zero;
			// Passing the previous handle continues the search after it, so each pass visits the
			// next top-level window of this class until zero is returned.
			while ((hExploler = clsWinAPI.FindWindowEx(IntPtr.Zero, hExploler, EXPLOLER_CLASS_NAME, null)) != IntPtr.Zero)
			{
				System.Text.StringBuilder sbTitle = new System.Text.StringBuilder(1024);
				// Only titles that name existing directories are kept, and a title already
				// collected is skipped, so two windows on one folder give one entry.
				if (clsWinAPI.GetWindowText(hExploler, sbTitle, sbTitle.Capacity) > 0 && System.IO.Directory.Exists(sbTitle.ToString()) && Array.IndexOf(sExplolerPath, sbTitle.ToString()) < 0)
				{
					Array.Resize(ref sExplolerPath, sExplolerPath.Length + 1);
					sExplolerPath[sExplolerPath.Length - 1] = sbTitle.ToString();
				}
			}
			for (int i = 0; i < sExplolerPath.Length; i++)
			{
				AddMenuItem(items, GetMenuText("", sExplolerPath[i]), "MENU_TEXT_EXPLOLER_FOLDER_" + i, false, true);
			}
			if (sExplolerPath.Length == 0)
			{
				AddMenuItem(items, Program.NO_PATH_MODULE, "", false, false);
			}
		}

		/// <summary>
		/// ウィンドウの表示項目と位置
		/// </summary>
		void AddWindowItems(ToolStripItemCollection items, frmFolderListParts fParts)
		{
			AddMenuItem(items, "タイトル(&W)", "", fParts.bViewWndTitle, true);
			AddMenuItem(items, "ツールバー(&T)", "", fParts.bViewToolbar, true);
			AddMenuItem(items, "検索ボックス(&S)", "", fParts.bViewSearchBox, true);
			AddMenuItem(items, "ステータスバー(&B)", "", fParts.bViewStatusLabel, true);
			items.Add(new ToolStripSeparator());
			ToolStripItemCollection posItems = AddSubMenu(items, "表示位置(&P)").DropDownItems;
			// "Previous position" is checked when the list is not joined to a dialog. Otherwise
			// nJoinPos 3, 2, 0 and 1 check bottom, right, left and top respectively.
			AddMenuItem(posItems, "前回のウィンドウ位置(&F)", "", !fParts.bJoinDialog, true);
			AddMenuItem(posItems, "ダイアログ下(&B)", "", fParts.bJoinDialog && fParts.nJoinPos == 3, true);
			AddMenuItem(posItems, "ダイアログ右(&R)", "", fParts.bJoinDialog && fParts.nJoinPos == 2, true);
			AddMenuItem(posItems, "ダイアログ左(&L)", "", fParts.bJoinDialog && fParts.nJoinPos == 0, true);
			AddMenuItem(posItems, "ダイアログ上(&T)", "", fParts.bJoinDialog && fParts.nJoinPos == 1, true);
			AddMenuItem(items, "移動(&M)", "", false, true);
			AddMenuItem(items, "サイズ変更(&S)", "", false, true);
		}

		/// <summary>
		/// URLルール
		/// </summary>
		void AddUrlItems(ToolStripItemCollection items, FolderListManager flm)
		{
			AddMenuItem(items, "URL取得チェック(&U)...", "", false, true);
			// Unlike the other entries, this tag is the command text itself. The entry is checked
			// while the rule check is off and enabled only when flm.bUrlRuleCheckEnable is set.
			AddMenuItem(items, "URLルールなし(&N)", "URLルールなし", !flm.bUrlRuleCheck, flm.bUrlRuleCheckEnable);
			AddMenuItem(items, "ルール追加(&A)...", "", false, true);
		}

		/// <summary>
		/// 対象プログラム
		/// </summary>
		void AddProgramItems(ToolStripItemCollection items)
		{
			AddMenuItem(items, "プログラム情報(&I)...", "", false, true);
			AddMenuItem(items, "プログラム設定(&P)...", "", false, true);
			AddMenuItem(items, "除外プログラム(&D)", "", false, true);
		}

		/// <summary>
		/// コマンド項目の追加 (クリックで対象フォルダ一覧のMenuCommandProcへ)
		/// </summary>
		ToolStripMenuItem AddMenuItem(ToolStripItemCollection items, string sText, string sTag, bool bChecked, bool bEnabled)
		{
			ToolStripMenuItem tsmi = new ToolStripMenuItem(sText);
			tsmi.Tag = sTag;
			tsmi.Checked = bChecked;
			tsmi.Enabled = bEnabled;
			// Every command item shares one handler, and MenuItem_Click forwards the sender, so
			// this Tag and text reach MenuItemProc.
			tsmi.Click += new EventHandler(MenuItem_Click);
			items.Add(tsmi);
			return tsmi;
		}

		/// <summary>
		/// サブメニューの追加 (親項目自体はコマンドなし)
		/// </summary>
		ToolStripMenuItem AddSubMenu(ToolStripItemCollection items, string sText)
		{
			// No Click handler is attached, so clicking a parent item only opens its drop-down.
			ToolStripMenuItem tsmi = new ToolStripMenuItem(sText);
			items.Add(tsmi);
			return tsmi;
		}

		/// <summary>
		/// フォルダの表示名 (空ならパス)、&はニーモニックにならないよう重ねる
		/// </summary>
		static string GetMenuText(string sTitle, string sFolder)
		{
			// Null or whitespace-only titles fall back to the folder, and a null folder becomes
			// empty. Example: the title " A&B " gives "A&&B", which the menu shows as A&B.
			string sText = (sTitle == null || sTitle.Trim().Length == 0) ? sFolder : sTitle.Trim();
			return (sText ?? "").Replace("&", "&&");
		}

		#endregion

		/// <summary>
		/// メニュー項目のクリック: 対象フォルダ一覧のMenuItemProcへ渡す
		/// </summary>
		void MenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The handle is resolved at click time, so if the list has gone since the menu was
				// built, the click does nothing.
				int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, hTargetFolderListParts);
				if (nPos >= 0 && frmFolderList.folderListManager[nPos].fFolderListParts != null)
				{
					frmFolderList.folderListManager[nPos].fFolderListParts.MenuItemProc(sender, e);
				}
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}
	}
}
