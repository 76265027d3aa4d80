/*
 * Declares three field-only value types nested in the form, for folder groups, folder list entries
 * and special folders; none has methods or initial values.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Security.Cryptography;

namespace f_footmark
{
	public partial class frmFolderList : System.Windows.Forms.Form
	{
		/// <summary>
		/// Value type: assigning an instance or reading one from a List copies every field, so
		/// edits must be written back to take effect.
		/// </summary>
		public struct SelectFolderGroupList
		{
			public string sGroupHeader;
			public int nFolderGroupType;
			public int nIconIndex;
			public string sBasePathUpper;
			public bool bBaseSubfolder;
			public int nBasePathLen;
			public bool bNoHistory;
			public string sBaseUrl;
			public int nBaseDateType;
			public int nFolderHistoryCount;
		}


		/// <summary>
		/// A default instance has null strings, zero numbers, false flags and DateTime.MinValue in
		/// dtUpdateTime.
		/// </summary>
		public struct SelectFolderList
		{
			public string sFolder;
			public string sItemTitle;
			public int nFolderType;
			public string sProgramPath;
			public DateTime dtUpdateTime;
			public string sUrlString;
			public int nMatchPoint;
			public bool bSearchBoxWord;
			public int nOrder;
			public int nFolderHistoryPos;
			public int nIconIndex;
			public int nIconType;

			public int nFolderGroupIndex;
			public string sFolderUpper;
			public int nFolderLen;
			public string sItemTitleUpper;
			public int nItemTitleLen;
		}

		/// <summary>
		/// Default instances have null path and title strings and an nIconIndex of zero.
		/// </summary>
		public struct SpecialFolderList
		{
			public string sFolderPath;
			public string sDisplayTitle;
			public int nIconIndex;
		}



	}
}
