/*
 * Sorts folder list entries, builds the column and filter settings for the list, and finds the
 * folder that a file dialog's program last used. CompareFolderList sets the order for both sorts:
 * a merge sort (MargeSortFolderList and its divide and merge helpers, which share the static
 * sflMargeWork array) and a quicksort (QSortFolderList and its pivot and partition helpers).
 * GetLastAccessFolder reads either a recovery XML file, which SearchRecoveryFileNode walks using
 * static flag fields, or the Explorer open/save MRU lists in the registry. ProcOfficeRegistThread
 * runs GetLastAccessFolder or a scan of Recent shortcuts for folderListManagerRegist, stores the
 * result in sCurrentFolder and posts WM_COMMAND 7 to Program.hFolderList. Each method catches its
 * own exceptions, and those that return a value then return false, -1, 0 or an empty string.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace f_footmark
{
	/// <summary>
	/// frmFolderList の概要の説明です。
	/// </summary>
	public partial class frmFolderList : System.Windows.Forms.Form
	{
		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト選択フォルダ比較処理
		//
		// int CompareFolderList(int nSortItem, bool bSortAsc, bool bDisplayFolderPath, SelectFolderList sflSrc, SelectFolderList sflDest)
		//
		// 引数: SortItem			ソート項目
		//		 bSortAsc			true:昇順 false:降順
		//		 bDisplayFolderPath	true:パス表示
		//      sflSrc				比較元フォルダ
		//		sflDest				比較先フォルダ
		//
		// 返り値: 0より小さい - 比較元が比較先より順序が前
		//		   0         - 比較元と比較先が同順序、またはエラー発生
		//		   0より大きい - 比較元が比較先より順序が後
		//
		public static int CompareFolderList(int nSortItem, bool bSortAsc, bool bDisplayFolderPath, SelectFolderList sflSrc, SelectFolderList sflDest)
		{
			// The main key is chosen by nSortItem, and ties are then broken. Items 0 to 4 and -1
			// fall back to nOrder. Item 6 falls back to match point and then update time. Item 5
			// already includes those keys, and any other value gives 0. The sign is flipped last
			// for descending order, so the tie-breaks are reversed too: with item 2, equal times
			// and nOrder 3 against 5, the ascending result -1 becomes 1. An exception returns 0,
			// which both sorts treat as equal.
			try
			{
				int nCompare;

				nCompare = 0;

				switch(nSortItem)
				{
					//プログラム名
					case 0:
						// String keys are compared with String.CompareTo, which is a
						// culture-sensitive comparison.
						nCompare = sflSrc.sProgramPath.CompareTo(sflDest.sProgramPath);
						break;

					//フォルダ名
					case 1:
					// Item 6 uses the same text key as item 1. Only its tie-break below differs:
					// it uses match point and time instead of nOrder.
					case 6:
						if (bDisplayFolderPath)
						{
							nCompare = sflSrc.sFolderUpper.CompareTo(sflDest.sFolderUpper);
						}
						else
						{
							nCompare = sflSrc.sItemTitleUpper.CompareTo(sflDest.sItemTitleUpper);
						}
						break;
			
					//更新日付
					case 2:
						nCompare = sflSrc.dtUpdateTime.CompareTo(sflDest.dtUpdateTime);
						break;

					//サイトURL
					case 3:
						nCompare = sflSrc.sUrlString.CompareTo(sflDest.sUrlString);
						break;
					//マッチング結果・順位
					case -1:
					// Items -1 and 4 compare nothing here, so their order comes entirely from the
					// nOrder tie-break below.
					case 4:
						nCompare = 0;
						break;
					//マッチポイント
					case 5:
						// A higher match point sorts later in ascending order. Equal points fall
						// back to update time in ticks: points 5 and 5, with the source updated
						// later, give 1.
						if (sflSrc.nMatchPoint > sflDest.nMatchPoint)
						{
							nCompare = 1;
						}
						else if (sflSrc.nMatchPoint < sflDest.nMatchPoint)
						{
							nCompare = -1;
						}
						else if (sflSrc.dtUpdateTime.Ticks > sflDest.dtUpdateTime.Ticks)
						{
							nCompare = 1;
						}
						else if (sflSrc.dtUpdateTime.Ticks < sflDest.dtUpdateTime.Ticks)
						{
							nCompare = -1;
						}
						else
						{
							nCompare = 0;
						}
						break;
				}

				// Comparing nOrder on a tie makes the result depend on the earlier order and not
				// on the sort method, so the merge sort and the quicksort produce the same order
				// for these items whenever the nOrder values differ.
				if (nSortItem == 0 || nSortItem == 1 || nSortItem == 2 || nSortItem == 3 || nSortItem == 4 || nSortItem == -1)
				{
					if (nCompare == 0)
					{
						//前の順序
						if (sflSrc.nOrder > sflDest.nOrder)
						{
							nCompare = 1;
						}
						else if (sflSrc.nOrder == sflDest.nOrder)
						{
							nCompare = 0;
						}
						else
						{
							nCompare = -1;
						}
					}
				}
				else if (nSortItem == 6 && nCompare == 0)
				{
					// This is the same match-point-then-ticks rule as item 5, used here only as
					// the tie-break for item 6.
					if (sflSrc.nMatchPoint > sflDest.nMatchPoint)
					{
						nCompare = 1;
					}
					else if (sflSrc.nMatchPoint < sflDest.nMatchPoint)
					{
						nCompare = -1;
					}
					else if (sflSrc.dtUpdateTime.Ticks > sflDest.dtUpdateTime.Ticks)
					{
						nCompare = 1;
					}
					else if (sflSrc.dtUpdateTime.Ticks < sflDest.dtUpdateTime.Ticks)
					{
						nCompare = -1;
					}
					else
					{
						nCompare = 0;
					}
				}

				//降順なら比較結果を反転
				if (bSortAsc == false)
				{
					nCompare *= -1;
				}

				return nCompare;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				
				return 0;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト選択フォルダマージソート処理
		//
		// bool MargeSortFolderList(ref SelectFolderList[] sfl, 
		//						   int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		//
		// 引数: sfl					選択フォルダ配列
		//		 nSortItem				ソート項目
		//		 bSortAsc				true:昇順 false:降順
		//		 bDisplayFolderPath		true:パス表示
		//
		// 返り値: true - 正常終了
		//         false - エラー発生
		//
		public static bool MargeSortFolderList(ref SelectFolderList[] sfl, 
												int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		{
			// Sorts sfl in place with a top-down merge sort. The static sflMargeWork array must
			// start as a copy of sfl, because the merge step reads both halves from it and writes
			// into sfl; it is shrunk to length 0 afterwards. That array is a single shared field,
			// so two sorts must not run at the same time. An empty array gives an end position of
			// -1, and the divide step returns from it at once.
			try
			{
				//配列を複製
				Array.Resize(ref sflMargeWork, sfl.Length);
				Array.Copy(sfl, sflMargeWork, sfl.Length);

				//マージソート
				MargeSortFolderList_Devide(ref sfl, 0, sfl.Length-1, nSortItem, bSortAsc, bDisplayFolderPath);

				//作業領域解放
				Array.Resize(ref sflMargeWork, 0);

				return true;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				
				return false;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト選択フォルダマージソート処理
		//
		// bool MargeSortFolderList_Devide(ref SelectFolderList[] sfl, 
		//									int nStartPos, int nEndPos,
		//									int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		//
		// 引数: sfl					選択フォルダ配列
		//       nStartPos				領域前位置
		//       nEndPos				領域後位置
		//		 nSortItem				ソート項目
		//		 bSortAsc				true:昇順 false:降順
		//		 bDisplayFolderPath		true:パス表示
		//
		// 返り値: true - 正常終了
		//         false - エラー発生
		//
		public static bool MargeSortFolderList_Devide(ref SelectFolderList[] sfl, int nStartPos, int nEndPos,
														int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		{
			// Splits the inclusive range [nStartPos, nEndPos] at its midpoint, sorts the two
			// halves recursively and merges them. A range of one element or fewer is already
			// sorted. For 0..4 the midpoint is (4-0)/2+0 = 2, giving the halves 0..2 and 3..4.
			try
			{
				if (nStartPos >= nEndPos)
				{
					return true;
				}

				// The right half always starts at n+1, and the merge relies on the two halves
				// being adjacent.
				int n = (nEndPos - nStartPos) / 2 + nStartPos;

				MargeSortFolderList_Devide(ref sfl, nStartPos, n, nSortItem, bSortAsc, bDisplayFolderPath);
				MargeSortFolderList_Devide(ref sfl, n+1, nEndPos, nSortItem, bSortAsc, bDisplayFolderPath);

				// The merge must come after both recursive calls, which leave each half sorted in
				// both sfl and sflMargeWork; the merge reads the halves from sflMargeWork.
				MargeSortFolderList_Marge(ref sfl, nStartPos, n, n+1, nEndPos, nSortItem, bSortAsc, bDisplayFolderPath);

				return true;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				
				return false;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト選択フォルダマージソート処理
		//
		// bool MargeSortFolderList_Marge(ref SelectFolderList[] sfl, 
		//									int nAlphaStartPos, int nAlphaEndPos,
		//									int nBetaStartPos, int nBetaEndPos,
		//									int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		//
		// 引数: sfl					選択フォルダ配列
		//       nAlphaStartPos			領域1前位置
		//       nAlphaEndPos			領域1後位置
		//       nBetaStartPos			領域2前位置
		//       nBetaEndPos			領域2後位置
		//		 nSortItem				ソート項目
		//		 bSortAsc				true:昇順 false:降順
		//		 bDisplayFolderPath		true:パス表示
		//
		// 返り値: true - 正常終了
		//         false - エラー発生
		//
		public static bool MargeSortFolderList_Marge(ref SelectFolderList[] sfl,
													 int nAlphaStartPos, int nAlphaEndPos,
													 int nBetaStartPos, int nBetaEndPos,
													int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		{
			// Merges two adjacent sorted ranges taken from sflMargeWork into sfl, starting at
			// nAlphaStartPos. The output index nAlphaStartPos + nAlpha + nBeta assumes the beta
			// range directly follows the alpha range, which is how the divide step passes them.
			// Trace: alpha holds keys 1 and 3, beta holds 2. The writes are 1 (after comparing 1
			// with 2), then 2 (after comparing 3 with 2), then 3 once beta is used up.
			try
			{
				int nAlphaLength = nAlphaEndPos - nAlphaStartPos + 1;
				int nBetaLength = nBetaEndPos - nBetaStartPos + 1;

				int nAlpha = 0;
				int nBeta = 0;
				while (nAlpha < nAlphaLength || nBeta < nBetaLength)
				{
					// Once one side is used up, the rest of the other side is copied without
					// comparing.
					if (nBeta >= nBetaLength)
					{
						sfl[nAlphaStartPos + nAlpha + nBeta] = sflMargeWork[nAlphaStartPos + nAlpha];
						nAlpha++;
					}
					else if (nAlpha >= nAlphaLength)
					{
						sfl[nAlphaStartPos + nAlpha + nBeta] = sflMargeWork[nBetaStartPos + nBeta];
						nBeta++;
					}
					else
					{
						// Using <= 0 takes the alpha element on a tie, which keeps equal items in
						// their input order, so the merge is stable. An exception inside
						// CompareFolderList also counts as a tie here.
						if (CompareFolderList(nSortItem, bSortAsc, bDisplayFolderPath,
							sflMargeWork[nAlphaStartPos + nAlpha], sflMargeWork[nBetaStartPos + nBeta]) <= 0)
						{
							sfl[nAlphaStartPos + nAlpha + nBeta] = sflMargeWork[nAlphaStartPos + nAlpha];
							nAlpha++;
						}
						else
						{
							sfl[nAlphaStartPos + nAlpha + nBeta] = sflMargeWork[nBetaStartPos + nBeta];
							nBeta++;
						}
					}
				}

				// Copying the merged range back keeps sflMargeWork equal to sfl over this range,
				// so the next, larger merge reads sorted data instead of the old halves. The
				// length nBetaEndPos - nAlphaStartPos + 1 covers both halves.
				Array.Copy(sfl, nAlphaStartPos, sflMargeWork, nAlphaStartPos, nBetaEndPos - nAlphaStartPos + 1);

				return true;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				
				return false;
			}
		}



		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト選択フォルダクイックソート処理
		//
		// bool QSortFolderList(ref SelectFolderList[] sfl, int nStart, int nEnd,
		//						   int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		//
		// 引数: sfl					選択フォルダ配列
		//		 nStart					領域ピボット位置
		//		 nEnd					領域後位置
		//		 nSortItem				ソート項目
		//		 bSortAsc				true:昇順 false:降順
		//		 bDisplayFolderPath		true:パス表示
		//
		// 返り値: true - 正常終了
		//         false - エラー発生
		//
		public static bool QSortFolderList(ref SelectFolderList[] sfl, int nStartPos, int nEndPos,
											int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		{
			// Sorts the inclusive range [nStartPos, nEndPos] of sfl in place by quicksort. The
			// recursion ends in two cases: the elements all compare equal, or the range is empty
			// and the pivot loop never runs; both make the pivot search return -1. The pivot
			// always has at least one element ordered before it. This keeps the partition point
			// after nStartPos and no later than nEndPos, so each recursive call gets a smaller
			// range.
			try
			{
				if (nStartPos == nEndPos)
				{
					return true;
				}

				// -1 means there is nothing to split. An exception also returns -1, and then this
				// range is left as it is.
				int nPivot = QSortFolderList_SelectPivot(sfl, nStartPos, nEndPos, nSortItem, bSortAsc, bDisplayFolderPath);
				if (nPivot != -1)
				{
					int nPartition = QSortFolderList_Partition(ref sfl, nStartPos, nEndPos, nPivot, nSortItem,
																bSortAsc, bDisplayFolderPath);

					// The left call gets the elements ordered before the pivot value. The right
					// call starts at the partition point and holds the pivot value and everything
					// after it.
					QSortFolderList(ref sfl, nStartPos, nPartition-1, nSortItem, bSortAsc, bDisplayFolderPath);
					QSortFolderList(ref sfl, nPartition, nEndPos, nSortItem, bSortAsc, bDisplayFolderPath);
				}

				return true;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				
				return false;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// ピボット選択処理
		//
		// int QSortFolderList_SelectPivot(SelectFolderList[] sfl, int nStartPos, int nEndPos,
		//									int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		//
		// 引数: sfl					選択フォルダ配列
		//		 nStart					ソート領域開始位置
		//		 nEnd					ソート領域終了位置
		//		 nSortItem				ソート項目
		//		 bSortAsc				true:昇順 false:降順
		//		 bDisplayFolderPath		true:パス表示
		//
		// 返り値: -1 - 見つからない（全部同じ値）
		//		   0以上 - 見つかったピボット
		//
		//       -1			- エラー発生
		//
		public static int QSortFolderList_SelectPivot(SelectFolderList[] sfl, int nStartPos, int nEndPos,
														int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		{
			// Scans from nStartPos+1 for the first element that compares unequal to
			// sfl[nStartPos], then returns the index of whichever of the two comes later in the
			// sort order. This way at least one element orders before the pivot. Example,
			// ascending with keys 4, 4, 2: index 2 is the first that differs, and 4 compares
			// greater, so index 0 is returned. Returns -1 when every element equals the first,
			// when the range is empty, or on an exception.
			int						nCount;
			int						nCompare;

			try
			{
				nCompare = 0;

				for (nCount = nStartPos + 1; nCount <= nEndPos; nCount++)
				{
					nCompare = CompareFolderList(nSortItem, bSortAsc, bDisplayFolderPath,
													sfl[nStartPos], sfl[nCount]);
					if (nCompare != 0)
					{
						break;
					}
				}

				//指定領域の値がすべて同じ要素だった場合
				if (nCount > nEndPos)
				{
					return -1;
				}

				//ピボットが最小値を持っていた場合
				if (nCompare >= 0)
				{
					// The loop stops only on a nonzero result, so nCompare is positive here: the
					// first element comes later in the order and becomes the pivot.
					return nStartPos;
				}

				// Otherwise the element at nCount comes later and becomes the pivot.
				return nCount;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				
				return -1;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// 分割処理
		//
		// int QSortFolderList_Partition(ref SelectFolderList[] sfl, int nStartPos, int nEndPos, int nPivodPos,
		//								   int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		//
		// 引数: sfl					選択フォルダ配列
		//		 nStartPos				ソート領域開始位置
		//		 nEndPos				ソート領域終了位置
		//		 nPivotPos				ピボット位置
		//		 nSortItem				ソート項目
		//		 bSortAsc				true:昇順 false:降順
		//		 bDisplayFolderPath		true:パス表示
		//
		// 返り値: 0以上 - パーティション位置
		//
		//       -1			- エラー発生
		//
		public static int QSortFolderList_Partition(ref SelectFolderList[] sfl, int nStartPos, int nEndPos, int nPivodPos,
															int nSortItem, bool bSortAsc, bool bDisplayFolderPath)
		{
			// Partitions the range around the value at nPivodPos, held in sflPivot so that later
			// swaps do not change what is compared. nLeft moves past elements ordered before the
			// pivot, and nRight moves back past elements at or after it. Each out-of-place pair is
			// swapped through the static sflWorkCompareSwap field. Every element before the
			// returned nLeft orders before the pivot. Trace for 3, 1, 2 ascending, pivot 3 at
			// index 0: 3 and 2 swap to give 2, 1, 3, then nLeft stops at 2 and nRight at 1, so 2
			// is returned.
			int						nLeft;
			int						nRight;

			try
			{
				nLeft = nStartPos;
				nRight = nEndPos;
				SelectFolderList sflPivot = sfl[nPivodPos];

				while (nLeft <= nRight)
				{
					// When nothing stops them, nLeft can reach nEndPos+1 and nRight can reach
					// nStartPos-1, and the crossing ends the outer loop.
					for (; nLeft <= nEndPos; nLeft++)
					{
						if (CompareFolderList(nSortItem, bSortAsc, bDisplayFolderPath, sfl[nLeft], sflPivot) >= 0)
							break;
					}
					for (; nRight >= nStartPos; nRight--)
					{
						if (CompareFolderList(nSortItem, bSortAsc, bDisplayFolderPath, sfl[nRight], sflPivot) < 0)
							break;
					}

					// Swaps only while the scans have not crossed. Both indexes then move on, so
					// the swapped pair is not examined again.
					if (nLeft <= nRight)
					{
						sflWorkCompareSwap = sfl[nRight];
						sfl[nRight] = sfl[nLeft];
						sfl[nLeft] = sflWorkCompareSwap;

						nLeft++;
						nRight--;
					}
				}
				return nLeft;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				
				return -1;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト履歴フォルダリスト作成処理
		//
		// bool CreateFolderHistoryUrlList(ref string[] sUrlList)
		//
		// 引数: sUrlList		URLホスト名リスト作成先領域
		//
		// 返り値: true - 正常終了
		//         false - エラー発生
		//
		public static bool CreateFolderHistoryUrlList(ref string[] sUrlList)
		{
			// Collects the host part of each URL in Program.settingData.FolderHistory and drops
			// empty results. The hosts are sorted with Array.Sort and only one copy of each name
			// is kept, so sUrlList ends up sized exactly to the distinct hosts. For the hosts a,
			// b, a, the work array becomes a, a, b after sorting, and sUrlList becomes a, b. Any
			// earlier content of sUrlList is replaced.
			try
			{
				//URLリストで並び替えてあるもの
				string[]	sUrlWork = new string[Program.settingData.FolderHistory.Length];

				//URLリストの作成
				int		nUrlList = 0;
				for (int nScan = 0; nScan < Program.settingData.FolderHistory.Length; nScan++)
				{
					string	sUrlHost = GetUrlHostName(Program.settingData.FolderHistory[nScan].sUrl);
					if (sUrlHost.Length > 0)
					{
						sUrlWork[nUrlList] = sUrlHost;
						nUrlList++;
					}
				}

				//作業スペースをホスト名数に最適化し、URL順ソート
				Array.Resize(ref sUrlWork, nUrlList); 
				// Sorting brings equal names next to each other, so the loop below only has to
				// compare each name with the last one it kept.
				Array.Sort(sUrlWork);

				//メニュー作成用データ作成ワークに最適サイズ確保
				Array.Resize(ref sUrlList, sUrlWork.Length);

				int	nUrlListMax = 0;
				string	sUrlLast = "";
				for (int nItem = 0; nItem < sUrlWork.Length; nItem++)
				{
					if (sUrlWork[nItem].CompareTo(sUrlLast) != 0)
					{
						sUrlList[nUrlListMax] = sUrlWork[nItem];
						nUrlListMax++;
						sUrlLast = sUrlWork[nItem];
					}
				}

				//メニュー作成用ワークに最適サイズを再設定
				Array.Resize(ref sUrlList, nUrlListMax);

				return true;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				return false;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト履歴URLホスト名取得処理処理
		//
		// string GetUrlHostName(string sUrl)
		//
		// 引数: sUrl		URL文字列
		// 返り値: ホスト名
		//
		public static string GetUrlHostName(string sUrlList)
		{
			try
			{
				string sHostName = "";

				if (sUrlList.Length > 0)
				{
					string[] sSplitUrlList = sUrlList.Split(new Char[]{'/'});
	
					if (sSplitUrlList.Length >= 3)
					{
						if (sSplitUrlList[2].Length > 0)
						{
							sHostName = sSplitUrlList[2];
						}
					}
					else if (sSplitUrlList.Length == 1)
					{
						if (sSplitUrlList[0].Length > 0)
						{
							sHostName = sSplitUrlList[0];
						}
					}
				}

				return sHostName;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				return "";
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト列ヘッダプロパティ取得処理処理
		//
		// bool GetColumnHeaderProperty(int nListFilter, ref ColumnHeaderProperty[] columnHeaderProperty)
		//
		// 引数: nListFilter				リストフィルタ
		//		 columnHeaderProperty		取得結果格納先
		//
		// 返り値: true - 正常終了
		//         false - エラー発生
		//
		public static bool GetColumnHeaderProperty(int nListFilter, ref ColumnHeaderProperty[] columnHeaderProperty)
		{
			// Fills the column list with folder, last-use time and rank every time. It adds the
			// program column for filters 2 to 4 and the URL column for filters 1 to 4. The array
			// is first sized to the maximum of five and then cut to the number filled: filter 0
			// gives three columns, filter 1 four, and filters 2 to 4 five. The nItem values 1, 2,
			// 4, 0 and 3 match the case numbers CompareFolderList uses for the same keys.
			// bSortInitAsc is false only for the time column.
			try
			{
				Array.Resize(ref columnHeaderProperty, 5);
				int	nIndex = 0;

				//フォルダ
				columnHeaderProperty[nIndex].nItem = 1;
				columnHeaderProperty[nIndex].sHeaderTitle = "フォルダ";
				columnHeaderProperty[nIndex].nWidth = Program.settingData.nWidthFolder;
				columnHeaderProperty[nIndex].Align = System.Windows.Forms.HorizontalAlignment.Left;
				columnHeaderProperty[nIndex].bSortInitAsc = true;
				nIndex++;

				//更新日時
				columnHeaderProperty[nIndex].nItem = 2;
				columnHeaderProperty[nIndex].sHeaderTitle = "前回使用日時";
				columnHeaderProperty[nIndex].nWidth = Program.settingData.nWidthUpdateTime;
				columnHeaderProperty[nIndex].Align = System.Windows.Forms.HorizontalAlignment.Left;
				columnHeaderProperty[nIndex].bSortInitAsc = false;
				nIndex++;

				//マッチング順位
				columnHeaderProperty[nIndex].nItem = 4;
				columnHeaderProperty[nIndex].sHeaderTitle = "順位";
				columnHeaderProperty[nIndex].nWidth = Program.settingData.nWidthOrder;
				columnHeaderProperty[nIndex].Align = System.Windows.Forms.HorizontalAlignment.Right;
				columnHeaderProperty[nIndex].bSortInitAsc = true;
				nIndex++;

				//プログラム
				if (nListFilter == 2 || nListFilter == 3 || nListFilter == 4)
				{
					columnHeaderProperty[nIndex].nItem = 0;
					columnHeaderProperty[nIndex].sHeaderTitle = "プログラム";
					columnHeaderProperty[nIndex].nWidth = Program.settingData.nWidthProgramPath;
					columnHeaderProperty[nIndex].Align = System.Windows.Forms.HorizontalAlignment.Left;
					columnHeaderProperty[nIndex].bSortInitAsc = true;
					nIndex++;
				}

				//URL
				if (nListFilter == 1 || nListFilter == 2 || nListFilter == 3 || nListFilter == 4)
				{
					columnHeaderProperty[nIndex].nItem = 3;
					columnHeaderProperty[nIndex].sHeaderTitle = "URL";
					columnHeaderProperty[nIndex].nWidth = Program.settingData.nWidthUrlString;
					columnHeaderProperty[nIndex].Align = System.Windows.Forms.HorizontalAlignment.Left;
					columnHeaderProperty[nIndex].bSortInitAsc = true;
					nIndex++;
				}

				Array.Resize(ref columnHeaderProperty, nIndex);
				
				return true;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				return false;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト表示アイテム取得処理
		//
		// int GetFilterItem(int nSelectIndex, int nGetUrl)
		//
		// 引数: nSelectIndex		フィルター選択インデックス
		//		 nGetUrl			URL取得区分
		//
		// 返り値: フィルタ項目
		//         -1 - エラー発生
		//
		public static int GetFilterItem(int nSelectIndex, int nGetUrl)
		{
			// Turns a filter selection index into a filter value. For nGetUrl 0 or 2, only index 1
			// is special and maps to 3; every other index maps to 0. For any other nGetUrl,
			// indexes 1, 2 and 3 map to 2, 4 and 3, and anything else, including 0 and
			// out-of-range indexes, maps to 1. Example: nGetUrl 1 with index 2 returns 4. Since
			// every switch has a default, -1 is returned only from the catch.
			try
			{
				int nFilterItem = -1;

				//URL対応の場合
				if (nGetUrl == 2 || nGetUrl == 0)
				{
					switch(nSelectIndex)
					{
						//URLのみ
						case 1:
							nFilterItem = 3;
							break;
						default:
							nFilterItem = 0;
							break;
					}
				}
				else
				{
					switch(nSelectIndex)
					{
						//ローカルのみ
						case 1:
							nFilterItem = 2;
							break;

						//URLのみ
						case 2:
							nFilterItem = 4;
							break;

						//URL + ローカル
						case 3:
							nFilterItem = 3;
							break;

						default:
							nFilterItem = 1;
							break;
					}
				}

				return nFilterItem;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				return -1;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラムフォルダリスト更新プログラム設定更新処理
		//
		// bool UpdateProgramSetting(string sProgramPath,
		//							int nFilterSelectIndex,
		//							ColumnHeaderProperty[] columnHeaderProperty, int nSortColumn, bool bSortAsc,
		//							string sUrlString)
		//
		// 引数: sProgramPath			プログラムパス
		//		 nFilterSelectIndex		フィルターインデックス
		//		 columnHeaderProperty	列ヘッダー
		//		 nSortColumn			ソート列インデックス
		//		 bSortAsc				ソート昇降フラグ
		//		 sUrlString				URL文字列
		//
		// 返り値: true - 正常終了
		//         false - エラー発生
		//
		private static bool UpdateProgramSetting(	string sProgramPath,
											int nFilterSelectIndex,
											ColumnHeaderProperty[] columnHeaderProperty, int nSortColumn, bool bSortAsc,
											string sUrlString)
		{
			// Stores the filter index and sort state in the first
			// Program.settingData.ProgramSetting entry whose path matches sProgramPath, ignoring
			// case through ToUpper on both sides. If no entry matches, nothing changes and true is
			// still returned. An empty path is looked up under the literal name "(なし)". A null
			// path throws and returns false.
			try
			{
				if (sProgramPath.Length <= 0)
				{
					sProgramPath = "(なし)";
				}

				for (int nScan = 0; nScan < Program.settingData.ProgramSetting.Length; nScan++)
				{
					if (Program.settingData.ProgramSetting[nScan].sProgramPath.ToUpper().CompareTo(sProgramPath.ToUpper()) == 0)
					{
						//マッチング結果順位の場合は最終に設定
						if (nSortColumn >= 0 && nSortColumn < columnHeaderProperty.Length && columnHeaderProperty[nSortColumn].nItem == 4)
						{
							// Only an ascending sort on the rank column is replaced by -1. A
							// descending one, or any other column, is stored as passed. The bounds
							// check above stops an invalid nSortColumn from indexing
							// columnHeaderProperty; such a value is stored unchanged.
							if (bSortAsc)
							{
								nSortColumn = -1;
							}
						}

						Program.settingData.ProgramSetting[nScan].nFilterSelectIndex = nFilterSelectIndex;
						Program.settingData.ProgramSetting[nScan].nSortColumn = nSortColumn;
						Program.settingData.ProgramSetting[nScan].bSortAsc = bSortAsc;

						break;
					}
				}

				return true;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				return false;
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// ひとつ前にアクセスしていたプログラムフォルダ取得
		//
		// string GetLastAccessFolder(int nProgramType, string sProgramPath, IntPtr hParent,
		//							  string sCheckFileName, DateTime dtDialogPopupTime)
		//
		// 引数: nProgramType		プログラム種別
		//		 sProgramPath		プログラム
		//		 hParent			検索用ダイアログ親
		//		 sCheckFileName		チェック用ファイル名
		//		 dtDialogPopupTime	ダイアログ表示時刻
		//
		// 返り値: ひとつ前にアクセスしていたフォルダ
		//
		private static string GetLastAccessFolder(int nProgramType, string sProgramPath, IntPtr hParent,
												  string sCheckFileName, DateTime dtDialogPopupTime)
		{
			// Handles program types 0, 10, 11 and 12 only; every other type returns an empty
			// string. For the program recognised through OPEN_OFFICE_EXE, it polls that program's
			// recovery XML file for the document path. Otherwise it reads the Explorer open/save
			// dialog MRU list under HKEY_CURRENT_USER. Either way the result is the folder of a
			// recorded file whose name matches sCheckFileName (any name when it is empty), or an
			// empty string.
			try
			{
				string sReturnFolder = "";

				switch(nProgramType)
				{
					case 0:
					case 10:
					case 11:
					case 12:

						bool bOpenOffice = false;

						//OpenOffice.orgを判定
						System.IO.FileInfo fInfo = new FileInfo(sProgramPath);
						// The program is recognised by its lower-cased executable file name. When
						// a parent window handle is given, that window's class must also equal
						// OPEN_OFFICE_CLASS; otherwise the same executable takes the registry MRU
						// branch.
						if (fInfo.Name.ToLower().CompareTo(OPEN_OFFICE_EXE) == 0)
						{
							if (hParent == IntPtr.Zero)
							{
								bOpenOffice = true;
							}
							else
							{
								StringBuilder	sbClass = new StringBuilder(256);
								if (clsWinAPI.GetClassName(hParent, sbClass, 256) > 0)
								{
									if (sbClass.ToString().CompareTo(OPEN_OFFICE_CLASS) == 0)
									{
										bOpenOffice = true;
									}
								}
							}
						}

						if (bOpenOffice)
						{
							//OpenOffice.org
							string sRegistryModifications = "";

							string sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
								Path.DirectorySeparatorChar + "OpenOffice.org" + Path.DirectorySeparatorChar + "3" +
								Path.DirectorySeparatorChar + "user" + 
								Path.DirectorySeparatorChar + "registrymodifications.xcu";
							if (File.Exists(sPath) == true)
							{
								sRegistryModifications = sPath;
							}
							else
							{
								sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
									Path.DirectorySeparatorChar + "OpenOffice.org" + Path.DirectorySeparatorChar + "3" +
									Path.DirectorySeparatorChar + "user" + 
									Path.DirectorySeparatorChar + "registry" +
									Path.DirectorySeparatorChar + "data" +
									Path.DirectorySeparatorChar + "org" +
									Path.DirectorySeparatorChar + "openoffice" +
									Path.DirectorySeparatorChar + "Office" +
									Path.DirectorySeparatorChar + "Recovery.xcu";
								if (File.Exists(sPath) == true)
								{
									sRegistryModifications = sPath;
								}
							}

							// When the Recovery.xcu under OpenOffice.org2 also exists, it is used
							// if no file was found above, or if its last write time is later than
							// that file's.
							sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
								Path.DirectorySeparatorChar + "OpenOffice.org2" + 
								Path.DirectorySeparatorChar + "user" +
								Path.DirectorySeparatorChar + "registry" +
								Path.DirectorySeparatorChar + "data" +
								Path.DirectorySeparatorChar + "org" +
								Path.DirectorySeparatorChar + "openoffice" +
								Path.DirectorySeparatorChar + "Office" +
								Path.DirectorySeparatorChar + "Recovery.xcu";

							//openoffic.org 1.1.0相当を先行に
							if (File.Exists(sPath))
							{
								if (sRegistryModifications != "")
								{
									DateTime dtFile = System.IO.File.GetLastWriteTime(sPath);

									DateTime dtMod = System.IO.File.GetLastWriteTime(sRegistryModifications);
								
									if (dtFile.CompareTo(dtMod) <= 0)
									{
										sRegistryModifications = sRegistryModifications;
									}
									else
									{
										sRegistryModifications = sPath;
									}
								}
								else
								{
									sRegistryModifications = sPath;
								}
							}

							// Polls up to 50 times, 200 ms apart (about 10 seconds). The file is
							// parsed only when its last write time is later than the last time
							// seen, starting from the dialog's popup time, so writes at or before
							// the dialog opened are ignored.
							DateTime dtLastFileTime = dtDialogPopupTime;
							for (int nRetry = 0; nRetry < 50; nRetry++)
							{
								System.Threading.Thread.Sleep((int)200);

								System.IO.FileInfo fInfoMod = new FileInfo(sRegistryModifications);
								if (fInfoMod.LastWriteTime > dtLastFileTime)
								{
									XmlDocument doc = new XmlDocument();
									// Setting XmlResolver to null stops the loader from fetching
									// external resources, such as a DTD, referenced by the file.
									doc.XmlResolver = null;
									doc.Load(sRegistryModifications);
									XmlNode node = doc.DocumentElement;

									// SearchRecoveryFileNode keeps its state in these static
									// fields, so they must be reset before each walk; flags left
									// over from an earlier parse could otherwise capture the wrong
									// text node.
									bRecoverItem = false;
									bReplace = false;
									bOriginalURL = false;
									sSearchPath = "";
									SearchRecoveryFileNode(node);
									
									if (sSearchPath.Length > 0)
									{
										// The recovery entry holds a file URI, and Uri.LocalPath
										// turns it into a local file system path, decoding escapes
										// such as %20.
										Uri			uFile = new Uri(sSearchPath);

										FileInfo	fInfoRecov = new FileInfo(uFile.LocalPath);
										
										bool bMatch = true;
										// When the two names have the same length, they must match
										// exactly, ignoring case. Otherwise both are compared
										// without their extensions, so "report" matches
										// "REPORT.odt".
										if (sCheckFileName.Length > 0)
										{
											if (sCheckFileName.Length == fInfoRecov.Name.Length)
											{
												if (sCheckFileName.ToUpper().CompareTo(fInfoRecov.Name.ToUpper()) != 0)
												{
													bMatch = false;
												}
											}
											else
											{
												string sChkWork = Path.GetFileNameWithoutExtension(sCheckFileName);
												string sIndication = Path.GetFileNameWithoutExtension(fInfoRecov.Name);
												if (sChkWork.ToUpper().CompareTo(sIndication.ToUpper()) != 0)
												{
													bMatch = false;
												}
											}
										}

										if (bMatch)
										{
											sReturnFolder = fInfoRecov.DirectoryName;
										}
									}

									if (sReturnFolder.Length > 0)
									{
										break;
									}
									else
									{
										// With no match yet, remembering this write time makes the
										// next pass wait for a newer write instead of parsing the
										// same content again.
										dtLastFileTime = fInfoMod.LastWriteTime;
									}
								}
							}
						}
						else
						{
							//OpenOffice.org以外のOffice
							string sSubKey = "";
							// For nOsVersion 2, 4 or 5, the OpenSavePidlMRU key is used, whose
							// entries are binary item ID lists. Other values use OpenSaveMRU,
							// whose entries are path strings. Path.DirectorySeparatorChar supplies
							// the backslash between key names, and the last key is the one
							// literally named "*".
							if ((Program.nOsVersion == 2) || (Program.nOsVersion == 4) || (Program.nOsVersion == 5))
							{
								sSubKey = "Software" + Path.DirectorySeparatorChar +
									"Microsoft" + Path.DirectorySeparatorChar +	"Windows" + Path.DirectorySeparatorChar +
									"CurrentVersion" + Path.DirectorySeparatorChar +	"Explorer" + 
									Path.DirectorySeparatorChar +	"ComDlg32" + Path.DirectorySeparatorChar +
									"OpenSavePidlMRU" + Path.DirectorySeparatorChar + "*";
							}
							else
							{
								sSubKey = "Software" + Path.DirectorySeparatorChar +
									"Microsoft" + Path.DirectorySeparatorChar +	"Windows" + Path.DirectorySeparatorChar +
									"CurrentVersion" + Path.DirectorySeparatorChar +	"Explorer" + 
									Path.DirectorySeparatorChar +	"ComDlg32" + Path.DirectorySeparatorChar +
									"OpenSaveMRU" + Path.DirectorySeparatorChar + "*";
							}

							RegistryKey regKey=Registry.CurrentUser.OpenSubKey(sSubKey);
							
							if (regKey != null)
							{
								string[] sMruKeys = new string[20];

								int nMruKeys = 0;
								if ((Program.nOsVersion == 2) || (Program.nOsVersion == 4) || (Program.nOsVersion == 5))
								{
									// MRUListEx is read in 4-byte steps, taking only the first
									// byte of each step, as decimal text, for the value name.
									// Reading stops before the last 4 bytes and after at most 20
									// names. A 12-byte value gives two names, from bytes 0 and 4.
									byte[] MRUListEx = (byte[])regKey.GetValue("MRUListEx");
									for (int nScan = 0; nScan < sMruKeys.Length; nScan++)
									{
										if ((MRUListEx.Length - 4) <= (nScan * 4))
										{
											break;
										}

										sMruKeys[nScan] = (int)(MRUListEx[nScan * 4]) + "";
										nMruKeys++;
									}
								}
								else
								{
									// With MRUList, each character is taken as one value name, in
									// list order.
									string MRUList = (string)regKey.GetValue("MRUList");

									for (int nScan = 0; nScan < MRUList.Length; nScan++)
									{
										sMruKeys[nScan] = MRUList.Substring(nScan, 1);
										nMruKeys++;
									}
								}

								// Entries are checked in list order, and the loop stops at the
								// first match.
								for (int nScan = 0; nScan < nMruKeys; nScan++)
								{
									string sFile = "";
									string sFolder = "";
									if (Program.nOsVersion == 2 || Program.nOsVersion == 4 || Program.nOsVersion == 5)
									{
										byte[] PidlMRU = (byte[])regKey.GetValue(sMruKeys[nScan]);

										// The item ID list is copied into unmanaged memory for
										// SHGetPathFromIDList and freed right after the call. The
										// entry is skipped when the buffer stays empty.
										IntPtr pidl = System.Runtime.InteropServices.Marshal.AllocHGlobal(PidlMRU.Length);
										System.Runtime.InteropServices.Marshal.Copy(PidlMRU, 0, pidl, PidlMRU.Length);

										StringBuilder sbBuf = new StringBuilder(1024);
										clsWinAPI.SHGetPathFromIDList(pidl, sbBuf);

										System.Runtime.InteropServices.Marshal.FreeHGlobal(pidl);
										
										if (sbBuf.Length > 0)
										{
											sFile = Path.GetFileName(sbBuf.ToString());
											sFolder = Path.GetDirectoryName(sbBuf.ToString());
										}

									}
									else
									{
										string sFilePath = (string)regKey.GetValue(sMruKeys[nScan]);
										if (sFilePath.Length > 0)
										{
											sFile = Path.GetFileName(sFilePath);
											sFolder = Path.GetDirectoryName(sFilePath);
										}
									}

									if (sFolder.Length > 0)
									{
										bool bMatch = false;
										// An empty sCheckFileName accepts the first entry that has
										// a folder. Otherwise the full file name must match,
										// ignoring case. When sCheckFileName has no extension, the
										// file name without its extension may match instead. So
										// "budget" matches "Budget.xlsx", but "budget.xls" does
										// not match "budget.xlsx".
										if (sCheckFileName.Length == 0)
										{
											bMatch = true;
										}
										else
										{
											//すべてチェック
											if (sCheckFileName.ToUpper().CompareTo(sFile.ToUpper()) == 0)
											{
												bMatch = true;
											}
											else
											{
												//拡張子を無視してチェック
												if (Path.GetExtension(sCheckFileName).Length == 0)
												{
													if (Path.GetFileNameWithoutExtension(sFile).ToUpper().CompareTo(sCheckFileName.ToUpper()) == 0)
													{
														bMatch = true;
													}
												}
											}
										}

										if (bMatch)
										{
											sReturnFolder = sFolder;
											break;
										}
									}
								}

								regKey.Close();
							}
						}

						break;

					default:
						break;
				}

				return sReturnFolder;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				return "";
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// OpenOffice.org リカバリファイル検索
		//
		// SearchRecoveryFileNode(XmlNode node)
		//
		// 引数: node		検索対象ノード
		//
		// 返り値: なし
		//
		private static void SearchRecoveryFileNode(XmlNode node)
		{
			// Walks the XML tree depth-first. It stores in sSearchPath the value of a text leaf
			// reached after element attributes have shown three things in order: an oor:name
			// starting with "recovery_item_", then oor:op="replace", then an oor:name of
			// "OriginalURL" or "HistoryItemRef". The static flags carry over between elements and
			// siblings until a text node is captured, which resets all three. A later match
			// overwrites sSearchPath, so the last match in document order is kept. Attributes are
			// examined only on elements that have child nodes.
			try
			{
				if (node != null)
				{
					if (node.HasChildNodes == false)
					{
						if (bRecoverItem)
						{
							if (bReplace)
							{
								if (bOriginalURL)
								{
									if (node.Name.CompareTo("#text") == 0)
									{
										sSearchPath = node.Value;

										bRecoverItem = false;
										bReplace = false;
										bOriginalURL = false;
									}
								}
							}
						}
					}
					else
					{
						if (XmlNodeType.Element == node.NodeType)
						{
							XmlNamedNodeMap nodeAttr = node.Attributes;

							foreach(XmlNode nodeWork in nodeAttr)
							{
								// Padding with 14 spaces lets Substring(0,14) run on values
								// shorter than the prefix without throwing; such values just fail
								// the comparison.
								string sVal = nodeWork.Value + "              ";
								if (nodeWork.Name.CompareTo("oor:name") == 0 &&
									sVal.Substring(0,14).CompareTo("recovery_item_") == 0)
								{
										bRecoverItem = true;
								}
								else
								{
									if (bRecoverItem)
									{
										if (nodeWork.Name.CompareTo("oor:op") == 0 &&
											nodeWork.Value.CompareTo("replace") == 0)
										{
											bReplace = true;
										}
										else
										{
											if (bReplace)
											{
												if (nodeWork.Name.CompareTo("oor:name") == 0)
												{
													if (nodeWork.Value.CompareTo("OriginalURL") == 0 || nodeWork.Value.CompareTo("HistoryItemRef") == 0)
													{
														bOriginalURL = true;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// The loop reuses the node parameter as the child cursor and visits the children
				// in document order.
				if (node.HasChildNodes)
				{
					for (node = node.FirstChild; node != null; node = node.NextSibling)
					{
						SearchRecoveryFileNode(node);
					}
				}
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// 前回アクセスプログラムフォルダ取得スレッド本体
		//
		// void ProcOfficeRegistThread()
		//
		// 引数: なし
		// 返り値: なし
		//
		private static void ProcOfficeRegistThread()
		{
			// This thread body fills folderListManagerRegist.sCurrentFolder and posts WM_COMMAND 7
			// to Program.hFolderList. Program types 20, 30, 40 and 41 and the three PRG_TYPE_WORD
			// constants watch the Recent shortcut folder under application data; the message is
			// posted only when a file is found, and after six tries without one the thread ends
			// silently. All other types go through GetLastAccessFolder. A ThreadAbortException is
			// caught, so aborting the thread ends it without further action.
			try
			{
				if (folderListManagerRegist.nProgramType == 20 ||
					folderListManagerRegist.nProgramType == 30 ||
					folderListManagerRegist.nProgramType == 40 ||
					folderListManagerRegist.nProgramType == 41 ||
					folderListManagerRegist.nProgramType == PRG_TYPE_WORD_2003 ||
					folderListManagerRegist.nProgramType == PRG_TYPE_WORD_2007 ||
					folderListManagerRegist.nProgramType == PRG_TYPE_WORD_2010
					)
				{
					// Six tries 500 ms apart cover about three seconds, and the folder is listed
					// again on each try.
					for (int nRetry = 0; nRetry < 6; nRetry++)
					{
						System.Threading.Thread.Sleep((int)500);

						//フォルダフック方式でファイルを開く
						//Recentから読み込み
						string sRecentFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
												Path.DirectorySeparatorChar + "Microsoft" +
												Path.DirectorySeparatorChar + "Office" + Path.DirectorySeparatorChar +
												"Recent"; 

						string[] fileList = System.IO.Directory.GetFiles(sRecentFolder, "*.LNK", SearchOption.TopDirectoryOnly);
						
						// Sorts the shortcuts newest first. For each position, every later entry
						// with a newer write time is swapped in, so position nFile ends up holding
						// the newest of the remaining files.
						for (int nFile = 0; nFile < fileList.Length -1; nFile++)
						{
							FileInfo fInfo = new FileInfo(fileList[nFile]);
							DateTime dtUpdWork = fInfo.LastWriteTime;

							for (int nScan = nFile + 1; nScan < fileList.Length; nScan++)
							{
								FileInfo fInfoNext = new FileInfo(fileList[nScan]);
								DateTime dtUpd = fInfoNext.LastWriteTime;

								if (dtUpdWork < dtUpd)
								{
									string sWork = fileList[nScan];
									fileList[nScan] = fileList[nFile];
									fileList[nFile] = sWork;
									dtUpdWork = dtUpd;
								} 
							}
						}

						for (int nFile = 0; nFile < fileList.Length; nFile++)
						{
							FileInfo fInfo = new FileInfo(fileList[nFile]);

							//時刻によるチェック
							if (DateTime.Compare(folderListManagerRegist.dtDialogPopupTime, fInfo.LastWriteTime) <= 0)
							{
								// Only shortcuts written at or after the dialog's popup time are
								// considered. The shortcut path is written to the shared memory
								// area "FF_SHARED_MEMORY", then GetShortCutLinkPath is called (a
								// positive result counts as success), and the result is read back
								// from the same area, so these three calls must stay in this
								// order.
								if (clsControlSharedMemory.WriteSharedMemory("FF_SHARED_MEMORY", fileList[nFile]))
								{
									int nReadLnk = GetShortCutLinkPath();

									if (nReadLnk > 0)
									{
										string sResult = "";
										clsControlSharedMemory.ReadSharedMemory("FF_SHARED_MEMORY", out sResult);

										System.IO.FileInfo lnkInfo = new FileInfo(sResult);
										// The target counts as a file when it is not a directory
										// and its name without the extension has at least two
										// characters. The first such shortcut, which is the
										// newest, decides the folder.
										bool	bFile = (lnkInfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory &&
														lnkInfo.Name.Length - lnkInfo.Extension.Length > 1;

										if (bFile)
										{
											folderListManagerRegist.sCurrentFolder = lnkInfo.Directory.FullName;
										
											//URL保存指示
											clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, 7, 0);

											return;
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// The folder is stored and the message posted even when GetLastAccessFolder
					// returns an empty string.
					folderListManagerRegist.sCurrentFolder = GetLastAccessFolder(folderListManagerRegist.nProgramType,
						folderListManagerRegist.sProgramPath,
						folderListManagerRegist.hProgramWnd,
						folderListManagerRegist.sInputFileName, folderListManagerRegist.dtDialogPopupTime);

					//URL保存指示
					clsWinAPI.PostMessage(Program.hFolderList, clsWinAPI.WM_COMMAND, 7, 0);

				}
			}
			catch(ThreadAbortException)
			{
				//マニュアル中断の場合は何もしない

			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
			}
		}

		/////////////////////////////////////////////////////////////////////////
		// プログラム情報表示
		//
		// void ShowProgramInfo(IntPtr hFolderListParts, string sProgramTitle, string sStatusText)
		//
		// 引数: IntPtr		hFolderListParts		検索対象ハンドル
		//       sProgramTitle	プログラムタイトル
		//       sStatusText	状態テキスト
		//
		// 返り値: なし
		//
		public static void ShowProgramInfo(IntPtr hFolderListParts, string sProgramTitle, string sStatusText)
		{
			// Creates MainForm.fProgramInfo on first use and finds the folder list entry whose
			// list part window has the handle hFolderListParts. It copies that entry's data into
			// the static fields of frmProgramInfo, then shows the dialog on top. sProgramTitle
			// goes into sProgramUrl. When no entry matches, or the entry has no list part, nothing
			// is shown, although the form may already have been created.
			try
			{
				//プログラム情報ダイアログインスタンスの作成
				if (MainForm.fProgramInfo == null)
				{
					MainForm.fProgramInfo = new f_footmark.frmProgramInfo();
				}
		
				//ハンドル由来のプログラムフォルダリスト取得
				int nFind = SearchFolderListWnd(folderListManager, IntPtr.Zero, IntPtr.Zero, hFolderListParts);

				if (nFind >= 0 && folderListManager[nFind].fFolderListParts != null)
				{
					f_footmark.frmProgramInfo.hDialog = folderListManager[nFind].hDialog;
					f_footmark.frmProgramInfo.hFolderListBase = folderListManager[nFind].hFolderListBase;
					f_footmark.frmProgramInfo.hFolderListParts = folderListManager[nFind].fFolderListParts.Handle;
					f_footmark.frmProgramInfo.sProgramPath = folderListManager[nFind].sProgramPath;
					f_footmark.frmProgramInfo.b64bitProgram = folderListManager[nFind].b64bitProgram;
					f_footmark.frmProgramInfo.nGetUrl = folderListManager[nFind].nGetUrl;
					f_footmark.frmProgramInfo.sProgramUrl = sProgramTitle;
					f_footmark.frmProgramInfo.nRegistCount = folderListManager[nFind].nPrgRegistCount;
					f_footmark.frmProgramInfo.dtBeforeUseDate = folderListManager[nFind].dtPrgBeforeDate;
					f_footmark.frmProgramInfo.sStatus = sStatusText;
					
					// WM_COMMAND with id 1 is sent synchronously so the form loads
					// the static fields set above before it is shown.
					clsWinAPI.SendMessage(MainForm.fProgramInfo.Handle, clsWinAPI.WM_COMMAND, 1, 0);
					// TopMost is set before Show, and BringToFront raises the form again if it was
					// already open.
					f_footmark.MainForm.fProgramInfo.TopMost = true;
					f_footmark.MainForm.fProgramInfo.Show();
					
					f_footmark.MainForm.fProgramInfo.BringToFront();
				}
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
			}
		}



		/////////////////////////////////////////////////////////////////////////
		// 選択ユーザプログラム格納情報存在検索処理
		//
		// int	SearchFolderListWnd(FolderListManager[] flm, IntPtr hDialog, IntPtr hFolderListBase, IntPtr hFolderListParts)
		//
		//
		// 引数: flm				検索対象ユーザプログラム管理情報
		//		 hDialog			保存ダイアログハンドル
		//		 hFolderListBase	フォルダ一覧ダイアログベースハンドル
		//		 hFolderListParts	フォルダ一覧ダイアログリストボックスハンドル
		//
		// 返り値: ユーザプログラム管理情報格納領域インデックス
        // 　　　　-1 - 見つからない
		//
		public static int SearchFolderListWnd(FolderListManager[] flm, IntPtr hDialog, IntPtr hFolderListBase, IntPtr hFolderListParts)
		{
			// Linear search of flm that returns the first index where any non-zero handle argument
			// matches its field: hDialog, hFolderListBase, or the handle of fFolderListParts. Zero
			// arguments are ignored, so passing one handle searches by that handle alone, and
			// passing three zeros gives -1. Entries without fFolderListParts can still match by
			// the other two handles. An exception, such as a null flm, also returns -1.
			try
			{
				int	nIndex = -1;

				for (int nScan = 0; nScan < flm.Length; nScan++)
				{
					if (hDialog != IntPtr.Zero)
					{
						if (flm[nScan].hDialog == hDialog)
						{
							nIndex = nScan;
							break;
						}
					}

					if (hFolderListBase != IntPtr.Zero)
					{
						if (flm[nScan].hFolderListBase == hFolderListBase)
						{
							nIndex = nScan;
							break;
						}
					}

					if (hFolderListParts != IntPtr.Zero)
					{
						if (flm[nScan].fFolderListParts != null)
						{
							if (flm[nScan].fFolderListParts.Handle == hFolderListParts)
							{
								nIndex = nScan;
								break;
							}
						}
					}
				}

				return nIndex;
			}
			catch(System.Exception e)
			{
			
				new StackTrace(e);
				return -1;
			}
		}
	}
}
