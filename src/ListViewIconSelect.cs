/*
 * ListView that handles each left-button press with painting suspended by BeginUpdate, marks the
 * whole control for repaint, then resumes drawing; all other window messages go unchanged to
 * ListView.
 */
using System.Windows.Forms;

namespace f_footmark
{
    class ListViewIconSelect : ListView
    {
        private const int WM_LBUTTONDOWN = 0x201;
        protected override void  WndProc(ref Message m)
        {
 	        switch (m.Msg)
            { 
                case WM_LBUTTONDOWN:
                    this.BeginUpdate();
                    base.WndProc(ref m);
                    this.Invalidate();
                    this.EndUpdate();
                    break; 
                default:
                    base.WndProc(ref m);
                    break; 
            }
        }
    }
}
