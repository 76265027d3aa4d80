/*
 * Extends ListView so that recoloring the selected item and the previously selected item repaints
 * only their text areas. ChangeItemColor applies the new fonts and colors and records each item's
 * bounds, minus the icon strip, in two fields. The next WM_PAINT that WndProc sees consumes those
 * rectangles, validates the control and invalidates just them before the base class paints.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace f_footmark
{
    public class ListView2 : ListView
    {
        private const int WM_PAINT = 0xF;

        /// <summary>
        /// Pending repaint areas shared between ChangeItemColor and WndProc; Rectangle.Empty means
        /// nothing is pending.
        /// </summary>
        private Rectangle rectChangedBounds = Rectangle.Empty;
        private Rectangle rectBeforeChangedBounds = Rectangle.Empty;

        public void ChangeItemColor
            (View viewStatus, int nItemIndex, int nBeforeItemIndex, Font fontChange, Color colorText, Font fontBefore,
             Color colorBefore)
        {
            try
            {
                int nIconWidth = 0;
                int nIconHeight = 0;

                // The icon size is read from whichever index is valid, preferring the new one, and
                // the same trim is applied to both items; if neither index is valid, both sizes
                // stay zero.
                int nIndex = -1;
                if (nItemIndex >= 0 && nItemIndex < this.Items.Count)
                {
                    nIndex = nItemIndex;
                }
                else if (nBeforeItemIndex >= 0 && nBeforeItemIndex < this.Items.Count)
                {
                    nIndex = nBeforeItemIndex;
                }
                if (nIndex >= 0 && nIndex < this.Items.Count)
                {
                    // Icon views put the image above the label, so its height is trimmed from the
                    // top; other views put it at the left, so its width is trimmed instead.
                    switch (viewStatus)
                    {
                        case View.SmallIcon:
                        case View.LargeIcon:
                            nIconHeight = this.Items[nIndex].ImageList.ImageSize.Height;
                            break;
                        default:
                            nIconWidth = this.Items[nIndex].ImageList.ImageSize.Width;
                            break;
                    }
                }
                // Cleared first so that an invalid index leaves no stale area from an earlier
                // call.
                rectChangedBounds = Rectangle.Empty;
                rectBeforeChangedBounds = Rectangle.Empty;

                // 選択した項目
                if (nItemIndex >= 0 && nItemIndex < this.Items.Count)
                {
                    // Example: Details view with 16-pixel icons turns Bounds (0, 40, 200, 17) into
                    // (16, 40, 184, 17).
                    rectChangedBounds = this.Items[nItemIndex].Bounds;
                    rectChangedBounds.X = rectChangedBounds.X + nIconWidth;
                    rectChangedBounds.Width = rectChangedBounds.Width - nIconWidth;
                    rectChangedBounds.Y = rectChangedBounds.Y + nIconHeight;
                    rectChangedBounds.Height = rectChangedBounds.Height - nIconHeight;

                    this.Items[nItemIndex].ForeColor = colorText;
                    this.Items[nItemIndex].Font = fontChange;
                }

                // 選択が解除された項目
                if (nBeforeItemIndex >= 0 && nBeforeItemIndex < this.Items.Count)
                {
                    rectBeforeChangedBounds = this.Items[nBeforeItemIndex].Bounds;
                    rectBeforeChangedBounds.X = rectBeforeChangedBounds.X + nIconWidth;
                    rectBeforeChangedBounds.Width = rectBeforeChangedBounds.Width - nIconWidth;
                    rectBeforeChangedBounds.Y = rectBeforeChangedBounds.Y + nIconHeight;
                    rectBeforeChangedBounds.Height = rectBeforeChangedBounds.Height - nIconHeight;

                    this.Items[nBeforeItemIndex].ForeColor = colorBefore;
                    this.Items[nBeforeItemIndex].Font = fontBefore;
                }
            }
            catch (Exception)
            {
                // Any failure, such as an item with no ImageList, is swallowed and the method just
                // returns, possibly after recoloring only some items.
                new StackTrace();
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                if (m.Msg == WM_PAINT)
                {
                    if (rectChangedBounds != Rectangle.Empty || rectBeforeChangedBounds != Rectangle.Empty)
                    {
                        // Copies are taken and the fields cleared before invalidating, because
                        // each Invalidate leads to another WM_PAINT, which must find nothing
                        // pending and go straight to the base class.
                        var rect = rectChangedBounds;
                        var rectBefore = rectBeforeChangedBounds;

                        rectChangedBounds = Rectangle.Empty;
                        rectBeforeChangedBounds = Rectangle.Empty;

                        // 背景消去
                        clsWinAPI.ValidateRect(this.Handle, System.IntPtr.Zero);

                        // Only the recorded areas are marked dirty again, so the base paint below
                        // redraws just the two items' text rather than the whole list.
                        if (rect != Rectangle.Empty)
                        {
                            this.Invalidate(rect);
                        }
                        if (rectBefore != Rectangle.Empty)
                        {
                            this.Invalidate(rectBefore);
                        }
                    }
                }
                base.WndProc(ref m);
            }
            catch (Exception)
            {
                new StackTrace();
            }
        }
    }
}
