using System;
using System.Windows.Forms;

namespace f_footmark
{
	public class frmUrlRuleEdit : Form
	{
		// issue 7
	}
}
