using System;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace f_footmark
{
	/// <summary>
	/// 厳密に型指定されたリソース クラス (MainResource.resx)
	/// </summary>
	internal class MainResource
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;

		internal MainResource()
		{
		}

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("f_footmark.MainResource", typeof(MainResource).Assembly);
				}
				return resourceMan;
			}
		}

		internal static CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		/// <summary>
		/// アイコン IconClose_16
		/// </summary>
		internal static Icon IconClose_16
		{
			get { return (Icon)ResourceManager.GetObject("IconClose_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconExploler_16
		/// </summary>
		internal static Icon IconExploler_16
		{
			get { return (Icon)ResourceManager.GetObject("IconExploler_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolder2000Yellow
		/// </summary>
		internal static Icon IconFavoriteFolder2000Yellow
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolder2000Yellow", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolder2000Yellow_16
		/// </summary>
		internal static Icon IconFavoriteFolder2000Yellow_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolder2000Yellow_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderBlue
		/// </summary>
		internal static Icon IconFavoriteFolderBlue
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderBlue", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderBlue_16
		/// </summary>
		internal static Icon IconFavoriteFolderBlue_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderBlue_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderCyan
		/// </summary>
		internal static Icon IconFavoriteFolderCyan
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderCyan", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderCyan_16
		/// </summary>
		internal static Icon IconFavoriteFolderCyan_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderCyan_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderGreen
		/// </summary>
		internal static Icon IconFavoriteFolderGreen
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderGreen", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderGreen_16
		/// </summary>
		internal static Icon IconFavoriteFolderGreen_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderGreen_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderMagenta
		/// </summary>
		internal static Icon IconFavoriteFolderMagenta
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderMagenta", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderMagenta_16
		/// </summary>
		internal static Icon IconFavoriteFolderMagenta_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderMagenta_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderPurple
		/// </summary>
		internal static Icon IconFavoriteFolderPurple
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderPurple", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderPurple_16
		/// </summary>
		internal static Icon IconFavoriteFolderPurple_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderPurple_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderRed
		/// </summary>
		internal static Icon IconFavoriteFolderRed
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderRed", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderRed_16
		/// </summary>
		internal static Icon IconFavoriteFolderRed_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderRed_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderWhite
		/// </summary>
		internal static Icon IconFavoriteFolderWhite
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderWhite", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderWhite_16
		/// </summary>
		internal static Icon IconFavoriteFolderWhite_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderWhite_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderYellow
		/// </summary>
		internal static Icon IconFavoriteFolderYellow
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderYellow", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFavoriteFolderYellow_16
		/// </summary>
		internal static Icon IconFavoriteFolderYellow_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFavoriteFolderYellow_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFilter_16
		/// </summary>
		internal static Icon IconFilter_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFilter_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderBlue
		/// </summary>
		internal static Icon IconFolderBlue
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderBlue", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderBlue_16
		/// </summary>
		internal static Icon IconFolderBlue_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderBlue_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderCyan
		/// </summary>
		internal static Icon IconFolderCyan
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderCyan", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderCyan_16
		/// </summary>
		internal static Icon IconFolderCyan_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderCyan_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderGreen
		/// </summary>
		internal static Icon IconFolderGreen
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderGreen", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderGreen_16
		/// </summary>
		internal static Icon IconFolderGreen_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderGreen_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderMagenta
		/// </summary>
		internal static Icon IconFolderMagenta
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderMagenta", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderMagenta_16
		/// </summary>
		internal static Icon IconFolderMagenta_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderMagenta_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderPurple
		/// </summary>
		internal static Icon IconFolderPurple
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderPurple", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderPurple_16
		/// </summary>
		internal static Icon IconFolderPurple_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderPurple_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderRed
		/// </summary>
		internal static Icon IconFolderRed
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderRed", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderRed_16
		/// </summary>
		internal static Icon IconFolderRed_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderRed_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderWhite
		/// </summary>
		internal static Icon IconFolderWhite
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderWhite", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderWhite_16
		/// </summary>
		internal static Icon IconFolderWhite_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderWhite_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderYellow
		/// </summary>
		internal static Icon IconFolderYellow
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderYellow", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconFolderYellow_16
		/// </summary>
		internal static Icon IconFolderYellow_16
		{
			get { return (Icon)ResourceManager.GetObject("IconFolderYellow_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconGroupView_16
		/// </summary>
		internal static Icon IconGroupView_16
		{
			get { return (Icon)ResourceManager.GetObject("IconGroupView_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconHelp_16
		/// </summary>
		internal static Icon IconHelp_16
		{
			get { return (Icon)ResourceManager.GetObject("IconHelp_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconHistoryDelete_16
		/// </summary>
		internal static Icon IconHistoryDelete_16
		{
			get { return (Icon)ResourceManager.GetObject("IconHistoryDelete_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconInfo_16
		/// </summary>
		internal static Icon IconInfo_16
		{
			get { return (Icon)ResourceManager.GetObject("IconInfo_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconLastUse_16
		/// </summary>
		internal static Icon IconLastUse_16
		{
			get { return (Icon)ResourceManager.GetObject("IconLastUse_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconNone
		/// </summary>
		internal static Icon IconNone
		{
			get { return (Icon)ResourceManager.GetObject("IconNone", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconPathCopy_16
		/// </summary>
		internal static Icon IconPathCopy_16
		{
			get { return (Icon)ResourceManager.GetObject("IconPathCopy_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconReload_16
		/// </summary>
		internal static Icon IconReload_16
		{
			get { return (Icon)ResourceManager.GetObject("IconReload_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconSearch_16
		/// </summary>
		internal static Icon IconSearch_16
		{
			get { return (Icon)ResourceManager.GetObject("IconSearch_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconSearch_Arrow
		/// </summary>
		internal static Icon IconSearch_Arrow
		{
			get { return (Icon)ResourceManager.GetObject("IconSearch_Arrow", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconSelectCursor
		/// </summary>
		internal static Icon IconSelectCursor
		{
			get { return (Icon)ResourceManager.GetObject("IconSelectCursor", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconSetting_16
		/// </summary>
		internal static Icon IconSetting_16
		{
			get { return (Icon)ResourceManager.GetObject("IconSetting_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconSort_16
		/// </summary>
		internal static Icon IconSort_16
		{
			get { return (Icon)ResourceManager.GetObject("IconSort_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray
		/// </summary>
		internal static Icon IconTaskTray
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray2000
		/// </summary>
		internal static Icon IconTaskTray2000
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray2000", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray2000Walk1
		/// </summary>
		internal static Icon IconTaskTray2000Walk1
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray2000Walk1", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray2000Walk2
		/// </summary>
		internal static Icon IconTaskTray2000Walk2
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray2000Walk2", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray2000Walk3
		/// </summary>
		internal static Icon IconTaskTray2000Walk3
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray2000Walk3", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray2000Walk4
		/// </summary>
		internal static Icon IconTaskTray2000Walk4
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray2000Walk4", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray2000Walk5
		/// </summary>
		internal static Icon IconTaskTray2000Walk5
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray2000Walk5", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTray2000Walk6
		/// </summary>
		internal static Icon IconTaskTray2000Walk6
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTray2000Walk6", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTrayWalk1
		/// </summary>
		internal static Icon IconTaskTrayWalk1
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTrayWalk1", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTrayWalk2
		/// </summary>
		internal static Icon IconTaskTrayWalk2
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTrayWalk2", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTrayWalk3
		/// </summary>
		internal static Icon IconTaskTrayWalk3
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTrayWalk3", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTrayWalk4
		/// </summary>
		internal static Icon IconTaskTrayWalk4
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTrayWalk4", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTrayWalk5
		/// </summary>
		internal static Icon IconTaskTrayWalk5
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTrayWalk5", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTaskTrayWalk6
		/// </summary>
		internal static Icon IconTaskTrayWalk6
		{
			get { return (Icon)ResourceManager.GetObject("IconTaskTrayWalk6", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconTitle_16
		/// </summary>
		internal static Icon IconTitle_16
		{
			get { return (Icon)ResourceManager.GetObject("IconTitle_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconUrlCheck_16
		/// </summary>
		internal static Icon IconUrlCheck_16
		{
			get { return (Icon)ResourceManager.GetObject("IconUrlCheck_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconUrlRuleOff
		/// </summary>
		internal static Icon IconUrlRuleOff
		{
			get { return (Icon)ResourceManager.GetObject("IconUrlRuleOff", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconUrlRuleOn
		/// </summary>
		internal static Icon IconUrlRuleOn
		{
			get { return (Icon)ResourceManager.GetObject("IconUrlRuleOn", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconViewDetail_16
		/// </summary>
		internal static Icon IconViewDetail_16
		{
			get { return (Icon)ResourceManager.GetObject("IconViewDetail_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconViewIcon_16
		/// </summary>
		internal static Icon IconViewIcon_16
		{
			get { return (Icon)ResourceManager.GetObject("IconViewIcon_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconViewList_16
		/// </summary>
		internal static Icon IconViewList_16
		{
			get { return (Icon)ResourceManager.GetObject("IconViewList_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconViewThumb_16
		/// </summary>
		internal static Icon IconViewThumb_16
		{
			get { return (Icon)ResourceManager.GetObject("IconViewThumb_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン IconViewTile_16
		/// </summary>
		internal static Icon IconViewTile_16
		{
			get { return (Icon)ResourceManager.GetObject("IconViewTile_16", resourceCulture); }
		}

		/// <summary>
		/// アイコン NoIcon
		/// </summary>
		internal static Icon NoIcon
		{
			get { return (Icon)ResourceManager.GetObject("NoIcon", resourceCulture); }
		}

		/// <summary>
		/// アイコン SortGlyphAsc
		/// </summary>
		internal static Icon SortGlyphAsc
		{
			get { return (Icon)ResourceManager.GetObject("SortGlyphAsc", resourceCulture); }
		}

		/// <summary>
		/// アイコン SortGlyphDesc
		/// </summary>
		internal static Icon SortGlyphDesc
		{
			get { return (Icon)ResourceManager.GetObject("SortGlyphDesc", resourceCulture); }
		}

		/// <summary>
		/// アイコン f_footmark
		/// </summary>
		internal static Icon f_footmark
		{
			get { return (Icon)ResourceManager.GetObject("f_footmark", resourceCulture); }
		}
	}
}
