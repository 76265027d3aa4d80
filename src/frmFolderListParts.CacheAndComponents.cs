/*
 * Keeps a shared cache of folder lists keyed by query conditions, puts thumbnail icons on list
 * rows and builds this form's controls. GetCacheFolderList scans frmFolderList.cacheFolderList for
 * an entry whose conditions all match and which is newer than the last history and settings
 * updates. When the new search word contains a cached word, it filters that entry's rows into a
 * new slot; otherwise it builds the list through ExtractFolderList, sorts it and stores it.
 * AddThumbIcon adds an icon to the shared image list and records it in Program.cacheThumbImage.
 * SetThumbImageIndex and RefreshThumbIcon map a data position to a list row, reversing it for
 * descending order.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace f_footmark
{
    public partial class frmFolderListParts
    {
        private static bool bImeChange = false;

        private static int nBeforeImeConvLen = 0;

        private static Point pointMouseCursor = new Point(-1, -1);

        private static bool bMouseDragFlag = false;

        private static int nProgramTitlePos = -1;

        private static DateTime dtBeforeClick = DateTime.Now;

        private static string sBeforeToolTipText = "";

        private static ListViewItem lastListViewItem = null;

        private delegate void AddFolderListGroupDelegate(int nFolderGroupType, ListViewGroup[] lvgAddGroup, TreeNode[] tnAddGroup);

        private delegate void AddFolderListValueDelegate(ListViewItem[] lviAddItem);

        /// <summary>
        /// Same parameters as AddThumbIcon, so that method can be wrapped by this delegate.
        /// </summary>
        private delegate void AddThumbIconDelegate(int nListPos, string sFolderPath, Icon iconNewThumbIcon);

        private delegate void ChgMouseCursorDelegate();

        private delegate void GetColumnHeightDelegate();

        private delegate void ListViewStartDelegate();

        private delegate void ProgressBarVisibleDelegate(bool bVisible);

        private delegate void RedrawFolderListViewDelegate();

        //
        //サムネイルアイコンを変更
        //
        private void SetThumbImageIndex(int nListPos, int nThumbCachePos, bool bThumbSortAsc)
        {
            // Writes into the cache entry at nCachePos, so nListPos must index that entry's
            // sflData and its row must exist in lstFolderList.
            try
            {
                //フォルダ一覧にキャッシュから取得したサムネイル画像のIndexを格納
                frmFolderList.cacheFolderList[nCachePos].sflData[nListPos].nIconIndex = nThumbCachePos;
                // An index equal to nIgnoreIconFolderIndex is marked as icon type 1; any other
                // index is marked as type 2.
                if (nThumbCachePos == frmFolderList.nIgnoreIconFolderIndex)
                {
                    frmFolderList.cacheFolderList[nCachePos].sflData[nListPos].nIconType = 1;
                }
                else
                {
                    frmFolderList.cacheFolderList[nCachePos].sflData[nListPos].nIconType = 2;
                }

                //ソート順
                int nSetPos = nListPos;
                // In descending order data position and row run opposite ways: with 10 rows,
                // nListPos 0 goes to row 9 and nListPos 9 to row 0.
                if (!bThumbSortAsc)
                {
                    nSetPos = this.lstFolderList.Items.Count - nListPos - 1;
                }

                this.lstFolderList.Items[nSetPos].ImageIndex = frmFolderList.cacheFolderList[nCachePos].sflData[nListPos].nIconIndex;
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception)
            {
                // Any other exception is swallowed, so the cache entry may already hold the new
                // index while the row does not.
                var trc = new StackTrace();
            }
        }

        //
        //サムネイルアイコン追加
        //
        private void AddThumbIcon(int nListPos, string sFolderPath, Icon iconNewThumbIcon)
        {
            // Only records the icon in the image list and caches; the visible row is not changed
            // here, which is left to RefreshThumbIcon or SetThumbImageIndex.
            try
            {
                //イメージリストに追加
                frmFolderList.imageThumbIcon.Images.Add(iconNewThumbIcon);

                //サムネイルキャッシュに追加
                string sFolderImage = sFolderPath + Path.DirectorySeparatorChar + "folder.jpg";
                // A path that already ends with the separator gets no second one, e.g.
                // "C:\Photos\" becomes "C:\Photos\folder.jpg".
                if (sFolderPath.Length > 0)
                {
                    // An empty path skips this test and keeps the separator-joined name.
                    if (sFolderPath.Substring(sFolderPath.Length - 1, 1).CompareTo(Path.DirectorySeparatorChar.ToString()) == 0)
                    {
                        sFolderImage = sFolderPath + @"folder.jpg";
                    }
                }

                int nCacheLen = Program.cacheThumbImage.Length;
                // The thumbnail cache grows by one element on every call.
                Array.Resize(ref Program.cacheThumbImage, nCacheLen + 1);
                Program.cacheThumbImage[nCacheLen].sFolderPath = sFolderPath;
                // Index of the icon just added to imageThumbIcon.
                Program.cacheThumbImage[nCacheLen].nListPos = frmFolderList.imageThumbIcon.Images.Count - 1;
                Program.cacheThumbImage[nCacheLen].nSize = Program.settingData.nThumbSize;
                // The write time of folder.jpg is recorded with the cached thumbnail; without that
                // file a fixed early date is stored instead.
                if (File.Exists(sFolderImage))
                {
                    Program.cacheThumbImage[nCacheLen].dtFileDate = File.GetLastWriteTime(sFolderImage);
                }
                else
                {
                    Program.cacheThumbImage[nCacheLen].dtFileDate = new DateTime(1601, 1, 1);
                }
                Program.cacheThumbImage[nCacheLen].dtCreateDate = DateTime.Now;

                //フォルダ一覧にキャッシュから取得したサムネイル画像のIndexを格納
                frmFolderList.cacheFolderList[nCachePos].sflData[nListPos].nIconIndex = Program.cacheThumbImage[nCacheLen].nListPos;
                frmFolderList.cacheFolderList[nCachePos].sflData[nListPos].nIconType = 2;

                // The icon passed in is disposed here, so the caller must not use it after this
                // call.
                iconNewThumbIcon.Dispose();
                iconNewThumbIcon = null;
            }
            catch (Exception)
            {
                var trc = new StackTrace();
            }
        }

        //
        //フォルダサムネイルの再描画
        //
        private void RefreshThumbIcon(int nPos, bool bThumbSortAsc)
        {
            try
            {
                //ソート順
                int nSetPos = nPos;
                // Same reversal as SetThumbImageIndex for descending order.
                if (!bThumbSortAsc)
                {
                    nSetPos = this.lstFolderList.Items.Count - nPos - 1;
                }

                //フォルダリストの再描画
                if (nSetPos >= 0 && nSetPos <= this.lstFolderList.Items.Count && nSetPos <= frmFolderList.cacheFolderList[nCachePos].sflData.Length)
                {
                    this.lstFolderList.Items[nSetPos].ImageIndex = frmFolderList.cacheFolderList[nCachePos].sflData[nPos].nIconIndex;
                    // Repaints only this row's bounds rather than the whole list.
                    this.lstFolderList.Invalidate(this.lstFolderList.Items[nSetPos].Bounds);
                }
            }
            catch (Exception)
            {
                var trc = new StackTrace();
            }
        }

        //
        //キャッシュフォルダリストを取得
        //
        public int GetCacheFolderList(
			string sProgramPath,
			int nListFilterPos,
			int nSortColumn,
			string sUrlString,
			string sSearchWord,
			int nFavoriteFolderType,
			bool bLikeProgramMatch,
			int nUrlSearchLevel,
			bool bDisplayFolderPath,
			bool bDisplaySpecialFolder,
			bool bShortPath,
			int nShortPathLen,
			bool bUrlRuleCheck,
			bool bFolderGroupView,
			int nFolderGroupType,
			out int nPrgRegistCount)
        {
            // Set first so the out value is defined even if an exception leads to the -1 return.
            nPrgRegistCount = 0;
			try
			{
				// -1 means no usable cache slot yet; it decides between the cache-hit path and the
				// rebuild path below.
				int nFoundPos = -1;

				// キャッシュから同条件で検索する
				for (int nLoop = 0; nLoop < frmFolderList.cacheFolderList.Length; nLoop++)
				{
					// An entry is reused only when every condition is equal, its last access is
					// later than the last history update and its creation is later than the last
					// settings update; an entry last accessed before the history changed is
					// treated as stale.
					if (
						sProgramPath.CompareTo(frmFolderList.cacheFolderList[nLoop].sProgramPath) == 0 &&
						nListFilterPos == frmFolderList.cacheFolderList[nLoop].nListFilterPos &&
						nSortColumn == frmFolderList.cacheFolderList[nLoop].nSortColumn &&
						sUrlString == frmFolderList.cacheFolderList[nLoop].sUrlString &&
						nFavoriteFolderType == frmFolderList.cacheFolderList[nLoop].nFavoriteFolderType &&
						bLikeProgramMatch == frmFolderList.cacheFolderList[nLoop].bLikeProgramMatch &&
						nUrlSearchLevel == frmFolderList.cacheFolderList[nLoop].nUrlSearchLevel &&
						bDisplayFolderPath == frmFolderList.cacheFolderList[nLoop].bDisplayFolderPath &&
						bDisplaySpecialFolder == frmFolderList.cacheFolderList[nLoop].bDisplaySpecialFolder &&
						bShortPath == frmFolderList.cacheFolderList[nLoop].bShortPath &&
						nShortPathLen == frmFolderList.cacheFolderList[nLoop].nShortPathLen &&
						bUrlRuleCheck == frmFolderList.cacheFolderList[nLoop].bUrlRuleCheck &&
						bFolderGroupView == frmFolderList.cacheFolderList[nLoop].bFolderGroupView &&
						nFolderGroupType == frmFolderList.cacheFolderList[nLoop].nFolderGroupType &&
						Program.dtUpdateFolderHistory.CompareTo(frmFolderList.cacheFolderList[nLoop].dtLastAccess) < 0 &&
						Program.dtUpdateSetting.CompareTo(frmFolderList.cacheFolderList[nLoop].dtCreateTime) < 0
					)
					{
						//URLルールの確認(ParterFolderモードを除く全ルールを対象、リンク先が異なるときはキャッシュを使用しない)
						if (bUrlRuleCheck == true && nListFilterPos != frmFolderList.LIST_FILTER_PRG_PATH && nListFilterPos != frmFolderList.LIST_FILTER_ALL && nListFilterPos != frmFolderList.LIST_FILTER_NO_URL)
						{
							string sRuleName = "";
							string sResultUrl = "";
							int nRuleType = 0;
							bool bUpper = false;
							// The URL rule is evaluated again for the cached URL; a changed result
							// string, rule type or upper flag means the link target differs.
							if (frmFolderList.SearchUrlRule(frmFolderList.cacheFolderList[nLoop].sUrlString, out sRuleName, out sResultUrl, out nRuleType, out bUpper) == true)
							{
								if (sResultUrl.CompareTo(frmFolderList.cacheFolderList[nLoop].sUrlRuleString) != 0 || nRuleType != frmFolderList.cacheFolderList[nLoop].nUrlRuleType || bUpper != frmFolderList.cacheFolderList[nLoop].bUrlRuleUpper)
								{
									// This break leaves the whole search loop, not only this
									// entry, so nFoundPos stays -1 and the list is rebuilt.
									break;
								}
							}
							else
							{
								// No rule matches any more: same effect, the search stops and a
								// rebuild follows.
								break;
							}
						}

						// An empty word takes the first entry that matches the other conditions
						// and was itself stored with an empty word.
						if (sSearchWord.Length == 0 && frmFolderList.cacheFolderList[nLoop].sSearchWord.Length == 0)
						{
							//キャッシュと同じ案件（検索対象を含まない体系なので、文字数の多いキャッシュの作成を途中で止めている
							nFoundPos = nLoop;
							// Search stops at the first matching entry.
							break;
						}
						else
						{
							// Exact word match reuses the entry as it is.
							if (sSearchWord.CompareTo(frmFolderList.cacheFolderList[nLoop].sSearchWord) == 0)
							{
								//キャッシュと同じ案件
								nFoundPos = nLoop;
								break;
							}
							else if (sSearchWord.Length > frmFolderList.cacheFolderList[nLoop].sSearchWord.Length)
							{
								// Narrowing case: cached word "pho" and new word "photo" means the
								// new rows are a subset of the cached ones, so they are filtered
								// instead of rebuilt. This containment test is case-sensitive,
								// while the row filter below ignores case.
								if (sSearchWord.IndexOf(frmFolderList.cacheFolderList[nLoop].sSearchWord) >= 0)
								{
									//問合せの検索対象がキャッシュの検索対象を含む時は、既に取得したキャッシュフォルダリストから抜き出す
									frmFolderList.SelectFolderList[] sflTmpData = new frmFolderList.SelectFolderList[frmFolderList.cacheFolderList[nLoop].sflData.Length];
									int nAddLoop = 0;
									for (int nLoop2 = 0; nLoop2 < frmFolderList.cacheFolderList[nLoop].sflData.Length; nLoop2++)
									{
										// Trimmed, upper-cased comparison: folder "C:\Photos"
										// matches word " photo ".
										if (frmFolderList.cacheFolderList[nLoop].sflData[nLoop2].sFolder.Trim().ToUpper().IndexOf(sSearchWord.Trim().ToUpper()) >= 0)
										{
											sflTmpData[nAddLoop] = frmFolderList.cacheFolderList[nLoop].sflData[nLoop2];
											nAddLoop = nAddLoop + 1;
										}
									}
									Array.Resize(ref sflTmpData, nAddLoop);

									//問合せ条件を含む案件が見つかったら、問合せ条件に合致するものを抜粋し、問合せ条件(検索対象)を含む検索対象を格納して返す
									if (nAddLoop > 0)
									{
										// Slots whose program path is empty are free; the first
										// one is reused before the array grows.
										for (int nLoop2 = 0; nLoop2 < frmFolderList.cacheFolderList.Length; nLoop2++)
										{
											if (frmFolderList.cacheFolderList[nLoop2].sProgramPath.Length == 0)
											{
												nFoundPos = nLoop2;
												break;
											}
										}
										if (nFoundPos == -1)
										{
											nFoundPos = frmFolderList.cacheFolderList.Length;
											Array.Resize(ref frmFolderList.cacheFolderList, nFoundPos + 1);
										}
										// The free slot takes the source entry's conditions, then
										// its rows are replaced by a copy of the filtered array
										// and its word by the new one.
										frmFolderList.cacheFolderList[nFoundPos] = frmFolderList.cacheFolderList[nLoop];
										Array.Resize(ref frmFolderList.cacheFolderList[nFoundPos].sflData, sflTmpData.Length);
										frmFolderList.cacheFolderList[nFoundPos].sflData = (frmFolderList.SelectFolderList[])sflTmpData.Clone();
										frmFolderList.cacheFolderList[nFoundPos].sSearchWord = sSearchWord;

										// Fresh times let this entry pass the staleness tests on
										// the next lookup.
										frmFolderList.cacheFolderList[nFoundPos].dtCreateTime = DateTime.Now;
										frmFolderList.cacheFolderList[nFoundPos].dtLastAccess = frmFolderList.cacheFolderList[nFoundPos].dtCreateTime;

										int nFolderCnt = frmFolderList.cacheFolderList[nFoundPos].sflData.Length;
										int nFavoriteCnt = frmFolderList.cacheFolderList[nFoundPos].sflFavorite.Length;
										// With the ZERO type, favorites count as zero once at
										// least one folder is found; with NONE they always count
										// as zero.
										if (nFavoriteFolderType == Program.FAVORITE_FOLDER_TYPE_ZERO)
										{
											if (nFolderCnt >= 1)
											{
												nFavoriteCnt = 0;
											}
										}
										else if (nFavoriteFolderType == Program.FAVORITE_FOLDER_TYPE_NONE)
										{
											nFavoriteCnt = 0;
										}
										frmFolderList.cacheFolderList[nFoundPos].sStatusbarMsg = frmFolderList.GetStatusbarMsg(
											sSearchWord,
											nFolderCnt,
											nFavoriteCnt,
											nFolderCnt,
											frmFolderList.cacheFolderList[nFoundPos].bUrlRule,
											frmFolderList.cacheFolderList[nFoundPos].sUrlRuleName
									);

										// Found and stored, so the search ends; the rebuild path
										// is skipped.
										break;
									}
									// No row matched: the temporary array is dropped and later
									// entries are still checked.
									Array.Resize(ref sflTmpData, 0);
								}
							}
						}
					}
				}
				// Miss path: build a new list in a free or appended slot.
				if (nFoundPos == -1)
				{
					//キャッシュに見つからない時は、フォルダリストを取得する
					for (int nLoop = 0; nLoop < frmFolderList.cacheFolderList.Length; nLoop++)
					{
						// Reuse the first free slot, whose fields keep their earlier values until
						// overwritten below.
						if (frmFolderList.cacheFolderList[nLoop].sProgramPath.Length == 0)
						{
							nFoundPos = nLoop;
							break;
						}
					}
					if (nFoundPos == -1)
					{
						// A new slot is appended and given blank conditions and empty arrays so
						// the later calls can fill it.
						nFoundPos = frmFolderList.cacheFolderList.Length;
						Array.Resize(ref frmFolderList.cacheFolderList, nFoundPos + 1);
						//初期化
						frmFolderList.cacheFolderList[nFoundPos].sProgramPath = "";				//対象プログラム
						frmFolderList.cacheFolderList[nFoundPos].nListFilterPos = -1;				//フィルタブックマークポジション
						frmFolderList.cacheFolderList[nFoundPos].nSortColumn = -1;				//ソート列位置
						frmFolderList.cacheFolderList[nFoundPos].sUrlString = "";					//Url条件
						frmFolderList.cacheFolderList[nFoundPos].sSearchWord = "";				//検索語句
						frmFolderList.cacheFolderList[nFoundPos].dtCreateTime = DateTime.Now;
						frmFolderList.cacheFolderList[nFoundPos].dtLastAccess = frmFolderList.cacheFolderList[nFoundPos].dtCreateTime;
						Array.Resize(ref frmFolderList.cacheFolderList[nFoundPos].sflData, 0);
						Array.Resize(ref frmFolderList.cacheFolderList[nFoundPos].sflFavorite, 0);

						//グループ化
						frmFolderList.cacheFolderList[nFoundPos].bFolderGroupView = bFolderGroupView;
						Array.Resize(ref frmFolderList.cacheFolderList[nFoundPos].sfGroup, 0);
						frmFolderList.cacheFolderList[nFoundPos].nFolderGroupType = nFolderGroupType;

						//戻り値
						frmFolderList.cacheFolderList[nFoundPos].sStatusbarMsg = "";
						frmFolderList.cacheFolderList[nFoundPos].nPrgRegistCount = 0;

						//取得条件
						frmFolderList.cacheFolderList[nFoundPos].nFavoriteFolderType = nFavoriteFolderType;
						frmFolderList.cacheFolderList[nFoundPos].bLikeProgramMatch = bLikeProgramMatch;
						frmFolderList.cacheFolderList[nFoundPos].bUrlRuleCheck = bUrlRuleCheck;
						frmFolderList.cacheFolderList[nFoundPos].bUrlRule = false;
						frmFolderList.cacheFolderList[nFoundPos].sUrlRuleName = "";
						frmFolderList.cacheFolderList[nFoundPos].sUrlRuleString = "";
						frmFolderList.cacheFolderList[nFoundPos].nUrlRuleType = 0;
						frmFolderList.cacheFolderList[nFoundPos].bUrlRuleUpper = false;
						frmFolderList.cacheFolderList[nFoundPos].nUrlSearchLevel = nUrlSearchLevel;
						frmFolderList.cacheFolderList[nFoundPos].bDisplayFolderPath = bDisplayFolderPath;
						frmFolderList.cacheFolderList[nFoundPos].bDisplaySpecialFolder = bDisplaySpecialFolder;
						frmFolderList.cacheFolderList[nFoundPos].bShortPath = bShortPath;
						frmFolderList.cacheFolderList[nFoundPos].nShortPathLen = nShortPathLen;
					}
					if (CreateFolderGroup(bFolderGroupView, nFolderGroupType, ref frmFolderList.cacheFolderList[nFoundPos].sfGroup) == false)
					{
						Array.Resize(ref frmFolderList.cacheFolderList[nFoundPos].sflFavorite, 0);
					}
					// Favorites are collected from the settings and the groups, then passed to
					// ExtractFolderList along with the groups.
					if (GetFavoriteFolder(sProgramPath, Program.settingData.FavoriteFolder, bFolderGroupView, nFolderGroupType, frmFolderList.cacheFolderList[nFoundPos].sfGroup, ref frmFolderList.cacheFolderList[nFoundPos].sflFavorite) == false)
					{
						Array.Resize(ref frmFolderList.cacheFolderList[nFoundPos].sflFavorite, 0);
					}
					string sStatusbarMsg = "";
					// Passed by ref, so ExtractFolderList starts from the caller's check flag and
					// may change it.
					bool bUrlRule = bUrlRuleCheck;
					string sUrlRuleName = "";
					string sUrlRuleString = "";
					int nUrlRuleType = 0;
					bool bUrlRuleUpper = false;
					//フォルダリストを作成
					if (frmFolderList.ExtractFolderList(
						nListFilterPos,
						sProgramPath,
						sUrlString,
						sSearchWord,
						frmFolderList.cacheFolderList[nFoundPos].sflFavorite,
						bFolderGroupView,
						nFolderGroupType,
						frmFolderList.cacheFolderList[nFoundPos].sfGroup,
						ref frmFolderList.cacheFolderList[nFoundPos].sflData,
						Program.settingData.nUrlSearchLevel,
						out nPrgRegistCount,
						out sStatusbarMsg,
						ref bUrlRule,
						out sUrlRuleName,
						out sUrlRuleString,
						out nUrlRuleType,
						out bUrlRuleUpper
					) == false)
					{
						// A failed extraction leaves no rows and a fixed status message.
						Array.Resize(ref frmFolderList.cacheFolderList[nFoundPos].sflData, 0);
						sStatusbarMsg = "フォルダは未登録です";
					}
					frmFolderList.cacheFolderList[nFoundPos].bUrlRule = bUrlRule;
					frmFolderList.cacheFolderList[nFoundPos].sUrlRuleName = sUrlRuleName;
					frmFolderList.cacheFolderList[nFoundPos].sUrlRuleString = sUrlRuleString;
					frmFolderList.cacheFolderList[nFoundPos].nUrlRuleType = nUrlRuleType;
					frmFolderList.cacheFolderList[nFoundPos].bUrlRuleUpper = bUrlRuleUpper;

					if (frmFolderList.cacheFolderList[nFoundPos].sflData.Length > 0)
					{
						int nSortColumn2 = -1;
						// The sort column is mapped through columnHeaderProperty; an index outside
						// that array leaves -1.
						if (nSortColumn >= 0 && nSortColumn < columnHeaderProperty.Length)
						{
							nSortColumn2 = columnHeaderProperty[nSortColumn].nItem;
						}

						//再取得前の位置で一時退避したフォルダを再取得後にソート対象にして、最上位にきたら再取得したフォルダを再選択対象にする
						frmFolderList.SelectFolderList sflMoveData;
						// Placeholder row used when nothing is selected; it is replaced by the row
						// at nThreadSelectPos when that index is inside the new list.
						sflMoveData = new frmFolderList.SelectFolderList();
						sflMoveData.sFolder = "";
						sflMoveData.sItemTitle = "";
						sflMoveData.nFolderType = frmFolderList.FOLDER_TYPE_LOCAL;
						sflMoveData.sProgramPath = "";
						sflMoveData.dtUpdateTime = DateTime.Now;
						sflMoveData.sUrlString = "";
						sflMoveData.nMatchPoint = -1;
						sflMoveData.bSearchBoxWord = false;
						sflMoveData.nOrder = -1;
						sflMoveData.nFolderHistoryPos = -1;
						sflMoveData.nIconIndex = frmFolderList.nIconFolderIndex[Program.FOLDER_ICON_YELLOW];
						sflMoveData.nIconType = frmFolderList.FOLDER_TYPE_LOCAL;
						sflMoveData.sFolderUpper = "";
						sflMoveData.nFolderLen = 0;
						sflMoveData.sItemTitleUpper = "";
						sflMoveData.nItemTitleLen = 0;
						if (nThreadSelectPos >= 0 && nThreadSelectPos < frmFolderList.cacheFolderList[nFoundPos].sflData.Length)
						{
							sflMoveData = frmFolderList.cacheFolderList[nFoundPos].sflData[nThreadSelectPos];
						}

						int nNewPos = -1;
						// SortFolderList reports where the selected row ended up, so the selection
						// follows it after sorting.
						if (frmFolderList.SortFolderList(nSortColumn2, true, Program.settingData.bDisplayFolderPath, sflMoveData, out nNewPos, ref frmFolderList.cacheFolderList[nFoundPos].sflData))
						{
							// A selection of -1 stays -1 even when sorting succeeds.
							if (nThreadSelectPos != -1)
							{
								nThreadSelectPos = nNewPos;
							}
						}
					}

					//キャッシュナンバーを格納
					frmFolderList.cacheFolderList[nFoundPos].sProgramPath = sProgramPath;
					// Conditions are stored only after the list is built, so the next call can
					// match this entry.
					frmFolderList.cacheFolderList[nFoundPos].nListFilterPos = nListFilterPos;
					frmFolderList.cacheFolderList[nFoundPos].nSortColumn = nSortColumn;
					frmFolderList.cacheFolderList[nFoundPos].sUrlString = sUrlString;
					frmFolderList.cacheFolderList[nFoundPos].sSearchWord = sSearchWord;
					//
					//キャッシュ情報を更新
					//
					frmFolderList.cacheFolderList[nFoundPos].dtCreateTime = DateTime.Now;
					// Both times are set to now so the entry counts as fresh against the history
					// and settings update times.
					frmFolderList.cacheFolderList[nFoundPos].dtLastAccess = frmFolderList.cacheFolderList[nFoundPos].dtCreateTime;

					//戻り値
					frmFolderList.cacheFolderList[nFoundPos].sStatusbarMsg = sStatusbarMsg;
					frmFolderList.cacheFolderList[nFoundPos].nPrgRegistCount = nPrgRegistCount;

					//取得条件
					frmFolderList.cacheFolderList[nFoundPos].nFavoriteFolderType = nFavoriteFolderType;
					frmFolderList.cacheFolderList[nFoundPos].bLikeProgramMatch = bLikeProgramMatch;
					frmFolderList.cacheFolderList[nFoundPos].bUrlRuleCheck = bUrlRuleCheck;
					frmFolderList.cacheFolderList[nFoundPos].bUrlRule = bUrlRule;
					frmFolderList.cacheFolderList[nFoundPos].sUrlRuleName = sUrlRuleName;
					frmFolderList.cacheFolderList[nFoundPos].sUrlRuleString = sUrlRuleString;
					frmFolderList.cacheFolderList[nFoundPos].nUrlRuleType = nUrlRuleType;
					frmFolderList.cacheFolderList[nFoundPos].bUrlRuleUpper = bUrlRuleUpper;

					//グループ化
					frmFolderList.cacheFolderList[nFoundPos].bFolderGroupView = bFolderGroupView;
					frmFolderList.cacheFolderList[nFoundPos].nFolderGroupType = nFolderGroupType;

					frmFolderList.cacheFolderList[nFoundPos].nUrlSearchLevel = nUrlSearchLevel;
					frmFolderList.cacheFolderList[nFoundPos].bDisplayFolderPath = bDisplayFolderPath;
					frmFolderList.cacheFolderList[nFoundPos].bDisplaySpecialFolder = bDisplaySpecialFolder;
					frmFolderList.cacheFolderList[nFoundPos].bShortPath = bShortPath;
					frmFolderList.cacheFolderList[nFoundPos].nShortPathLen = nShortPathLen;
				}

				// On a cache hit the count comes from the stored entry, not from a new extraction.
				nPrgRegistCount = frmFolderList.cacheFolderList[nFoundPos].nPrgRegistCount;

				//
				//キャッシュ情報を更新
				//
				frmFolderList.cacheFolderList[nFoundPos].dtLastAccess = DateTime.Now;

				//ステータスバー表示
				try
				{
					// When bCheckUrlFlag is set, the message is prefixed with whether a URL was
					// obtained, judged by sUrlString being non-empty.
					if (bCheckUrlFlag)
					{
						string sTmpText = "";
						if (sUrlString.Length > 0)
						{
							sTmpText = "URLを取得しました" + " ";
						}
						else
						{
							sTmpText = "URLは取得できませんでした" + " ";
						}
						sThreadStatusbarText = sTmpText + frmFolderList.cacheFolderList[nFoundPos].sStatusbarMsg;

						// The text goes through the shared sThreadStatusbarText field and
						// SetStatusbarText runs on the form's thread through Invoke.
						this.Invoke(new SetStatusbarTextDelegate(this.SetStatusbarText));
					}
					else
					{
						sThreadStatusbarText = frmFolderList.cacheFolderList[nFoundPos].sStatusbarMsg;

						this.Invoke(new SetStatusbarTextDelegate(this.SetStatusbarText));
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch
				{
				}
				// Cleared after each call, so the URL prefix appears only on the call that follows
				// a set flag.
				bCheckUrlFlag = false;

				// The slot index of the entry that now holds the list.
				return nFoundPos;
			}
			catch (Exception)
			{
				var trc = new StackTrace();
				// Any failure returns -1, which is not a valid slot; callers must check before
				// indexing the cache.
				return -1;
			}
		}

        //
        //フォーム が Dispose をオーバーライドしてコンポーネント一覧を消去します
        //
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not from a finalizer.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //
        //' 要求されたメソッドです。このメソッドの内容をコード エディタで変更しないでください。
        //
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuBase = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBarLoad = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripUrlRule = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTipFolderList = new System.Windows.Forms.ToolTip(this.components);
            this.timerFolderList = new System.Windows.Forms.Timer(this.components);
            this.timerSizeChange = new System.Windows.Forms.Timer(this.components);
            this.cbSearchWordWnd = new System.Windows.Forms.ComboBox();
            this.pictureBoxSearchBack = new System.Windows.Forms.PictureBox();
            this.timerDialogInit = new System.Windows.Forms.Timer(this.components);
            this.splitContainerFolderList = new System.Windows.Forms.SplitContainer();
            this.treeViewGroupList = new System.Windows.Forms.TreeView();
            this.lstFolderList = new ListView2();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchBack)).BeginInit();
            this.splitContainerFolderList.Panel1.SuspendLayout();
            this.splitContainerFolderList.Panel2.SuspendLayout();
            this.splitContainerFolderList.SuspendLayout();
            this.SuspendLayout();
            //
            //contextMenuBase
            //
            this.contextMenuBase.Name = "contextMenuBase";
            this.contextMenuBase.Size = new System.Drawing.Size(61, 4);
            this.contextMenuBase.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuBase_Opening);
            //
            //statusStrip
            //
            this.statusStrip.ContextMenuStrip = this.contextMenuBase;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.StatusBarLabel,
                this.toolStripStatusLabel1,
                this.toolStripProgressBarLoad,
                this.toolStripUrlRule
			});
            this.statusStrip.Location = new System.Drawing.Point(0, 194);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(542, 22);
            this.statusStrip.TabIndex = 1;
            //
            //StatusBarLabel
            //
            this.StatusBarLabel.Name = "StatusBarLabel";
            this.StatusBarLabel.Size = new System.Drawing.Size(0, 17);
            this.StatusBarLabel.TextChanged += new System.EventHandler(this.StatusLabel1_TextChanged);
            //
            //toolStripStatusLabel1
            //
            this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.Raised;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(444, 17);
            this.toolStripStatusLabel1.Spring = true;
            //
            //toolStripProgressBarLoad
            //
            this.toolStripProgressBarLoad.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripProgressBarLoad.Name = "toolStripProgressBarLoad";
            this.toolStripProgressBarLoad.Size = new System.Drawing.Size(50, 16);
            this.toolStripProgressBarLoad.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            //
            //toolStripUrlRule
            //
            this.toolStripUrlRule.AutoSize = false;
            this.toolStripUrlRule.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.toolStripUrlRule.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            this.toolStripUrlRule.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripUrlRule.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripUrlRule.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripUrlRule.Name = "toolStripUrlRule";
            this.toolStripUrlRule.Size = new System.Drawing.Size(31, 17);
            this.toolStripUrlRule.Text = "URL";
            //
            //toolTipFolderList
            //
            this.toolTipFolderList.AutoPopDelay = 500;
            this.toolTipFolderList.InitialDelay = 500;
            this.toolTipFolderList.ReshowDelay = 500;
            this.toolTipFolderList.ShowAlways = true;
            //
            //timerFolderList
            //
            this.timerFolderList.Tick += new System.EventHandler(this.timerFolderList_Tick);
            //
            //timerSizeChange
            //
            this.timerSizeChange.Tick += new System.EventHandler(this.timerSizeChange_Tick);
            //
            //cbSearchWordWnd
            //
            this.cbSearchWordWnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSearchWordWnd.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbSearchWordWnd.Location = new System.Drawing.Point(400, 17);
            this.cbSearchWordWnd.MaxDropDownItems = 10;
            this.cbSearchWordWnd.MaxLength = 256;
            this.cbSearchWordWnd.Name = "cbSearchWordWnd";
            this.cbSearchWordWnd.Size = new System.Drawing.Size(112, 20);
            this.cbSearchWordWnd.TabIndex = 10;
            this.cbSearchWordWnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbSearchWordWnd_KeyPress);
            this.cbSearchWordWnd.DropDown += new System.EventHandler(this.cbSearchWordWnd_DropDown);
            this.cbSearchWordWnd.TextChanged += new System.EventHandler(this.cbSearchWordWnd_TextChanged);
            //
            //pictureBoxSearchBack
            //
            this.pictureBoxSearchBack.BackColor = System.Drawing.Color.LightGray;
            this.pictureBoxSearchBack.Location = new System.Drawing.Point(414, 12);
            this.pictureBoxSearchBack.Name = "pictureBoxSearchBack";
            this.pictureBoxSearchBack.Size = new System.Drawing.Size(116, 30);
            this.pictureBoxSearchBack.TabIndex = 25;
            this.pictureBoxSearchBack.TabStop = false;
            //
            //timerDialogInit
            //
            this.timerDialogInit.Tick += new System.EventHandler(this.timerDialogInit_Tick);
            //
            //splitContainerFolderList
            //
            this.splitContainerFolderList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerFolderList.ContextMenuStrip = this.contextMenuBase;
            this.splitContainerFolderList.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerFolderList.Location = new System.Drawing.Point(12, 53);
            this.splitContainerFolderList.Name = "splitContainerFolderList";
            //
            //splitContainerFolderList.Panel1
            //
            this.splitContainerFolderList.Panel1.Controls.Add(this.treeViewGroupList);
            //
            //splitContainerFolderList.Panel2
            //
            this.splitContainerFolderList.Panel2.Controls.Add(this.lstFolderList);
            this.splitContainerFolderList.Size = new System.Drawing.Size(518, 103);
            this.splitContainerFolderList.SplitterDistance = 100;
            this.splitContainerFolderList.TabIndex = 30;
            //
            //treeViewGroupList
            //
            this.treeViewGroupList.ContextMenuStrip = this.contextMenuBase;
            this.treeViewGroupList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewGroupList.HideSelection = false;
            this.treeViewGroupList.HotTracking = true;
            this.treeViewGroupList.Location = new System.Drawing.Point(0, 0);
            this.treeViewGroupList.Name = "treeViewGroupList";
            this.treeViewGroupList.ShowLines = false;
            this.treeViewGroupList.ShowPlusMinus = false;
            this.treeViewGroupList.Size = new System.Drawing.Size(100, 103);
            this.treeViewGroupList.TabIndex = 29;
            this.treeViewGroupList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewGroupList_AfterSelect);
            this.treeViewGroupList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewGroupList_NodeMouseClick);
            //
            //lstFolderList
            //
            this.lstFolderList.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lstFolderList.AutoArrange = false;
            this.lstFolderList.ContextMenuStrip = this.contextMenuBase;
            this.lstFolderList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstFolderList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstFolderList.FullRowSelect = true;
            this.lstFolderList.HideSelection = false;
            this.lstFolderList.Location = new System.Drawing.Point(0, 0);
            this.lstFolderList.MultiSelect = false;
            this.lstFolderList.Name = "lstFolderList";
            this.lstFolderList.Size = new System.Drawing.Size(414, 103);
            this.lstFolderList.TabIndex = 0;
            this.lstFolderList.TileSize = new System.Drawing.Size(180, 50);
            this.lstFolderList.UseCompatibleStateImageBehavior = false;
            this.lstFolderList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lstFolderList_MouseDoubleClick);
            this.lstFolderList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstFolderList_MouseClick);
            this.lstFolderList.SelectedIndexChanged += new System.EventHandler(this.lstFolderList_SelectedIndexChanged);
            this.lstFolderList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lstFolderList_MouseUp);
            this.lstFolderList.Leave += new System.EventHandler(this.lstFolderList_Leave);
            this.lstFolderList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstFolderList_ColumnClick);
            this.lstFolderList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lstFolderList_MouseMove);
            this.lstFolderList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lstFolderList_RetrieveVirtualItem);
            this.lstFolderList.MouseLeave += new System.EventHandler(this.lstFolderList_MouseLeave);

            //
            //frmFolderListParts
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(542, 216);
            this.Controls.Add(this.cbSearchWordWnd);
            this.Controls.Add(this.pictureBoxSearchBack);
            this.Controls.Add(this.splitContainerFolderList);
            this.Controls.Add(this.statusStrip);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(100, 27);
            this.Name = "frmFolderListParts";
            this.ShowInTaskbar = false;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmFolderListParts_MouseUp);
            this.SizeChanged += new System.EventHandler(this.frmFolderListParts_SizeChanged);
            this.Activated += new System.EventHandler(this.frmFolderListParts_Activated);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmFolderListParts_MouseDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmFolderListParts_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFolderListParts_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmFolderListParts_MouseMove);
            this.LocationChanged += new System.EventHandler(this.frmFolderListParts_LocationChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFolderListParts_KeyDown);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchBack)).EndInit();
            this.splitContainerFolderList.Panel1.ResumeLayout(false);
            this.splitContainerFolderList.Panel2.ResumeLayout(false);
            this.splitContainerFolderList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
