/*
 * Handles the list-view events of a folder-history list window and rebuilds that list.
 * UpdateFolderList stops both worker threads and resets the list. It then sets the view mode,
 * columns and sort image, and starts UpdateFolderHistoryThread after filling the fields it needs.
 * Column clicks change the sort state, save column widths and call UpdateFolderList again. Clicks
 * map the selected row to an entry of frmFolderList.cacheFolderList[nCachePos], reversing the
 * index when bSortAsc is false, and then either move to that folder or pass it to the dialog
 * through shared memory and SendEnterKey. Mouse moves keep a hovered item and a tooltip; the group
 * tree scrolls the list to a group; the context-menu handler shows one of fContextMenu's menus.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using Microsoft.VisualBasic;

namespace f_footmark
{
    public partial class frmFolderListParts : System.Windows.Forms.Form
    {

        /// <summary>
        /// Finds this window's manager entry by hFolderListParts and does all its work only when
        /// one is found. If none is found, nothing changes and true is still returned. False comes
        /// only from a failed column-header lookup or a caught exception. lstFolderList_ColumnClick
        /// calls this with the manager entry's fFolderListParts handle.
        /// </summary>
        public bool UpdateFolderList(IntPtr hFolderListParts)
        {
            try
            {
                int nFolderListMgrPos;

                // The search is made with the parts-window handle alone, the other two handle
                // arguments being zero; a negative result means no entry matches.
                nFolderListMgrPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, hFolderListParts);
                if ((nFolderListMgrPos >= 0) && (frmFolderList.folderListManager[nFolderListMgrPos].fFolderListParts != null))
                {
                    // Both background threads are stopped and set to null before the list is
                    // emptied and its mode changes. threadFolderList is created again at the end
                    // of this method, and threadCreateThumbIcon is left null here.
                    if (threadCreateThumbIcon != null)
                    {
                        if (threadCreateThumbIcon.IsAlive) { threadCreateThumbIcon.Abort(); }
                    }
                    threadCreateThumbIcon = null;

                    if (threadFolderList != null)
                    {
                        if (threadFolderList.IsAlive) { threadFolderList.Abort(); }
                    }
                    threadFolderList = null;

                    // FullRowSelect is turned off here, and only the Details case turns it back
                    // on. Items.Clear is called only outside virtual mode, because WinForms does
                    // not allow the Items collection of a virtual list to be changed.
                    lstFolderList.FullRowSelect = false;
                    lstFolderList.VirtualListSize = 0;
                    if (lstFolderList.VirtualMode == false) { lstFolderList.Items.Clear(); }
                    lstFolderList.Groups.Clear();

                    // Maps nViewType to a View and a toolbar image. Any value not listed falls to
                    // Details with full-row selection. In the tile case VirtualMode is set to
                    // false before View becomes Tile, because WinForms does not allow Tile view
                    // while the list is in virtual mode.
                    switch (nViewType)
                    {
                        case Program.VIEW_TYPE_ICON:
                            lstFolderList.View = View.LargeIcon;
                            lstFolderList.VirtualMode = true;
                            toolStripView.Image = MainResource.IconViewIcon_16.ToBitmap();
                            break;
                        case Program.VIEW_TYPE_LIST:
                            lstFolderList.View = View.List;
                            lstFolderList.VirtualMode = true;
                            toolStripView.Image = MainResource.IconViewList_16.ToBitmap();
                            break;
                        case Program.VIEW_TYPE_TILE:
                            lstFolderList.VirtualMode = false;
                            lstFolderList.View = View.Tile;
                            toolStripView.Image = MainResource.IconViewTile_16.ToBitmap();
                            break;
                        case Program.VIEW_TYPE_THUMB:
                            lstFolderList.View = View.LargeIcon;
                            lstFolderList.VirtualMode = true;
                            toolStripView.Image = MainResource.IconViewThumb_16.ToBitmap();
                            break;
                        default:
                            lstFolderList.View = View.Details;
                            lstFolderList.VirtualMode = true;
                            lstFolderList.FullRowSelect = true;
                            toolStripView.Image = MainResource.IconViewDetail_16.ToBitmap();
                            break;
                    }
                    // Thumbnail view takes the thumbnail image list as its large images. All other
                    // views take the large icon list, which Tile view also uses for its image
                    // width in the context-menu offsets below.
                    if (nViewType == Program.VIEW_TYPE_THUMB)
                    {
                        lstFolderList.LargeImageList = frmFolderList.imageThumbIcon;
                    }
                    else
                    {
                        lstFolderList.LargeImageList = frmFolderList.imageLargeIcon;
                    }

                    // Sets virtual mode again after the switch. A non-List view becomes
                    // non-virtual when group view is on or the view is Tile, since WinForms shows
                    // no groups in a virtual list. List view is always virtual. Example:
                    // bFolderGroupView true with Details gives non-virtual; the same flag with
                    // List gives virtual, so no groups.
                    lstFolderList.VirtualListSize = 0;
                    if (nViewType != Program.VIEW_TYPE_LIST)
                    {
                        if ((bFolderGroupView) || (nViewType == Program.VIEW_TYPE_TILE))
                        {
                            lstFolderList.VirtualMode = false;
                        }
                        else
                        {
                            lstFolderList.VirtualMode = true;
                        }
                    }
                    else
                    {
                        lstFolderList.VirtualMode = true;
                    }

                    // Columns are fetched and rebuilt when none are loaded yet or the view is
                    // Details. In other views an existing columnHeaderProperty array is kept as it
                    // is and the column headers are left alone.
                    if ((columnHeaderProperty.Length == 0) ||
                        (lstFolderList.View == View.Details))
                    {
                        int nFilterPos;
                        // The filter item comes from the entry's nListFilterPos and nGetUrl, and
                        // GetColumnHeaderProperty fills columnHeaderProperty by reference. When it
                        // fails, the method returns false with the list already emptied and both
                        // threads stopped.
                        nFilterPos = frmFolderList.GetFilterItem(frmFolderList.folderListManager[nFolderListMgrPos].nListFilterPos,
                            frmFolderList.folderListManager[nFolderListMgrPos].nGetUrl);
                        if (!frmFolderList.GetColumnHeaderProperty(
                            nFilterPos,
                            ref columnHeaderProperty))
                        {
                            return false;
                        }

                        // Chooses a fallback sort column. A sort column of -1 with descending
                        // order, or an index past the last column, is moved to the first column
                        // whose nItem is COLUMN_ITEM_ORDER. Example: 4 columns and nSortColumn 6
                        // gives 6 > 3, so the ORDER column is used. A sort column of -1 with
                        // ascending order stays -1, so no column gets a sort image. If no column
                        // is ORDER, the value is kept unchanged.
                        bool bSortPatternUrl = false;
                        if (frmFolderList.folderListManager[nFolderListMgrPos].nSortColumn == -1)
                        {
                            if (!bSortAsc) { bSortPatternUrl = true; }
                        }
                        else if (frmFolderList.folderListManager[nFolderListMgrPos].nSortColumn > (columnHeaderProperty.Length - 1))
                        {
                            bSortPatternUrl = true;
                        }
                        if (bSortPatternUrl)
                        {
                            for (int i = 0; i < columnHeaderProperty.Length; i++)
                            {
                                if (columnHeaderProperty[i].nItem == frmFolderList.COLUMN_ITEM_ORDER)
                                {
                                    frmFolderList.folderListManager[nFolderListMgrPos].nSortColumn = i;
                                    break;
                                }
                            }
                        }

                        // Every column is removed and added again from the properties in order, so
                        // column index i matches columnHeaderProperty[i] everywhere in this file.
                        // Each column is then set up through LVM_SETCOLUMN.
                        this.lstFolderList.Columns.Clear();
                        for (int i = 0; i < columnHeaderProperty.Length; i++)
                        {
                            this.lstFolderList.Columns.Add(columnHeaderProperty[i].sHeaderTitle, columnHeaderProperty[i].nWidth, columnHeaderProperty[i].Align);
                            // The sort column gets an image drawn on the right of its header: the
                            // ascending or descending image index, chosen by bSortAsc. The
                            // alignment flag is set again because fmt replaces the whole format
                            // value.
                            if (i == frmFolderList.folderListManager[nFolderListMgrPos].nSortColumn)
                            {
                                clsWinAPI.LVCOLUMN lvColumn;
                                // The mask limits LVM_SETCOLUMN to fmt and iImage, so the zeroed
                                // text, width, subitem and order fields are not applied to the
                                // column.
                                lvColumn.mask = clsWinAPI.HDI.LVCF_FMT |
                                                clsWinAPI.HDI.LVCF_IMAGE;
                                if (columnHeaderProperty[i].Align == HorizontalAlignment.Left)
                                {
                                    lvColumn.fmt = (int)clsWinAPI.HDF.LVCFMT_IMAGE |
                                                   (int)clsWinAPI.HDF.LVCFMT_BITMAP_ON_RIGHT |
                                                   (int)clsWinAPI.HDF.LVCFMT_LEFT;
                                }
                                else
                                {
                                    lvColumn.fmt = (int)clsWinAPI.HDF.LVCFMT_IMAGE |
                                                   (int)clsWinAPI.HDF.LVCFMT_BITMAP_ON_RIGHT |
                                                   (int)clsWinAPI.HDF.LVCFMT_RIGHT;
                                }
                                if (bSortAsc)
                                {
                                    lvColumn.iImage = frmFolderList.nImageSortAscIndex;
                                }
                                else
                                {
                                    lvColumn.iImage = frmFolderList.nImageSortDescIndex;
                                }
                                lvColumn.pszText = (IntPtr)0;
                                lvColumn.cchTextMax = 0;
                                lvColumn.cx = 0;
                                lvColumn.iSubItem = 0;
                                lvColumn.iOrder = 0;
                                clsWinAPI.SendMessageListView(lstFolderList.Handle,
                                    clsWinAPI.HDM.LVM_SETCOLUMN,
                                    (uint)i,
                                    ref lvColumn);
                            }
                            else
                            {
                                clsWinAPI.LVCOLUMN lvColumn;
                                // Other columns get only LVCF_FMT in the mask, so only their
                                // alignment is set, with no image flag. The iImage value is then
                                // not applied by this message.
                                lvColumn.mask = clsWinAPI.HDI.LVCF_FMT;
                                if (columnHeaderProperty[i].Align == HorizontalAlignment.Left)
                                {
                                    lvColumn.fmt = (int)clsWinAPI.HDF.LVCFMT_LEFT;
                                }
                                else
                                {
                                    lvColumn.fmt = (int)clsWinAPI.HDF.LVCFMT_RIGHT;
                                }
                                lvColumn.iImage = frmFolderList.nImageNull;
                                lvColumn.pszText = (IntPtr)0;
                                lvColumn.cchTextMax = 0;
                                lvColumn.cx = 0;
                                lvColumn.iSubItem = 0;
                                lvColumn.iOrder = 0;
                                clsWinAPI.SendMessageListView(lstFolderList.Handle,
                                    clsWinAPI.HDM.LVM_SETCOLUMN,
                                    (uint)i,
                                    ref lvColumn);
                            }
                        }
                    }

                    if (lstFolderList.VirtualMode == false)
                    {
                        lstFolderList.Items.Clear();
                        if (lstFolderList.Groups.Count > 0) { lstFolderList.Groups.Clear(); }
                    }
                    // The group tree is emptied and the URL rule status label loses its border and
                    // background image, so nothing from the previous listing stays shown while the
                    // thread runs.
                    treeViewGroupList.Nodes.Clear();
                    toolStripUrlRule.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.None;
                    toolStripUrlRule.BackgroundImage = null;

                    // nThreadPos, sThreadSearchWord, nThreadSelectPos and viewThreadSelect are set
                    // before Start, so they hold the manager index, the trimmed search text, the
                    // last selection and the chosen view by the time UpdateFolderHistoryThread
                    // begins.
                    threadFolderList = new Thread(new ThreadStart(UpdateFolderHistoryThread));
                    nThreadPos = nFolderListMgrPos;

                    sThreadSearchWord = toolStripComboSearchWord.Text.Trim();
                    nThreadSelectPos = nSelectPos;
                    viewThreadSelect = lstFolderList.View;
                    threadFolderList.Start();
                }
                return true;
            }
            catch (Exception)
            {
                // Any exception during the rebuild is caught here, and the method returns false.
                StackTrace st = new StackTrace();
                return false;
            }
        }



        /// <summary>
        /// Copies the current Details column widths into Program.settingData, choosing the setting
        /// by each column's nItem. Columns of any other kind are skipped. Nothing is copied unless
        /// the view is Details and the list has at least as many columns as the array. Example:
        /// properties [FOLDER, DATE] store column 0 in nWidthFolder and column 1 in
        /// nWidthUpdateTime. lstFolderList_ColumnClick calls it before UpdateFolderList clears and
        /// re-adds the columns.
        /// </summary>
        public bool UpdateColumnWidth(frmFolderList.ColumnHeaderProperty[] columnHeaderProperty)
        {
            try
            {
                if ((lstFolderList.View == View.Details) &&
                    (lstFolderList.Columns.Count >= columnHeaderProperty.Length))
                {
                    for (int i = 0; i < columnHeaderProperty.Length; i++)
                    {
                        switch (columnHeaderProperty[i].nItem)
                        {
                            case frmFolderList.COLUMN_ITEM_PATH:
                                Program.settingData.nWidthProgramPath = lstFolderList.Columns[i].Width;
                                break;
                            case frmFolderList.COLUMN_ITEM_FOLDER:
                                Program.settingData.nWidthFolder = lstFolderList.Columns[i].Width;
                                break;
                            case frmFolderList.COLUMN_ITEM_DATE:
                                Program.settingData.nWidthUpdateTime = lstFolderList.Columns[i].Width;
                                break;
                            case frmFolderList.COLUMN_ITEM_URL:
                                Program.settingData.nWidthUrlString = lstFolderList.Columns[i].Width;
                                break;
                            case frmFolderList.COLUMN_ITEM_ORDER:
                                Program.settingData.nWidthOrder = lstFolderList.Columns[i].Width;
                                break;
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
                return false;
            }
        }


        /// <summary>
        /// Clicking the current sort column flips bSortAsc. Clicking another column makes it the
        /// sort column with that column's bSortInitAsc direction. Example: column 2 ascending,
        /// click 2 gives descending; click 0 gives column 0 with its initial direction. The
        /// direction is also copied to the entry's fFolderListParts, then widths are saved and the
        /// list is rebuilt.
        /// </summary>
        private void lstFolderList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            try
            {
                int nFolderListMgrPos;

                nFolderListMgrPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
                if ((nFolderListMgrPos >= 0) && (frmFolderList.folderListManager[nFolderListMgrPos].fFolderListParts != null))
                {
                    if (e.Column == frmFolderList.folderListManager[nFolderListMgrPos].nSortColumn)
                    {
                        if (bSortAsc)
                        {
                            bSortAsc = false;
                        }
                        else
                        {
                            bSortAsc = true;
                        }
                    }
                    else
                    {
                        frmFolderList.folderListManager[nFolderListMgrPos].nSortColumn = e.Column;
                        bSortAsc = columnHeaderProperty[e.Column].bSortInitAsc;
                    }
                    frmFolderList.folderListManager[nFolderListMgrPos].fFolderListParts.bSortAsc = bSortAsc;

                    UpdateColumnWidth(columnHeaderProperty);

                    UpdateFolderList(frmFolderList.folderListManager[nFolderListMgrPos].fFolderListParts.Handle);
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        private void lstFolderList_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                int nFolderListMgrPos;

                // The manager entry is looked up by this window's own handle, as in the other list
                // handlers.
                nFolderListMgrPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
                if ((nFolderListMgrPos >= 0) && (frmFolderList.folderListManager[nFolderListMgrPos].fFolderListParts != null))
                {
                    int nProgramType;
                    nProgramType = frmFolderList.folderListManager[nFolderListMgrPos].nProgramType;
                    if (e.Button == MouseButtons.Left)
                    {
                        // Only for these program-type values does a left click also test for a
                        // double click by hand against dtBeforeClick, using the system
                        // double-click time.
                        if ((nProgramType == 20) ||
                            (nProgramType == 30) ||
                            (nProgramType == 40) ||
                            (nProgramType == 41) ||
                            (nProgramType == 42) ||
                            (nProgramType == 43) ||
                            (nProgramType == 44) ||
                            (nProgramType == 50) ||
                            (nProgramType == 60))
                        {
                            DateTime dtClick;
                            dtClick = DateTime.Now;
                            // Example: double-click time 500 ms, the previous click at 0.2 s and
                            // this one at 0.6 s gives 0.6 <= 0.7, so the click goes to
                            // lstFolderList_MouseDoubleClick. The return skips the dtBeforeClick
                            // update below, so the earlier time is kept. A click time earlier than
                            // dtBeforeClick never counts as a double click.
                            if (dtClick.CompareTo(dtBeforeClick) >= 0)
                            {
                                if (DateTime.Now.CompareTo(dtBeforeClick.AddMilliseconds(clsWinAPI.GetDoubleClickTime())) <= 0)
                                {
                                    lstFolderList_MouseDoubleClick(sender, e);
                                    return;
                                }
                            }

                            // When single-click move is off and double-click OK is on, the dialog
                            // is sent FF_GET_FILENAME_TEXT and then the FF_SHARED_MEMORY block is
                            // read.
                            if ((Program.settingData.bDClickMove == false) &&
                                (Program.settingData.bDClickOkBtn == true))
                            {
                                clsWinAPI.SendMessage(frmFolderList.folderListManager[nFolderListMgrPos].hDialog,
                                    frmFolderList.FF_GET_FILENAME_TEXT, 0, 0);

                                string SHARED_MEMORY_FF_NAME = "";
                                if (clsControlSharedMemory.ReadSharedMemory("FF_SHARED_MEMORY", out SHARED_MEMORY_FF_NAME))
                                {
                                    if (SHARED_MEMORY_FF_NAME.Length > 0)
                                    {
                                    }
                                }
                            }
                        }
                    }
                    // Every click that reaches this line, of any button, becomes the reference
                    // time for the next double-click test.
                    dtBeforeClick = DateTime.Now;

                    // With single-click move off, a left click opens the first selected row
                    // through MoveFolder. Rows are shown in reverse cache order when bSortAsc is
                    // false, so the row is mapped back. Example: 10 cached entries, row 2
                    // descending gives 10 - 2 - 1 = 7. bFolderListActive is set before MoveFolder
                    // is called, and the folder text is trimmed.
                    if ((e.Button == MouseButtons.Left) &&
                        (Program.settingData.bDClickMove == false))
                    {
                        if (Program.settingData.bDClickMove == false)
                        {
                            for (int i = 0; i < lstFolderList.Items.Count; i++)
                            {
                                if (lstFolderList.Items[i].Selected)
                                {
                                    int nSelPos = i;
                                    if (bSortAsc == false)
                                    {
                                        nSelPos = frmFolderList.cacheFolderList[this.nCachePos].sflData.Length - i - 1;
                                    }
                                    bFolderListActive = true;
                                    MoveFolder(frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].sFolder.Trim(), frmFolderList.folderListManager[nFolderListMgrPos].nProgramType);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// Acts only on the left button and only on the first selected row. With bDClickMove it
        /// moves to the folder just as a single click does. Otherwise, with bDClickOkBtn, it passes
        /// the folder to the dialog, and only when the dialog returns non-empty file-name text
        /// through shared memory.
        /// </summary>
        private void lstFolderList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                int nFolderListMgrPos;

                nFolderListMgrPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
                if ((nFolderListMgrPos >= 0) &&
                    (frmFolderList.folderListManager[nFolderListMgrPos].fFolderListParts != null) &&
                    (e.Button == MouseButtons.Left))
                {
                    if (Program.settingData.bDClickMove == true)
                    {
                        for (int i = 0; i < lstFolderList.Items.Count; i++)
                        {
                            if (lstFolderList.Items[i].Selected)
                            {
                                int nSelPos = i;
                                if (bSortAsc == false)
                                {
                                    nSelPos = frmFolderList.cacheFolderList[this.nCachePos].sflData.Length - i - 1;
                                }
                                bFolderListActive = true;
                                MoveFolder(frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].sFolder.Trim(), frmFolderList.folderListManager[nFolderListMgrPos].nProgramType);
                                break;
                            }
                        }
                    }
                    else if (Program.settingData.bDClickOkBtn == true)
                    {
                        for (int i = 0; i < lstFolderList.Items.Count; i++)
                        {
                            if (lstFolderList.Items[i].Selected)
                            {
                                string SHARED_MEMORY_FF_NAME = "";
                                // The shared block is first overwritten with an empty string, so a
                                // non-empty read after FF_GET_FILENAME_TEXT comes from this
                                // request and not from text left earlier. If the write fails, the
                                // loop ends without sending anything.
                                if (clsControlSharedMemory.WriteSharedMemory("FF_SHARED_MEMORY", SHARED_MEMORY_FF_NAME) == false)
                                {
                                    break;
                                }

                                clsWinAPI.SendMessage(frmFolderList.folderListManager[nFolderListMgrPos].hDialog,
                                    frmFolderList.FF_GET_FILENAME_TEXT, 0, 0);

                                string SHARED_MEMORY_FF_NAME_TEXT = "";
                                if (clsControlSharedMemory.ReadSharedMemory("FF_SHARED_MEMORY", out SHARED_MEMORY_FF_NAME_TEXT))
                                {
                                    if (SHARED_MEMORY_FF_NAME_TEXT.Length > 0)
                                    {
                                        int nSelPos = i;
                                        if (bSortAsc == false)
                                        {
                                            nSelPos = frmFolderList.cacheFolderList[this.nCachePos].sflData.Length - i - 1;
                                        }
                                        // Before the Enter key is sent, the entry's nDialogStatus
                                        // is set to 1 and dtUpdateTime is put one second before
                                        // now. SendEnterKey gets the dialog handle, the file-name
                                        // control handle and the untrimmed folder string.
                                        frmFolderList.folderListManager[nFolderListMgrPos].nDialogStatus = 1;
                                        frmFolderList.folderListManager[nFolderListMgrPos].dtUpdateTime = DateTime.Now.AddSeconds(-1);

                                        SendEnterKey(frmFolderList.folderListManager[nFolderListMgrPos].hDialog,
                                            frmFolderList.folderListManager[nFolderListMgrPos].hFileName,
                                            frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].sFolder);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// Keeps the hover state, except when Program.nOsVersion is 3. lastListViewItem holds the
        /// hovered item and is reset when the view changes. bRefreshItem is set when nothing was
        /// hovered or the cursor is over a different index. Non-virtual lists change the item's
        /// color and font; virtual lists invalidate the old and new item areas so they are drawn
        /// again.
        /// </summary>
        private void lstFolderList_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (Program.nOsVersion != 3)
                {
                    ListView listView = (ListView)sender;
                    ListViewItem listViewItem = listView.GetItemAt(e.X, e.Y);

                    if (lastViewType != lstFolderList.View)
                    {
                        lastListViewItem = null;
                        lastViewType = lstFolderList.View;
                    }
                    bool bRefreshItem = false;
                    if (lastListViewItem == null)
                    {
                        bRefreshItem = true;
                    }
                    else
                    {
                        if (listViewItem != null)
                        {
                            if (listViewItem.Index != lastListViewItem.Index)
                            {
                                bRefreshItem = true;
                            }
                        }
                    }
                    if (lstFolderList.VirtualMode == false)
                    {
                        // In a grouped non-virtual list, moving between an item and empty space,
                        // in either direction, forces an Update so the list repaints at once.
                        if ((listViewItem == null) && (lastListViewItem != null) ||
                            (listViewItem != null) && (lastListViewItem == null))
                        {
                            if (lstFolderList.Groups.Count > 0) { lstFolderList.Update(); }
                        }
                    }

                    if (bRefreshItem)
                    {
                        if (listViewItem != null)
                        {
                            if (lstFolderList.VirtualMode == false)
                            {
                                if (lastListViewItem == null)
                                {
                                    // ChangeItemColor gets the new index to give the hover font
                                    // and HotTrack color, and the old index to restore the normal
                                    // font and ForeColor; -1 means there is no old item.
                                    lstFolderList.ChangeItemColor(lstFolderList.View, listViewItem.Index, -1, fontHoverItem, SystemColors.HotTrack, fontNormalItem, lstFolderList.ForeColor);
                                }
                                else
                                {
                                    lstFolderList.ChangeItemColor(lstFolderList.View, listViewItem.Index, lastListViewItem.Index, fontHoverItem, SystemColors.HotTrack, fontNormalItem, lstFolderList.ForeColor);
                                }
                                this.Update();
                            }
                            else
                            {
                                if (lastListViewItem != null)
                                {
                                    // In thumbnail and icon views only the label strip under the
                                    // image is invalidated. Example: bounds Y 100 and height 120
                                    // with 96-pixel images give a rectangle at Y 196 with height
                                    // 24.
                                    if ((nViewType == Program.VIEW_TYPE_THUMB) || (nViewType == Program.VIEW_TYPE_ICON))
                                    {
                                        rectReDraw = new Rectangle(lastListViewItem.Bounds.X,
                                            lastListViewItem.Bounds.Y + lastListViewItem.ImageList.ImageSize.Height,
                                            lastListViewItem.Bounds.Width,
                                            lastListViewItem.Bounds.Height - lastListViewItem.ImageList.ImageSize.Height);
                                    }
                                    else
                                    {
                                        rectReDraw = lastListViewItem.Bounds;
                                    }
                                    lstFolderList.Invalidate(rectReDraw, false);
                                }
                                if ((nViewType == Program.VIEW_TYPE_THUMB) || (nViewType == Program.VIEW_TYPE_ICON))
                                {
                                    rectReDraw = new Rectangle(listViewItem.Bounds.X,
                                        listViewItem.Bounds.Y + listViewItem.ImageList.ImageSize.Height,
                                        listViewItem.Bounds.Width,
                                        listViewItem.Bounds.Height - listViewItem.ImageList.ImageSize.Height);
                                }
                                else
                                {
                                    rectReDraw = listViewItem.Bounds;
                                }
                                lstFolderList.Invalidate(rectReDraw, false);
                            }

                            // The tooltip is built only when the hovered index is inside the
                            // cache, and the index is reversed for descending order as in the
                            // click handlers. Entries whose nFolderType is 9 get a single line
                            // with their own label. Others list the folder, the group when its
                            // index is in range, the last-used time, and the URL when one is set.
                            string sToolTipText = "";
                            if ((listViewItem.Index >= 0) &&
                                (listViewItem.Index < frmFolderList.cacheFolderList[this.nCachePos].sflData.Length))
                            {
                                int nSelPos = listViewItem.Index;
                                int nFolderListMgrPos = frmFolderList.SearchFolderListWnd(frmFolderList.folderListManager, IntPtr.Zero, IntPtr.Zero, this.Handle);
                                if ((nFolderListMgrPos >= 0) && (frmFolderList.folderListManager[nFolderListMgrPos].fFolderListParts != null))
                                {
                                    if (bSortAsc == false)
                                    {
                                        nSelPos = frmFolderList.cacheFolderList[this.nCachePos].sflData.Length - listViewItem.Index - 1;
                                    }
                                }

                                if (frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].nFolderType == 9)
                                {
                                    sToolTipText = "お気に入りフォルダ: " + frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].sFolder;
                                }
                                else
                                {
                                    sToolTipText = "フォルダ " + frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].sFolder;
                                    int nGroupPos = frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].nFolderGroupIndex;
                                    // The group line is added only for indexes from 0 to
                                    // sfGroup.Length - 2. Example: with 4 groups, indexes 0 to 2
                                    // get a group line and 3 does not. The group's bNoHistory flag
                                    // adds a note after the header.
                                    if ((nGroupPos >= 0) && (nGroupPos < (frmFolderList.cacheFolderList[this.nCachePos].sfGroup.Length - 1)))
                                    {
                                        sToolTipText += Environment.NewLine + "グループ " + frmFolderList.cacheFolderList[this.nCachePos].sfGroup[nGroupPos].sGroupHeader;
                                        if (frmFolderList.cacheFolderList[this.nCachePos].sfGroup[nGroupPos].bNoHistory) { sToolTipText += " (履歴取得対象外)"; }
                                    }
                                    sToolTipText += Environment.NewLine + "前回使用時間 " + frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].dtUpdateTime.ToString();
                                    if (frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].sUrlString.Length > 0)
                                    {
                                        sToolTipText += Environment.NewLine + "URL " + frmFolderList.cacheFolderList[this.nCachePos].sflData[nSelPos].sUrlString;
                                    }
                                }
                            }
                            if (Program.settingData.bToolTipView)
                            {
                                // A new ToolTip replaces the previous one only when the text has
                                // changed; the previous one is disposed then, and otherwise reused.
                                if (sBeforeToolTipText.CompareTo(sToolTipText) != 0)
                                {
                                    toolTipFolderList.Dispose();
                                    toolTipFolderList = new ToolTip(this.components);
                                }
                                // InitialDelay is 500 ms, and ShowAlways lets the tooltip appear
                                // even when this form is not the active window. The text is kept
                                // in sBeforeToolTipText for the next comparison.
                                toolTipFolderList.InitialDelay = 500;
                                toolTipFolderList.ShowAlways = true;
                                toolTipFolderList.SetToolTip(this.lstFolderList, sToolTipText);
                                sBeforeToolTipText = sToolTipText;
                            }
                            else
                            {
                                toolTipFolderList.SetToolTip(this.lstFolderList, "");
                            }

                            // The hovered item is remembered only when the cursor is over an item.
                            // When it is not, the tooltip is cleared and lastListViewItem is left
                            // unchanged.
                            lastListViewItem = listViewItem;
                        }
                        else
                        {
                            toolTipFolderList.SetToolTip(this.lstFolderList, "");
                        }
                    }
                    else if (listViewItem == null)
                    {
                        // The cursor is over empty space and was not treated as a change. The
                        // tooltip is cleared, the last item is restored (color change or
                        // invalidation, by mode), the hover is reset and the form is updated.
                        toolTipFolderList.SetToolTip(this.lstFolderList, "");
                        if (lstFolderList.VirtualMode == false)
                        {
                            if (lastListViewItem != null)
                            {
                                lstFolderList.ChangeItemColor(lstFolderList.View, -1, lastListViewItem.Index, fontHoverItem, SystemColors.HotTrack, fontNormalItem, lstFolderList.ForeColor);
                            }
                        }
                        else
                        {
                            lstFolderList.Invalidate(lastListViewItem.Bounds, true);
                        }
                        lastListViewItem = null;
                        this.Update();
                    }
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// When the mouse leaves the list, the tooltip is cleared and any hovered item is restored
        /// the same way as in MouseMove. The hover is then reset, so the next MouseMove starts with
        /// no item.
        /// </summary>
        void lstFolderList_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                toolTipFolderList.SetToolTip(this.lstFolderList, "");
                if (lastListViewItem != null)
                {
                    if (lstFolderList.VirtualMode == false)
                    {
                        lstFolderList.ChangeItemColor(lstFolderList.View, -1, lastListViewItem.Index, fontHoverItem, SystemColors.HotTrack, fontNormalItem, lstFolderList.ForeColor);
                    }
                    else
                    {
                        lstFolderList.Invalidate(lastListViewItem.Bounds, true);
                    }
                    lastListViewItem = null;
                    this.Update();
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// When focus leaves the list, fContextMenu is updated with mode 0. Right MouseUp and
        /// selection changes use mode 1.
        /// </summary>
        private void lstFolderList_Leave(object sender, System.EventArgs e)
        {
            try
            {
                if (fContextMenu != null)
                {
                    fContextMenu.UpdateContextMenu(0, this.Handle);
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// Each activation posts WM_COMMAND with id 5010 to this window. PostMessage only queues
        /// the message, so it is handled after this event returns, not during activation.
        /// </summary>
        private void frmFolderListParts_Activated(object sender, System.EventArgs e)
        {
            try
            {
                const Int32 WM_UPDATE_FILTER = 5010;
                clsWinAPI.PostMessage(this.Handle, clsWinAPI.WMessages.WM_COMMAND,
                    WM_UPDATE_FILTER, 0);
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// AfterSelect scrolls when a different tree node is chosen. Clicking the node that is
        /// already selected raises no AfterSelect, so NodeMouseClick below covers that case.
        /// nBeforeSelectGroupList keeps one click from running SelectGroupList through both
        /// handlers.
        /// </summary>
        private void treeViewGroupList_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                if ((treeViewGroupList.SelectedNode != null) && (treeViewGroupList.SelectedNode.Index != nBeforeSelectGroupList))
                {
                    SelectGroupList();
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// Runs SelectGroupList again only when the selected node's index equals the last group
        /// that was handled, so a second click on the same group scrolls to it again.
        /// </summary>
        private void treeViewGroupList_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if ((treeViewGroupList.SelectedNode != null) && (treeViewGroupList.SelectedNode.Index == nBeforeSelectGroupList))
                {
                    SelectGroupList();
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// The tree node index is used as a list group index, so tree nodes must be in the same
        /// order as lstFolderList.Groups. Out-of-range indexes only update nBeforeSelectGroupList.
        /// Group 0 scrolls to the top. A later non-empty group is scrolled to the bottom first,
        /// then EnsureVisible brings its first item in from below the view.
        /// </summary>
        private bool SelectGroupList()
        {
            try
            {
                if (treeViewGroupList.SelectedNode != null)
                {
                    int nSelGr = treeViewGroupList.SelectedNode.Index;
                    if ((nSelGr >= 0) && (nSelGr < lstFolderList.Groups.Count))
                    {
                        SuspendLayout();

                        if (nSelGr == 0)
                        {
                            lstFolderList.EnsureVisible(lstFolderList.Groups[nSelGr].Items[0].Index);
                            clsWinAPI.SendMessage(lstFolderList.Handle, clsWinAPI.WMessages.WM_VSCROLL, 
                                (int)clsWinAPI.WMessages.SB_TOP, IntPtr.Zero);
                        }
                        else if (lstFolderList.Groups[nSelGr].Items.Count > 0)
                        {
                            if ((lstFolderList.Groups.Count > 0) &&
                                (lstFolderList.Groups[lstFolderList.Groups.Count - 1].Items.Count > 0))
                            {
                                lstFolderList.EnsureVisible(lstFolderList.Groups[lstFolderList.Groups.Count-1].Items.Count - 1);
                            }
                            clsWinAPI.SendMessage(lstFolderList.Handle, clsWinAPI.WMessages.WM_VSCROLL, 
                                (int)clsWinAPI.WMessages.SB_BOTTOM, IntPtr.Zero);

                            lstFolderList.EnsureVisible(lstFolderList.Groups[nSelGr].Items[0].Index);
                            Rectangle rectItem = lstFolderList.Groups[nSelGr].Items[0].Bounds;
                            // If the group's first item ends up 0 to 16 pixels from the top of the
                            // client area, one line up is scrolled so the group header above it
                            // can be seen.
                            if (rectItem.Top >= 0)
                            {
                                if (lstFolderList.Groups[nSelGr].Items[0].Bounds.Top <= 16)
                                {
                                    clsWinAPI.SendMessage(lstFolderList.Handle, clsWinAPI.WMessages.WM_VSCROLL, 
                                        (int)clsWinAPI.WMessages.SB_LINEUP, IntPtr.Zero);
                                }
                            }
                        }
                        // The first item of a non-empty group is focused and selected. An empty
                        // group later than group 0 is neither scrolled to nor given a selection.
                        if (lstFolderList.Groups[nSelGr].Items.Count > 0)
                        {
                            lstFolderList.Groups[nSelGr].Items[0].Focused = true;
                            lstFolderList.Groups[nSelGr].Items[0].Selected = true;
                        }
                        ResumeLayout();
                    }
                    nBeforeSelectGroupList = nSelGr;
                }
                return true;
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
                return false;
            }
        }


        /// <summary>
        /// The base menu is always cancelled, and one of fContextMenu's menus is shown in its
        /// place. Nothing is shown when fContextMenu is null. Menus opened from the main or search
        /// tool strip get the main menu. Other sources set nMenuType to 0, 1 or 4 to pick the item,
        /// column or main menu.
        /// </summary>
        private void contextMenuBase_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;

                if (fContextMenu == null)
                {
                    return;
                }

                if (bChildFolderList)
                {
                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                }

                // 表示元のコントロール名 (Mono では右クリック前の Show(lstFolderList, …) で SourceControl が null なので一覧とする)
                string sSourceName = (contextMenuBase.SourceControl != null) ? contextMenuBase.SourceControl.Name : lstFolderList.Name;
                if ((sSourceName.CompareTo(toolStripMain.Name) == 0) ||
                    (sSourceName.CompareTo(toolStripSearch.Name) == 0))
                {
                    fContextMenu.contextMenuMain.Show(Cursor.Position);
                }
                else
                {
                    fContextMenu.nMenuType = 0;

                    // bAppButtonMenu opens the item menu for the first selected row at a point
                    // inside that row. With no selection, the main menu opens at the list window's
                    // top-left screen corner. The flag is cleared afterwards in both cases.
                    if (bAppButtonMenu)
                    {
                        int nSelPos = -1;
                        if (lstFolderList.Items.Count > 0)
                        {
                            for (int i = 0; i < lstFolderList.Items.Count; i++)
                            {
                                if (lstFolderList.Items[i].Selected)
                                {
                                    nSelPos = i;
                                    break;
                                }
                            }
                        }
                        if (nSelPos >= 0)
                        {
                            fContextMenu.nMenuType = 1;
                            lstFolderList.EnsureVisible(nSelPos);
                            int xPos = lstFolderList.Items[nSelPos].Bounds.X;
                            int yPos = lstFolderList.Items[nSelPos].Bounds.Y;
                            // Offsets are in lstFolderList client coordinates, since the menu is
                            // shown relative to the list. Example: Details view, bounds X 0, Y 40,
                            // height 18 gives (8, 49). Thumbnail view uses half of nThumbSize
                            // below the item's top.
                            switch (nViewType)
                            {
                                case Program.VIEW_TYPE_ICON:
                                    xPos += lstFolderList.Items[nSelPos].Bounds.Width / 2;
                                    yPos += 16;
                                    break;
                                case Program.VIEW_TYPE_LIST:
                                case Program.VIEW_TYPE_DETAIL:
                                    xPos += 8;
                                    yPos += lstFolderList.Items[nSelPos].Bounds.Height / 2;
                                    break;
                                case Program.VIEW_TYPE_TILE:
                                    xPos += lstFolderList.LargeImageList.ImageSize.Width / 2;
                                    yPos += lstFolderList.Items[nSelPos].Bounds.Height / 2;
                                    break;
                                case Program.VIEW_TYPE_THUMB:
                                    xPos += lstFolderList.Items[nSelPos].Bounds.Width / 2;
                                    yPos += Program.settingData.nThumbSize / 2;
                                    break;
                            }
                            fContextMenu.contextMenuItem.Show(lstFolderList, xPos, yPos);
                        }
                        else
                        {
                            clsWinAPI.RECT rectWindow = new clsWinAPI.RECT();
                            // GetWindowRect gives screen coordinates and returns non-zero on
                            // success. If it fails, no menu is shown.
                            if (clsWinAPI.GetWindowRect(lstFolderList.Handle, out rectWindow) != 0)
                            {
                                if (bChildFolderList)
                                {
                                    clsWinAPI.SetForegroundWindow(fContextMenu.Handle);
                                }
                                fContextMenu.contextMenuMain.Show(new Point(rectWindow.left, rectWindow.top));
                            }
                        }
                        bAppButtonMenu = false;
                    }
                    else
                    {
                        // For a mouse-opened menu on the list, a point above nColumnHeight in
                        // Details view picks the column menu (type 4). Because type 4 is already
                        // set, the item test cannot override it. A point over an item picks the
                        // item menu (type 1); empty space keeps the main menu.
                        if (sSourceName.CompareTo(lstFolderList.Name) == 0)
                        {
                            Point point = lstFolderList.PointToClient(Cursor.Position);
                            ListViewItem listViewItem = lstFolderList.GetItemAt(point.X, point.Y);
                            if ((nViewType == Program.VIEW_TYPE_DETAIL) &&
                                (point.Y < frmFolderList.nColumnHeight))
                            {
                                fContextMenu.nMenuType = 4;
                            }
                            if ((fContextMenu.nMenuType == 0) &&
                                (listViewItem != null))
                            {
                                fContextMenu.nMenuType = 1;
                            }
                        }
                        if (fContextMenu.nMenuType == 1)
                        {
                            fContextMenu.contextMenuItem.Show(Cursor.Position);
                        }
                        else if (fContextMenu.nMenuType == 4)
                        {
                            fContextMenu.contextMenuColumn.Show(Cursor.Position);
                        }
                        else
                        {
                            fContextMenu.contextMenuMain.Show(Cursor.Position);
                        }
                    }
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// A right button release refreshes fContextMenu with mode 1. A left release stores the
        /// focused item's index in nSelectPos when it is in range, and UpdateFolderList passes that
        /// value to the worker thread as nThreadSelectPos.
        /// </summary>
        void lstFolderList_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (fContextMenu != null)
                    {
                        fContextMenu.UpdateContextMenu(1, this.Handle);
                    }
                }
                else if ((e.Button == MouseButtons.Left) &&
                    (lstFolderList.FocusedItem != null))
                {
                    if ((lstFolderList.FocusedItem.Index >= 0) && (lstFolderList.FocusedItem.Index < lstFolderList.Items.Count))
                    {
                        nSelectPos = lstFolderList.FocusedItem.Index;
                    }
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }


        /// <summary>
        /// Every selection change refreshes fContextMenu with mode 1, the same mode used after a
        /// right button release.
        /// </summary>
        void lstFolderList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (fContextMenu != null)
                {
                    fContextMenu.UpdateContextMenu(1, this.Handle);
                }
            }
            catch (Exception)
            {
                StackTrace st = new StackTrace();
            }
        }
    }
}
