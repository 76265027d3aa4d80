using System.Windows.Forms;
using Microsoft.Win32;

namespace f_footmark
{
    public partial class frmFolderGroupEdit : Form
    {

    }
}
