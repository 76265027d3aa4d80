/*
 * Handles keyboard commands and window dragging for the folder list form. KeyDown handles Enter
 * and the Apps key directly, while KeyUp looks the key and modifiers up in the KeyAssign table and
 * passes the function code to RunFunctionKey. Commands that need the window visible go through
 * OpenAndRun, which opens it first and defers the work with BeginInvoke. Row selection maps a
 * visible row through the sort order into the cached folder list before MoveFolder is called.
 * Dragging applies cursor deltas either to the base window the form is embedded in or to the form
 * itself.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace f_footmark
{
	public partial class frmFolderListParts
	{
		#region キー操作

		/// <summary>
		/// Enter: フォーカス項目のフォルダへ移動 (メニュー「Enter(&O)」からも送られる)
		/// アプリケーションキー: 選択項目の位置に右クリックメニューを表示
		/// </summary>
		private void frmFolderListParts_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// The Apps key only raises bAppButtonMenu here; ShowListMenu sets the same flag
				// before it shows the menu at the list's origin.
				if (e.KeyCode == Keys.Apps)
				{
					bAppButtonMenu = true;
				}
				else if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None && (lstFolderList.Focused || ActiveControl == null))
				{
					// Enter is taken only with no modifiers and only when the list has focus or no
					// control is active, so Enter typed into other controls passes through.
					if (lstFolderList.FocusedItem != null)
					{
						MoveToListRow(lstFolderList.FocusedItem.Index);
					}
					// The key press is suppressed even when no item is focused, so Enter is
					// consumed in both cases.
					e.SuppressKeyPress = true;
				}
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}

		/// <summary>
		/// 機能キー (キーボードフックから WM_KEYUP で転送される、またはフォルダ一覧で押された)
		/// </summary>
		private void frmFolderListParts_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				// 修飾キーは Shift=1 Ctrl=2 Alt=4 (KeyAssign.nKeyModCode)
				int nKeyMod = (e.Shift ? (int)KeyModEnum.Shift : 0) + (e.Control ? (int)KeyModEnum.Ctrl : 0) + (e.Alt ? (int)KeyModEnum.Alt : 0);
				// Modifiers must match exactly: Ctrl+Alt gives 2+4=6, so an entry for Ctrl alone
				// (2) does not fire while Alt is also held.
				for (int i = 0; i < Program.settingData.KeyAssign.Length; i++)
				{
					// Entries with nKeyCode 0 are unassigned and skipped; only the first matching
					// entry runs, after which the key is marked handled.
					if (Program.settingData.KeyAssign[i].nKeyCode != 0 &&
						Program.settingData.KeyAssign[i].nKeyCode == (int)e.KeyCode &&
						Program.settingData.KeyAssign[i].nKeyModCode == nKeyMod)
					{
						RunFunctionKey(Program.settingData.KeyAssign[i].nFunctionCode);
						e.Handled = true;
						break;
					}
				}
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}

		/// <summary>
		/// 機能キーの実行 (Program.FUNC_*)
		/// </summary>
		void RunFunctionKey(int nFunctionCode)
		{
			switch (nFunctionCode)
			{
				case Program.FUNC_WINDOW_TOGGLE:
					MenuCommandProc(Visible ? "閉じる(&C)" : "開く(&O)", "");
					break;
				// Toggle-with-focus closes a visible list, but a hidden one is opened and then
				// activated with focus on the list.
				case Program.FUNC_WINDOW_TOGGLE_FOCUS:
					if (Visible)
					{
						MenuCommandProc("閉じる(&C)", "");
					}
					else
					{
						OpenAndRun(new MethodInvoker(ActivateFolderList));
					}
					break;
				case Program.FUNC_WINDOW_OPEN:
					MenuCommandProc("開く(&O)", "");
					break;
				case Program.FUNC_WINDOW_OPEN_FOCUS:
					OpenAndRun(new MethodInvoker(ActivateFolderList));
					break;
				case Program.FUNC_WINDOW_CLOSE:
					MenuCommandProc("閉じる(&C)", "");
					break;
				case Program.FUNC_SELECT_LIST_NEXT:
				case Program.FUNC_SELECT_LIST_PREV:
					{
						// 未選択なら先頭、範囲外は端で止まる
						int nRow = (lstFolderList.FocusedItem == null) ? -1 : lstFolderList.FocusedItem.Index;
						// With no focused item the row starts at -1, so NEXT gives row 0; PREV
						// gives -2 and is clamped to 0. On an empty list the clamp yields 0, which
						// SelectListRow rejects.
						nRow += (nFunctionCode == Program.FUNC_SELECT_LIST_NEXT) ? 1 : -1;
						SelectListRow(Math.Max(0, Math.Min(nRow, lstFolderList.Items.Count - 1)));
					}
					break;
				case Program.FUNC_FILTER_TOGGLE:
					// フィルタを順に切り替える
					if (toolStripComboFilter.Items.Count > 0)
					{
						// Cycles and wraps: with 3 filters, index 2 goes to 0; an unselected combo
						// (-1) goes to 0.
						toolStripComboFilter.SelectedIndex = (toolStripComboFilter.SelectedIndex + 1) % toolStripComboFilter.Items.Count;
					}
					break;
				case Program.FUNC_SEARCH_BOX:
					OpenAndRun(new MethodInvoker(OpenSearchBox));
					break;
				case Program.FUNC_DIALOG_MENU_OPEN:
					OpenAndRun(new MethodInvoker(ShowListMenu));
					break;
				default:
					// SELECT_LIST_1 to 9 map to rows 0 to 8 by offset; a row past the end is
					// ignored by SelectListRow.
					if (nFunctionCode >= Program.FUNC_SELECT_LIST_1 && nFunctionCode <= Program.FUNC_SELECT_LIST_9)
					{
						SelectListRow(nFunctionCode - Program.FUNC_SELECT_LIST_1);
					}
					break;
			}
		}

		/// <summary>
		/// 一覧を前面にしてフォーカスを移す
		/// </summary>
		void ActivateFolderList()
		{
			Activate();
			lstFolderList.Focus();
		}

		/// <summary>
		/// 検索ボックスを開く
		/// </summary>
		void OpenSearchBox()
		{
			MenuCommandProc("検索(&S)", "");
		}

		/// <summary>
		/// アプリケーションキーと同じく選択項目の位置にメニューを表示
		/// </summary>
		void ShowListMenu()
		{
			if (fContextMenu != null)
			{
				// Rebuilds the Main group of the context menu for this window before it is shown
				// at the list's top-left corner.
				fContextMenu.UpdateContextMenu((int)ContextMenuGroup.Main, Handle);
			}
			bAppButtonMenu = true;
			contextMenuBase.Show(lstFolderList, Point.Empty);
		}

		/// <summary>
		/// 非表示なら開いてから (表示のWM_COMMAND 4100の後に) 処理する
		/// </summary>
		void OpenAndRun(MethodInvoker proc)
		{
			if (Visible)
			{
				proc();
			}
			else
			{
				// When hidden, the open command is sent first and proc is queued on this form's
				// message loop, so it runs after the open has been processed.
				MenuCommandProc("開く(&O)", "");
				BeginInvoke(proc);
			}
		}

		/// <summary>
		/// 一覧のn行目を選択し、クリックと同じく (ダブルクリック移動でなければ) フォルダを移動する
		/// </summary>
		void SelectListRow(int nRow)
		{
			// Out-of-range rows, including any row of an empty list, are ignored.
			if (nRow < 0 || nRow >= lstFolderList.Items.Count)
			{
				return;
			}
			// Clearing first leaves exactly one selected row.
			lstFolderList.SelectedIndices.Clear();
			lstFolderList.Items[nRow].Selected = true;
			lstFolderList.Items[nRow].Focused = true;
			lstFolderList.EnsureVisible(nRow);
			// nSelectPos records the chosen row.
			nSelectPos = nRow;
			// When double-click moving is off, selecting a row also moves the dialog, like a
			// single click.
			if (!Program.settingData.bDClickMove)
			{
				MoveToListRow(nRow);
			}
		}

		/// <summary>
		/// 一覧のn行目のフォルダへダイアログを移動する (降順表示は逆順)
		/// </summary>
		void MoveToListRow(int nRow)
		{
			// Finds this form's manager entry by its handle; nothing happens if there is no entry,
			// no parts form, or no cache position.
			int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
			if (nPos < 0 || frmFolderList.folderListManager[nPos].fFolderListParts == null || nCachePos < 0)
			{
				return;
			}
			frmFolderList.SelectFolderList[] sflData = frmFolderList.cacheFolderList[nCachePos].sflData;
			// In descending order row 0 is the last cache entry: with 5 entries, row 1 maps to
			// index 3.
			int nIndex = bSortAsc ? nRow : sflData.Length - nRow - 1;
			if (nIndex >= 0 && nIndex < sflData.Length)
			{
				// Records whether this form was the active one before the move.
				bFolderListActive = (Form.ActiveForm == this);
				MoveFolder(sflData[nIndex].sFolder.Trim(), frmFolderList.folderListManager[nPos].nProgramType);
			}
		}

		#endregion

		#region ウィンドウのドラッグによる移動

		private void frmFolderListParts_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// ツールバーのボタン上では移動しない
				if (e.Button == MouseButtons.Left && !(sender is ToolStrip && ((ToolStrip)sender).GetItemAt(e.Location) != null))
				{
					// Dragging starts only with the left button and not over a toolbar item; the
					// start point is the screen cursor position.
					bUserFormMove = true;
					pointMousePosInit = Cursor.Position;
				}
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}

		private void frmFolderListParts_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				if (bUserFormMove && (e.Button & MouseButtons.Left) == MouseButtons.Left)
				{
					// Screen coordinates are used because client coordinates shift as the window
					// moves under the cursor.
					Point pointNow = Cursor.Position;
					int nMoveX = pointNow.X - pointMousePosInit.X;
					int nMoveY = pointNow.Y - pointMousePosInit.Y;
					if (nMoveX == 0 && nMoveY == 0)
					{
						return;
					}
					// The origin is reset on each move so only the new delta is applied: moving
					// from (100,100) to (103,98) shifts the window by +3,-2.
					pointMousePosInit = pointNow;
					// ダイアログに結合している場合は親ウィンドウ (ベース) を動かす
					int nPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, Handle);
					clsWinAPI.RECT rect;
					// When embedded in a base window, the base window is moved instead; if its
					// rectangle cannot be read, nothing moves.
					if (nPos >= 0 && frmFolderList.folderListManager[nPos].hFolderListBase != IntPtr.Zero)
					{
						if (clsWinAPI.GetWindowRect(frmFolderList.folderListManager[nPos].hFolderListBase, out rect) != 0)
						{
							// SWP_NOSIZE | SWP_NOZORDER
							clsWinAPI.SetWindowPos(frmFolderList.folderListManager[nPos].hFolderListBase, 0, rect.left + nMoveX, rect.top + nMoveY, 0, 0, 0x0005);
						}
					}
					else
					{
						Location = new Point(Left + nMoveX, Top + nMoveY);
					}
				}
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}

		private void frmFolderListParts_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// Releasing any button ends the drag.
				bUserFormMove = false;
			}
			catch (Exception err)
			{
				StackTrace st = new StackTrace(err, true);
			}
		}

		#endregion
	}
}
