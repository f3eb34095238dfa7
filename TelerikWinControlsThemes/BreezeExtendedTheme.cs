/*
 * Constructing this component loads the BreezeExtended theme package embedded in its own assembly
 * into the shared theme registry.
 */
using System.ComponentModel;

namespace Telerik.WinControls.Themes
{
	[ToolboxItemFilter("System.Windows.Forms")]
	[Description("Enables BreezeExtended theme for the controls in your application")]
	[ToolboxItem(true)]
	public class BreezeExtendedTheme : RadThemeComponentBase
	{
		public BreezeExtendedTheme()
		{
			new Telerik.WinControls.UI.TabIEShape();
			// The service reads from the calling assembly's resources, so this call must stay in
			// this assembly; a missing resource registers nothing.
			ThemeResolutionService.LoadPackageResource("Telerik.WinControls.Themes.BreezeExtended.tssp");
		}
	}
}
