/*
 * Manages the folder-history and favorite-folder tabs of the settings dialog, working on
 * form-level arrays rather than on the saved settings. The history list is virtual: its size
 * tracks folderHistoryWork. Deletions move entries from folderHistoryWork into
 * folderHistoryDelete, and file loads fill folderHistoryRead before GetFolderHistory rebuilds the
 * view. History files are tab-separated Shift_JIS text, and the save and load handlers share one
 * format. Favorites are edited through the sEdit* fields, which are set before
 * frmFavoriteFolderEdit is shown and read back on OK; bitmapFavoriteSmall/Large hold one bitmap
 * per user-icon favorite in list order. Each change enables btnApply, and each handler swallows
 * any exception.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace f_footmark
{
	/// <summary>
	/// 和訳：設定ダイアログ
	/// 元の名称：frmSettingDailog
	/// </summary>
	internal sealed partial class frmSettingDailog : System.Windows.Forms.Form
	{
		/// <summary>
		/// 和訳：ListViewでキーを押した時
		/// 元の名称：lvFolderHistory_KeyUp
		/// </summary>
		private void lvFolderHistory_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Runs on key release. Ctrl+A selects every row, and Delete with a selection runs the
			// same deletion as the button. The delete button and status text are then updated from
			// whatever selection remains.
			try
			{
				//ユーザがAキー押下かつCtrl押下の時

				if(e.KeyCode == Keys.A && e.Control)
				{
					//全選択

					if(lvFolderHistory.Items.Count > 0)
					{
						//リスト全体選択

						for(int i=0; i<lvFolderHistory.Items.Count; i++)
						{
							// Rows are selected one at a time by index, so the cost grows with the
							// number of rows in the list.
							lvFolderHistory.Items[i].Selected = true;
						}
						txtHistoryStatus.Text = lvFolderHistory.SelectedIndices.Count + "件のフォルダ履歴を選択";
					}
				}
				//ユーザが[Delete]キー押下かつ選択があるとき

				if(lvFolderHistory.SelectedIndices.Count > 0 && e.KeyCode == Keys.Delete)
				{
					//[削除]ボタンの処理

					DeleteHistoryItem();
				}
				
				//選択状態を表示

				if(lvFolderHistory.SelectedIndices.Count > 0)
				{
					// With 3 rows selected the status reads "3件のフォルダ履歴を選択" and deletion is
					// enabled. With none selected it shows the total row count and deletion is
					// disabled.
					btnDeleteHistory.Enabled = true;
					txtHistoryStatus.Text = lvFolderHistory.SelectedIndices.Count + "件のフォルダ履歴を選択";
				}
				else
				{
					btnDeleteHistory.Enabled = false;
					txtHistoryStatus.Text = lvFolderHistory.Items.Count + "件のフォルダ履歴";
				}
			}
			catch(Exception)
			{
				// The catch only builds a StackTrace object and discards it, so any exception ends
				// the handler without a message.
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：履歴ファイル保存の[開く]ボタンクリック時
		/// 元の名称：btnSaveHistory_Click
		/// </summary>
		private void btnSaveHistory_Click(System.Object sender, System.EventArgs e)
		{
			// Saves folderHistoryWork, the array the list view currently shows, so with a filter
			// active only the filtered rows are written.
			try
			{
				//保存対象が無ければキャンセル

				if(folderHistoryWork.Length <= 0 )
				{
					// An empty work array shows an information box and returns before any dialog
					// opens.
					MessageBox.Show("保存対象の履歴がありません", "フォルダの足あと 履歴保存", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				
				//ファイル名初期値作成

				string sFileName = "FolderFootmarkHistory.txt";
				// A non-blank filter word needs confirmation and is built into the default name.
				// For example, the filter " work " gives "FolderFootmarkHistory_work.txt"; Cancel
				// returns without saving.
				if(sHistoryEditFilterWord.Trim().Length > 0)
				{
					DialogResult dr = MessageBox.Show("フィルタ中のため、[" + sHistoryEditFilterWord.Trim() + "]を含む履歴のみを保存します。" + Environment.NewLine
														+ "よろしいですか？","フォルダの足あと 履歴保存", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
					if(dr != DialogResult.OK)
					{
						return;
					}
					sFileName = "FolderFootmarkHistory_" + sHistoryEditFilterWord.Trim() + ".txt";
				}

				//保存ファイル名をユーザに選択させる

				System.Windows.Forms.SaveFileDialog saveFileDlg = new SaveFileDialog();
				saveFileDlg.Filter = "履歴ファイル(*.txt)|*.txt|全てのファイル|*.*";
				saveFileDlg.FilterIndex = 0;
				// RestoreDirectory puts the process's current directory back after the dialog
				// closes.
				saveFileDlg.RestoreDirectory = true;
				saveFileDlg.FileName = sFileName;
				saveFileDlg.Title = "フォルダの足あと 履歴保存";

				if(saveFileDlg.ShowDialog() == DialogResult.OK)
				{
					//ファイルを保存

					try
					{
						//StreamWriterインスタンス宣言

						StreamWriter sw = new StreamWriter(saveFileDlg.FileName, false, System.Text.Encoding.GetEncoding("Shift_JIS"));
							
						//ファイルに保存

						for(int i=0; i<folderHistoryWork.Length; i++)
						{
							// Each line holds program path, folder, update time and URL string,
							// separated by tabs, which is the layout btnLoadHistory_Click splits
							// on. A tab inside any field would shift the columns when the file is
							// read back. The StreamWriter opened above overwrites the file (append
							// is false) and uses Shift_JIS.
							string sBuf = folderHistoryWork[i].sProgramPath + "\t" 
											+ folderHistoryWork[i].sFolder + "\t" 
											+ folderHistoryWork[i].dtUpdateTime.ToString("yyyy/MM/dd HH:mm:ss") + "\t" 
											+ folderHistoryWork[i].sUrlString;
							sw.WriteLine(sBuf);
						}

						//ファイルクローズ

						sw.Close();
					}
					catch
					{
						//エラーメッセージ表示

						MessageBox.Show("履歴ファイル " + saveFileDlg.FileName + " の保存に失敗しました。", "フォルダの足あと 履歴保存", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// On a write failure the error box replaces the completion message and the
						// handler returns.
						return;
					}
					//完了メッセージ表示

					MessageBox.Show("履歴ファイル " + saveFileDlg.FileName + " に保存しました。", "フォルダの足あと 履歴保存", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：履歴ファイル読込の[開く]ボタンクリック時
		/// 元の名称：btnLoadHistory_Click
		/// </summary>
		private void btnLoadHistory_Click(System.Object sender, System.EventArgs e)
		{
			// Replaces the history with the contents of a chosen file. When history already
			// exists, the user must confirm, and the result only takes effect after the dialog's
			// OK.
			try
			{
				//既存の履歴がある場合に上書きする旨を確認

				if(folderHistoryWork.Length > 0 )
				{
					DialogResult drOverwrite;
					drOverwrite = MessageBox.Show("現在のフォルダ履歴をすべて消去し、履歴を上書きします。" + Environment.NewLine 
						+ "よろしいですか？" + Environment.NewLine + "なお、設定ダイアログでOKボタンを押すまで反映されません。",
						"フォルダの足あと 履歴読込", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
					if(drOverwrite != DialogResult.OK)
					{
						return;
					}
				}

				//読込ファイル名をユーザに選択させる

				System.Windows.Forms.OpenFileDialog openFileDlg = new OpenFileDialog();
				openFileDlg.Filter = "履歴ファイル(*.txt)|*.txt|全てのファイル|*.*";
				openFileDlg.FilterIndex = 0;
				openFileDlg.RestoreDirectory = true;
				openFileDlg.FileName = HISTORY_FILENAME;
				openFileDlg.Title = "フォルダの足あと 履歴読込";

				if(openFileDlg.ShowDialog() == DialogResult.OK)
				{
					//ユーザが指定した履歴ファイルを読み込む

					StreamReader sr = null;
					// Both arrays are emptied before the file is opened. After any later failure,
					// folderHistoryRead is empty or partial and earlier pending deletions are
					// gone.
					folderHistoryRead = new Program.FolderHistory[0];
					folderHistoryDelete = new FolderHistoryWork[0];
					try
					{
						// Shift_JIS matches the encoding used when saving.
						sr = new StreamReader(openFileDlg.FileName, System.Text.Encoding.GetEncoding("Shift_JIS"));
					}
					catch
					{
						//エラーメッセージ表示

						MessageBox.Show("履歴ファイル " + openFileDlg.FileName + " の読み込みに失敗しました。", "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					try
					{
						int nSuccess = 0;
						int nRows = 0;
						string sBuf = "";
						// nRows counts every line, blank ones included, so error messages report
						// the real 1-based line of the file. Blank lines are skipped without
						// error.
						while((sBuf = sr.ReadLine()) != null)
						{
							nRows ++;
							if(sBuf.Length > 0)
							{
								//分割

								string[] sValue = sBuf.Split('\t');
								// A line with fewer than four tab-separated fields stops the whole
								// load at that line. Fields beyond the fourth are ignored.
								if(sValue.Length < 4)
								{
									MessageBox.Show("履歴ファイル " + openFileDlg.FileName + " の " + nRows.ToString() + "行目の読み込みに失敗しました。", "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
								try
								{
									bool bOk = true;
									// An empty program path or folder marks the row invalid, which
									// also aborts the load with a line error.
									string sProgramPath = sValue[0];
									{
										if(sProgramPath == null)
										{
											bOk = false;
										}
										else if(sProgramPath.Length==0)
										{
											bOk = false;
										}
									}
									string sFolder = sValue[1];
									{
										if(sFolder == null)
										{
											bOk = false;
										}
										else if(sFolder.Length== 0)
										{
											bOk = false;
										}
									}
									// A time text that does not match the format throws. The catch
									// below reports it as a failure of this line. With a null
									// provider the current culture supplies the date and time
									// separators, the same culture the save handler formats with.
									DateTime dtUpdateTime = DateTime.ParseExact(sValue[2], "yyyy/MM/dd HH:mm:ss",null);
									string sUrl = sValue[3];
									if(sUrl == null)
									{
										sUrl = "";
									}
									if(bOk == true)
									{
										//履歴に追加

										int nHisLen = folderHistoryRead.Length;
										// The array grows by one element for each accepted row.
										Array.Resize(ref folderHistoryRead, nHisLen + 1);
										folderHistoryRead[nHisLen].sProgramPath = sProgramPath;
										folderHistoryRead[nHisLen].sFolder = sFolder;
										folderHistoryRead[nHisLen].dtUpdateTime = dtUpdateTime;
										folderHistoryRead[nHisLen].sUrl = sUrl;
										nSuccess ++;
									}
									else
									{
										MessageBox.Show("履歴ファイル " + openFileDlg.FileName + " の " + nRows.ToString() + "行目の読み込みに失敗しました。", "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}
								}
								catch
								{
									//エラーメッセージ表示

									MessageBox.Show("履歴ファイル " + openFileDlg.FileName + " の " + nRows.ToString() + "行目の読み込みに失敗しました。", "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Error);
									return;
								}
							}
						}
					}
					catch
					{
						//エラーメッセージ表示

						MessageBox.Show("履歴ファイル " + openFileDlg.FileName + " の読み込みに失敗しました。", "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Any other read error reports a general failure. The finally block below
						// still closes the reader, including after the early returns inside the
						// loop.
						return;
					}
					finally
					{
						//ファイルクローズ

						try
						{
							if(sr != null)
							{
								sr.Close();
							}
						}
						catch
						{
						}
					}

					//読込件数チェック

					if(folderHistoryRead.Length == 0)
					{
						//0件時は全て無効と判断

						MessageBox.Show("履歴ファイル " + openFileDlg.FileName + " に有効な履歴は存在しませんでした。" + Environment.NewLine
										+ "ファイルの内容を確認してください。", "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// When no line was accepted, nothing reaches the list view and the
						// existing work array is left as it was.
						return;
					}

					//カーソルを砂時計にする

					Cursor = Cursors.WaitCursor;

					//読込件数が最大履歴数をこえるときはユーザ確認

					int nLoadHistoryCount = folderHistoryRead.Length;
					// The load is capped at 10000 entries, and everything after the 10000th is
					// dropped right after the warning below, which reports the number read.
					if(nLoadHistoryCount > 10000)
					{
						//最大履歴数1万件の上限をこえるとき

						nLoadHistoryCount = 10000;
						MessageBox.Show("フォルダ履歴最大数の上限(" + "10000" + "件)をこえる履歴数(" 
										+ folderHistoryRead.Length.ToString()+ "件)を読み込みました。" + Environment.NewLine 
										+ "10001件目以降の履歴は反映されません。"
										, "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						Array.Resize(ref folderHistoryRead, nLoadHistoryCount);
					}
					// trackBarMaxHistory counts in hundreds. The suggested value is count/100+1,
					// capped at 100: loading 2350 rows with a setting of 20 (2000) offers 24, that
					// is 2400. Exactly 2400 rows offers 25. The cap of 100 matches the 10000-row
					// load limit.
					if(nLoadHistoryCount > trackBarMaxHistory.Value*100)
					{
						//最大履歴数をこえる履歴を読み込んだ場合

						int nWorkVal = folderHistoryRead.Length / 100 + 1;
						if(nWorkVal > 100)
						{
							nWorkVal = 100;
						}
						DialogResult dr = MessageBox.Show("最大履歴数(" + trackBarMaxHistory.Value*100 + ")をこえるフォルダ履歴(" 
							+ folderHistoryRead.Length + "件)を読み込みました。" + Environment.NewLine 
							+ "最大履歴数を" + nWorkVal*100 + "件に変更しますか？", "フォルダの足あと 履歴読込", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if(dr == DialogResult.Yes)
						{
							trackBarMaxHistory.Value = nWorkVal;
						}
					}
					// The count box shows the number of rows loaded, after the 10000 cut.
					txtHistoryCount.Text = folderHistoryRead.Length.ToString();

					//最新履歴再作成

					bLoadHistory = true;
					// The filter word is taken again from the text box so that the list rebuild
					// and later saves use the same word. GetFolderHistory receives the current
					// filter column, sort column and direction. bLoadHistory is set before that
					// call.
					sHistoryEditFilterWord = txtFilterWord.Text.Trim();
					GetFolderHistory(cbFilterColumn.SelectedIndex, sHistoryEditFilterWord, nHistoryEditSortColumn, bHistoryEditSortAsc, false);

					//リストを初期化

					lvFolderHistory.VirtualListSize = folderHistoryWork.Length;
					// The virtual list size follows folderHistoryWork as it stands after
					// GetFolderHistory returns.
					lvFolderHistory.Refresh();

					//カーソルを元に戻す

					Cursor = Cursors.Default;

					//完了メッセージ表示

					txtHistoryStatus.Text = folderHistoryRead.Length + "件のフォルダ履歴を読み込みました";
					MessageBox.Show("履歴ファイル " + openFileDlg.FileName + " から " 
						+ folderHistoryRead.Length.ToString() + "件の履歴を読み込みました。", "フォルダの足あと 履歴読込", MessageBoxButtons.OK, MessageBoxIcon.Information);
					// Apply is enabled because the loaded history is pending until the dialog is
					// confirmed.
					btnApply.Enabled = true;
				}
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：フォルダ履歴削除ボタンクリック時
		/// 元の名称：btnDeleteHistory_Click
		/// </summary>
		private void btnDeleteHistory_Click(System.Object sender, System.EventArgs e)
		{
			// Same deletion path as the Delete key and the context menu.
			try
			{
				//削除ボタン処理

				DeleteHistoryItem();
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：リスト内の選択されたフォルダ履歴を削除
		/// 元の名称：DeleteHistoryItem
		/// </summary>
		private void DeleteHistoryItem()
		{
			// Asks for confirmation with Cancel as the default button. Refresh at the end runs
			// even when the user cancels.
			try
			{
				//確認メッセージ表示

				DialogResult res = MessageBox.Show("選択された履歴を削除します" + Environment.NewLine + "よろしいですか？", 
													"履歴削除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if(res==DialogResult.OK)
				{
					//はいの場合は削除リスト登録

					int nStartPos = folderHistoryDelete.Length;
					// The first pass copies every selected row by index, before anything is
					// removed, so index i still matches folderHistoryWork. Each copied row is also
					// deselected.
					for(int i=0; i<lvFolderHistory.Items.Count; i++)
					{
						//選択チェック

						if(lvFolderHistory.Items[i].Selected)
						{
							//選択解除

							lvFolderHistory.Items[i].Selected = false;

							//削除リスト末尾に選択されたキーを格納

							int nLen = folderHistoryDelete.Length;
							Array.Resize(ref folderHistoryDelete, nLen+1);
							folderHistoryDelete[nLen] = folderHistoryWork[i];
						}
					}

					//今回削除史菜の実態検索

					for(int ii=nStartPos; ii<folderHistoryDelete.Length; ii++)
					{
						// The second pass finds each copied entry by comparing all four fields,
						// then removes the first match by shifting later elements left and
						// shrinking the array by one. Matching by value is needed because removals
						// shift positions: after deleting old index 2, old index 5 sits at 4.
						for(int j=0; j<folderHistoryWork.Length; j++)
						{
							if( folderHistoryDelete[ii].sFolder.CompareTo(folderHistoryWork[j].sFolder)==0 
							&& 	folderHistoryDelete[ii].sProgramPath.CompareTo(folderHistoryWork[j].sProgramPath)==0
							&&	folderHistoryDelete[ii].dtUpdateTime.CompareTo(folderHistoryWork[j].dtUpdateTime)==0
							&&	folderHistoryDelete[ii].sUrlString.CompareTo(folderHistoryWork[j].sUrlString)==0
								){

								//リストサイズ変更

								lvFolderHistory.VirtualListSize = folderHistoryWork.Length - 1;

								//削除

								for(int k=folderHistoryWork.Length, m=j; m<k-1; m++)
								{
									folderHistoryWork[m] = folderHistoryWork[m+1];
								}
								int nLen1 = folderHistoryWork.Length;
								Array.Resize(ref folderHistoryWork, nLen1-1);
								break;
							}
						}
					}
					// The count box shows the remaining work rows. The status counts only the
					// entries added to folderHistoryDelete in this round.
					txtHistoryCount.Text = folderHistoryWork.Length.ToString();
					txtHistoryStatus.Text = (folderHistoryDelete.Length - nStartPos) + "件のフォルダ履歴を削除しました";
					btnApply.Enabled = true;
				}
				lvFolderHistory.Refresh();
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：[削除]コンテキストメニューをクリック
		/// 元の名称：MenuItemDeleteHistory_Click
		/// </summary>
		private void MenuItemDeleteHistory_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				//削除ボタン処理

				DeleteHistoryItem();
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：[表示の初期化]コンテキストメニューをクリック
		/// 元の名称：MenuItemHistoryInit_Click
		/// </summary>
		private void MenuItemHistoryInit_Click(System.Object sender, System.EventArgs e)
		{
			try
			{
				//列幅初期化

				lvFolderHistory.Columns[0].Width = 200;
				lvFolderHistory.Columns[1].Width = 140;
				lvFolderHistory.Columns[2].Width = 90;
				lvFolderHistory.Columns[3].Width = 80;

				//ソート初期化

				nHistoryEditSortColumn = 1;
				bHistoryEditSortAsc = false;

				//リスト更新

				GetFolderHistory(cbFilterColumn.SelectedIndex, sHistoryEditFilterWord, nHistoryEditSortColumn, bHistoryEditSortAsc, true);
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		#region "コントロールイベント"
		/// <summary>
		/// 和訳：お気に入りフォルダリストの選択項目変更時
		/// 元の名称：lvFavoriteFolderList_SelectedIndexChanged
		/// </summary>
		private void lvFavoriteFolderList_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Any selection change recomputes which favorite buttons and menu items are enabled.
			try
			{
				//メニューの処理

				UpdateFavoriteMenu();
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}
		#endregion '"コントロールイベント"

		#region "汎用ルーチン"
		/// <summary>
		/// 和訳：メニューの状態更新
		/// 元の名称：UpdateFavoriteMenu
		/// </summary>
		private bool UpdateFavoriteMenu()
		{
			// Returns true once the states are applied, or false if an exception occurs. Up and
			// Down need at least two items and a selection. Edit needs exactly one selected item,
			// and Delete needs at least one. Add is allowed while favoriteFolderWork holds fewer
			// than 100 entries.
			try
			{
				bool bEnabledAdd = true;
				bool bEnabledEdit = true;
				bool bEnabledDel = true;
				bool bEnabledUp = true;
				bool bEnabledDown = true;

				//各メニューの初期化

				if(lvFavoriteFolderList.Items.Count <= 1)
				{
					//項目が１件以下の時は並べ替え不可

					bEnabledUp = false;
					bEnabledDown = false;
				}
				if(lvFavoriteFolderList.SelectedItems.Count == 0)
				{
					//未選択の時は各編集系は不可

					bEnabledEdit = false;
					bEnabledDel = false;
					bEnabledUp = false;
					bEnabledDown = false;
				}
				else
				{
					//複数選択時は、編集不可

					if(lvFavoriteFolderList.SelectedItems.Count >= 2)
					{
						bEnabledEdit = false;
					}
				}

				//項目数が上限に達したら追加不可

				if(favoriteFolderWork.Length >= 100)
				{
					bEnabledAdd = false;
				}


				//各メニューに反映

				btnFavoriteAdd.Enabled = bEnabledAdd;
				MenuItemFavoriteAdd.Enabled = bEnabledAdd;
				btnFavoriteEdit.Enabled = bEnabledEdit;
				MenuItemFavoriteEdit.Enabled = bEnabledEdit;
				btnFavoriteDel.Enabled = bEnabledDel;
				MenuItemFavoriteDel.Enabled = bEnabledDel;
				btnFavoriteUp.Enabled = bEnabledUp;
				MenuItemFavoriteUp.Enabled = bEnabledUp;
				btnFavoriteDown.Enabled = bEnabledDown;
				MenuItemFavoriteDown.Enabled = bEnabledDown;
				return true;
			}
			catch(Exception)
			{
				new StackTrace();
				return false;
			}
		}

		/// <summary>
		/// 和訳：お気に入りフォルダリスト更新
		/// 元の名称：SetFavoriteFolderList
		/// </summary>
		private bool SetFavoriteFolderList()
		{
			// Rebuilds both image lists and every list row from favoriteFolderWork, then restores
			// the scroll position. Returns false if an exception occurs.
			try
			{
				//リスト初期化

				//編集ワーク

				string[] sWork;
				int nTopIndex = 0;
				if(lvFavoriteFolderList.Items.Count > 0)
				{
					//表示されている一番上の項目を退避

					nTopIndex = lvFavoriteFolderList.TopItem.Index;
				}

				//リストをクリアする前にイメージリストの紐付けを消す。紐付けを消さないとイメージリストをクリアした時にエラーになる

				lvFavoriteFolderList.SmallImageList = null;
				lvFavoriteFolderList.LargeImageList = null;

				//リストクリア

				for(int i=0; i<imageSmallFavoriteIcon.Images.Count; i++)
				{
										imageSmallFavoriteIcon.Images[i].Dispose();
					imageLargeFavoriteIcon.Images[i].Dispose();
				}
				imageSmallFavoriteIcon.Images.Clear();
				imageLargeFavoriteIcon.Images.Clear();
				nFavoriteIconBasePos = 0;
				// The first 8 images are standard icons taken from frmFolderList through
				// nFavoriteIconIndex. nFavoriteIconBasePos ends at 8, the index where user bitmaps
				// begin. User bitmaps follow in bitmapFavoriteSmall order.
				for(int i=0; i<8; i++)
				{
					imageSmallFavoriteIcon.Images.Add(frmFolderList.imageSmallIcon.Images[ frmFolderList.nFavoriteIconIndex[i] ]);
					imageLargeFavoriteIcon.Images.Add(frmFolderList.imageLargeIcon.Images[ frmFolderList.nFavoriteIconIndex[i] ]);
					nFavoriteIconBasePos++;
				}
				for(int i=0; i<bitmapFavoriteSmall.Length; i++)
				{
					imageSmallFavoriteIcon.Images.Add(bitmapFavoriteSmall[i]);
					imageLargeFavoriteIcon.Images.Add(bitmapFavoriteLarge[i]);
				}

				//リストをクリアした後にイメージリストを再度ひもづける

				lvFavoriteFolderList.SmallImageList = imageSmallFavoriteIcon;
				lvFavoriteFolderList.LargeImageList = imageLargeFavoriteIcon;

				//リストクリア

				lvFavoriteFolderList.Items.Clear();

				//ユーザ画像を割り当てるための配列添字

				int nUserIconCount = 0;

				for(int i=0; i<favoriteFolderWork.Length; i++)
				{
					//表示データ作成

					sWork = new String[3];
					if(favoriteFolderWork[i].sFolderPath != null)
					{
						sWork[0] = favoriteFolderWork[i].sFolderPath.Trim();
					}
					else
					{
						sWork[0] = "";
					}
					if(favoriteFolderWork[i].sFavoriteName != null)
					{
						sWork[1] = favoriteFolderWork[i].sFavoriteName.Trim();
					}
					else
					{
						sWork[1] = "";
					}
					sWork[2] = "";
					if(favoriteFolderWork[i].sProgramPath != null)
					{
						// Each program path is appended with a leading space. Once the text passes
						// 200 characters it is cut to 200 and "..." is added. For example, three
						// 90-character paths give 91, then 182, then 273, which becomes 203
						// characters.
						for(int j=0; j<favoriteFolderWork[i].sProgramPath.Length; j++)
						{
							sWork[2] += " " + favoriteFolderWork[i].sProgramPath[j];
							if(sWork[2].Length > 200)
							{
								//200文字までしか表示しない

								sWork[2] = sWork[2].Substring(0, 200) + "...";
								break;
							}
						}
					}
					ListViewItem thisItem = new ListViewItem(sWork);

					//該当するアイコンを指定

					if(favoriteFolderWork[i].nFavoriteIconType == 1)
					{
						thisItem.ImageIndex = nFavoriteIconBasePos + nUserIconCount;
						nUserIconCount ++;
					}
					else
					{
						thisItem.ImageIndex = favoriteFolderWork[i].nFavoriteIconResourceIndex;
					}

					//リストに追加

					lvFavoriteFolderList.Items.Add(thisItem);
				}

				//表示エリアを戻す

				if( nTopIndex > 0 && nTopIndex < (lvFavoriteFolderList.Items.Count) )
				{
					lvFavoriteFolderList.TopItem = lvFavoriteFolderList.Items[nTopIndex];
				}

				return true;
			}
			catch(Exception)
			{
				new StackTrace();
				return false;
			}
		}

		/// <summary>
		/// 和訳：お気に入りフォルダ新規登録
		/// 元の名称：AddFavoriteFolder
		/// </summary>
		private void AddFavoriteFolder(string sNewFolderPath)
		{
			// Resets every edit field, pre-filling only the folder path from the argument, and
			// shows the edit dialog. On OK the result is appended as a new favorite.
			try
			{
				//編集ワーク初期化

				sEditFavoriteTitle = @"お気に入りフォルダ 新規追加";
				sEditFavoriteFolderPath = sNewFolderPath;
				sEditFavoriteName = "";
				Array.Resize(ref sEditFavoriteProgramPath, 0);
				nEditFavoriteIconType = 0;
				nEditFavoriteIconResourceIndex = 0;
				sEditFavoriteIconFilePath = "";
				nEditFavoriteIconFileIndex = -1;
				bitmapEditFavoriteSmall = null;
				bitmapEditFavoriteLarge = null;
				bEditFavoriteIconChange = false;

				//編集ダイアログ表示

				frmFavoriteFolderEdit frmWork = new frmFavoriteFolderEdit();
				// Centres the dialog over this form. For example, a form 600 wide at Left 100 with
				// a dialog 400 wide gives Left 100+100 = 200.
				frmWork.Left = (this.Width - frmWork.Width)/2 + this.Left;
				frmWork.Top = (this.Height - frmWork.Height)/2 + this.Top;
				if(frmWork.ShowDialog() == DialogResult.OK)
				{
					//OKが押下されたときは、編集結果をお気に入りフォルダワークに反映

					int nFavoriteFolderWorkLast = favoriteFolderWork.Length + 1;
					Array.Resize(ref favoriteFolderWork, nFavoriteFolderWorkLast);
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].sFolderPath = sEditFavoriteFolderPath.Trim();
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].sFavoriteName = sEditFavoriteName.Trim();
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].nFavoriteIconType = nEditFavoriteIconType;
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].nFavoriteIconResourceIndex = nEditFavoriteIconResourceIndex;
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].sFavoriteIconFilePath = sEditFavoriteIconFilePath;
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].nFavoriteIconFileIndex = nEditFavoriteIconFileIndex;
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].bitmapIconSmall = null;
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].bitmapIconLarge = null;
					// Program paths are copied element by element into the entry's own array.
					Array.Resize(ref favoriteFolderWork[nFavoriteFolderWorkLast - 1].sProgramPath, sEditFavoriteProgramPath.Length);
					for(int i=0; i<sEditFavoriteProgramPath.Length; i++)
					{
						favoriteFolderWork[nFavoriteFolderWorkLast - 1].sProgramPath[i] = sEditFavoriteProgramPath[i];
					}
					favoriteFolderWork[nFavoriteFolderWorkLast - 1].dtRegistTime = DateTime.Now;
					// A user icon is cloned from the edit bitmaps and appended. Since the new
					// favorite is last, its bitmap lands in the matching slot. The entry's bitmap
					// fields refer to the same objects as the array slots.
					if(favoriteFolderWork[nFavoriteFolderWorkLast - 1].nFavoriteIconType == 1)
					{
						//編集後の方法がユーザ画像だった場合はワーク側も変更する

						int nRetVal = bitmapFavoriteSmall.Length + 1;
						Array.Resize(ref bitmapFavoriteSmall, nRetVal);
						Array.Resize(ref bitmapFavoriteLarge, nRetVal);
						bitmapFavoriteSmall[nRetVal-1] = (Bitmap)bitmapEditFavoriteSmall.Clone(); 
						bitmapFavoriteLarge[nRetVal-1] = (Bitmap)bitmapEditFavoriteLarge.Clone(); 
						favoriteFolderWork[nFavoriteFolderWorkLast - 1].bitmapIconSmall = (Bitmap)bitmapFavoriteSmall[nRetVal-1]; 
						favoriteFolderWork[nFavoriteFolderWorkLast - 1].bitmapIconLarge = (Bitmap)bitmapFavoriteLarge[nRetVal-1]; 
					}

					//リストを更新

					SetFavoriteFolderList();
					lvFavoriteFolderList.Refresh();

					//メニュー状態を更新

					UpdateFavoriteMenu();
					btnApply.Enabled = true;
				}
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}
		#endregion '"汎用ルーチン"

		#region "コマンドボタンイベント"
		/// <summary>
		/// 和訳：「追加」ボタンが押された時
		/// 元の名称：btnFavoriteAdd_Click
		/// </summary>
		private void btnFavoriteAdd_Click(System.Object sender, System.EventArgs e)
		{
			// An empty string starts the dialog with no folder path.
			try
			{
				//お気に入りフォルダ新規登録

				AddFavoriteFolder("");
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：お気に入りフォルダ編集
		/// 元の名称：EditFavoriteFolder
		/// </summary>
		private void EditFavoriteFolder()
		{
			// Edits only the first selected row; the loop breaks after it. Row index i equals the
			// index in favoriteFolderWork, because SetFavoriteFolderList adds rows in array order.
			try
			{
				for(int i=0; i<lvFavoriteFolderList.Items.Count; i++)
				{
					if(lvFavoriteFolderList.Items[i].Selected)
					{
						//選択している項目の編集ワーク初期化

						sEditFavoriteTitle = @"お気に入りフォルダ 編集";
						sEditFavoriteFolderPath = favoriteFolderWork[i].sFolderPath.Trim();
						sEditFavoriteName = favoriteFolderWork[i].sFavoriteName.Trim();
						Array.Resize(ref sEditFavoriteProgramPath, favoriteFolderWork[i].sProgramPath.Length);
						for(int j=0; j<favoriteFolderWork[i].sProgramPath.Length; j++)
						{
							sEditFavoriteProgramPath[j] = favoriteFolderWork[i].sProgramPath[j];
						}
						nEditFavoriteIconType = favoriteFolderWork[i].nFavoriteIconType;
						nEditFavoriteIconResourceIndex = favoriteFolderWork[i].nFavoriteIconResourceIndex;
						sEditFavoriteIconFilePath = favoriteFolderWork[i].sFavoriteIconFilePath;
						nEditFavoriteIconFileIndex = favoriteFolderWork[i].nFavoriteIconFileIndex;
						// The edit bitmaps start as the entry's own bitmap objects.
						bitmapEditFavoriteSmall = favoriteFolderWork[i].bitmapIconSmall;
						bitmapEditFavoriteLarge = favoriteFolderWork[i].bitmapIconLarge;
						bEditFavoriteIconChange = false;

						//編集ダイアログ表示

						frmFavoriteFolderEdit frmWork = new frmFavoriteFolderEdit();
						frmWork.Left = (this.Width - frmWork.Width)/2 + this.Left;
						frmWork.Top = (this.Height - frmWork.Height)/2 + this.Top;
						if(frmWork.ShowDialog() == DialogResult.OK)
						{
							//OKが押下されたときは、編集結果をお気に入りフォルダワークに反映

							if(bEditFavoriteIconChange || favoriteFolderWork[i].nFavoriteIconType != nEditFavoriteIconType)
							{
								const int nNoChange = 0;
								const int nToUser = 1;
								const int nToStd = 2;
								const int nRemove = 3;
								int nChangeType = nNoChange;
								// Four outcomes: user to user gives nToStd, which keeps the array
								// size and overwrites the slot; user to other gives nRemove; other
								// to user gives nToUser; other to other stays nNoChange.
								if(favoriteFolderWork[i].nFavoriteIconType == 1 )
								{
									if(nEditFavoriteIconType == 1 )
									{
										nChangeType = nToStd;
									}
									else
									{
										nChangeType = nRemove;
									}
								}
								else
								{
									if(nEditFavoriteIconType == 1 )
									{
										nChangeType = nToUser;
									}
								}

								//ユーザアイコンを追加または削除するとき
								
								if(nChangeType != nNoChange)
								{
									//自身の現ユーザアイコンよりも前にある現ユーザアイコン数を調査

									int nPos = 0;
									// nPos counts user-icon favorites before i, which is this
									// favorite's bitmap slot. For example, types [1,0,1] before it
									// give slot 2.
									for(int j=0; j<i; j++)
									{
										if(favoriteFolderWork[j].nFavoriteIconType == 1 )
										{
											nPos ++;
										}
									}
									if(nChangeType == nToUser)
									{
										//最後尾に追加

										int nBmpLen = bitmapFavoriteSmall.Length + 1;
										Array.Resize(ref bitmapFavoriteSmall, nBmpLen);
										Array.Resize(ref bitmapFavoriteLarge, nBmpLen);
										//追加していない旧最後尾から追加したい場所までへ向けてシフトを行う（追加したい場所に格納されている項目を新最後尾へ移動する）

										for(int j=nBmpLen-1; j>nPos; j--)
										{
											bitmapFavoriteSmall[j] = bitmapFavoriteSmall[j-1];
											bitmapFavoriteLarge[j] = bitmapFavoriteLarge[j-1];
										}
									}
									else if(nChangeType == nRemove)
									{
										//指定位置を削除

										for(int j = nPos; j < bitmapFavoriteSmall.Length - 1; j++)
										{
											bitmapFavoriteSmall[j].Dispose();
											bitmapFavoriteSmall[j] = (Bitmap)bitmapFavoriteSmall[j+1].Clone();
											bitmapFavoriteLarge[j].Dispose();
											bitmapFavoriteLarge[j] = (Bitmap)bitmapFavoriteLarge[j+1].Clone();
										}
										int nBmpLen = bitmapFavoriteSmall.Length - 1;
										Array.Resize(ref bitmapFavoriteSmall, nBmpLen);
										Array.Resize(ref bitmapFavoriteLarge, nBmpLen);
										nPos = -1;
									}
									if(nPos >= 0)
									{
										//上書き時にイメージデータを変化させる

										bitmapFavoriteSmall[nPos] = (Bitmap)bitmapEditFavoriteSmall.Clone(); 
										bitmapFavoriteLarge[nPos] = (Bitmap)bitmapEditFavoriteLarge.Clone(); 
										favoriteFolderWork[i].bitmapIconSmall = (Bitmap)bitmapFavoriteSmall[nPos].Clone(); 
										favoriteFolderWork[i].bitmapIconLarge = (Bitmap)bitmapFavoriteLarge[nPos].Clone(); 
									}
								}
							}
							// These fields are copied for every OK, whether or not the icon
							// changed. dtRegistTime is reset to the current time on each edit.
							favoriteFolderWork[i].sFolderPath = sEditFavoriteFolderPath.Trim();
							favoriteFolderWork[i].sFavoriteName = sEditFavoriteName.Trim();
							favoriteFolderWork[i].nFavoriteIconType = nEditFavoriteIconType;
							favoriteFolderWork[i].nFavoriteIconResourceIndex = nEditFavoriteIconResourceIndex;
							favoriteFolderWork[i].sFavoriteIconFilePath = sEditFavoriteIconFilePath;
							favoriteFolderWork[i].nFavoriteIconFileIndex = nEditFavoriteIconFileIndex;
							Array.Resize(ref favoriteFolderWork[i].sProgramPath, sEditFavoriteProgramPath.Length);
							for(int j=0; j<sEditFavoriteProgramPath.Length; j++)
							{
								favoriteFolderWork[i].sProgramPath[j] = sEditFavoriteProgramPath[j];
							}
							favoriteFolderWork[i].dtRegistTime = System.DateTime.Now;

							//リストを更新

							SetFavoriteFolderList();
							lvFavoriteFolderList.Refresh();

							//メニュー状態を更新

							UpdateFavoriteMenu();

							//選択されている項目がリスト外に見えなくなることがあるので位置調整

							lvFavoriteFolderList.Focus();
							// Row i is reselected after the rebuild cleared the selection.
							lvFavoriteFolderList.Items[i].Selected = true;
							btnApply.Enabled = true;
						}
						break;
					}
				}
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：編集ボタンが押された時
		/// 元の名称：btnFavoriteEdit_Click
		/// </summary>
		private void btnFavoriteEdit_Click(System.Object sender, System.EventArgs e)
		{
			// Edits the first selected favorite, as a double-click on the list does.
			try
			{
				//お気に入りフォルダ編集

				EditFavoriteFolder();
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}

		/// <summary>
		/// 和訳：お気に入りフォルダリストがダブルクリックされた時
		/// 元の名称：lvFavoriteFolderList_DoubleClick
		/// </summary>
		private void lvFavoriteFolderList_DoubleClick(System.Object sender, System.EventArgs e)
		{
			try
			{
				//お気に入りフォルダ編集

				EditFavoriteFolder();
			}
			catch(Exception)
			{
				new StackTrace();
			}
		}
		#endregion '"コマンドボタンイベント"
	}
}
