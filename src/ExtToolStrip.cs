/*
 * Extends ToolStrip so that, while EnableClickThrough is set, a click on the strip of an inactive
 * window both activates the window and reaches the clicked item, instead of being swallowed by
 * activation.
 */
#region

using System.Windows.Forms;

#endregion

namespace f_footmark
{
    //拡張ツールストリップ
    public class ExtToolStrip : ToolStrip
    {
        private const uint WM_MOUSEACTIVATE = 33; // 0x21

        private const uint MA_ACTIVATE = 1;

        private const uint MA_ACTIVATEANDEAT = 2;

        //機能有効フラグ
        private bool bEnableClickThrough = true;

        public bool EnableClickThrough
        {
            get { return bEnableClickThrough; }
            set { bEnableClickThrough = value; }
        }

        //ウィンドウプロシージャのオーバーライド
        protected override void WndProc(ref Message m)
        {
            // Base runs first so that m.Result already holds the default activation reply to
            // inspect and rewrite.
            base.WndProc(ref m);
            if (bEnableClickThrough && m.Msg == WM_MOUSEACTIVATE)
            {
                if (m.Result == (System.IntPtr) MA_ACTIVATEANDEAT)
                {
                    m.Result = (System.IntPtr) MA_ACTIVATE;
                }
            }
        }
    }
}
