/*
 * Declares delegate types for updating the form's UI, as the existing comment says. They have no
 * access modifier, so they are private nested types usable only inside frmFolderListParts. Each
 * signature carries what its update needs, such as a progress value, list positions, a sort
 * direction or a URL rule.
 */
using f_footmark;
using Microsoft.VisualBasic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace f_footmark
{
    public partial class frmFolderListParts : Form
    {
        //UI更新用のデリゲート
        delegate void UpdateProgressBarDelegate(int nValue);
        delegate void ShowPopupMessageDelegate();
        delegate void SelectFolderListItemDelegate(int nFocusPos, bool bSelectItem);
        delegate void SelectFolderListItemVirtualDelegate();
        delegate void RefreshThumbIconDelegate(int nPos, bool bThumbSortAsc);
        /// <summary>
        /// The list position and the thumbnail cache position are passed as separate indexes.
        /// </summary>
        delegate void SetThumbImageIndexDelegate(int nListPos, int nThumbCachePos, bool bThumbSortAsc);
        delegate void SetFolderListVirtualSizeDelegate(int nListCount);
        delegate void SetStatusbarTextDelegate();
        delegate void UpdateContextMenuDelegate();
        delegate void UpdateUrlRuleStatusDelegate(string sUrlRuleName, bool bUrlRule);
    }
}
