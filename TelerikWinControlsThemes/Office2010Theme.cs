/*
 * Provides a toolbox-visible theme component that makes the Office2010 theme available by loading
 * its packaged theme resource through the theme resolution service.
 */
using Telerik.WinControls.UI;
using System.ComponentModel;

namespace Telerik.WinControls.Themes
{
    [ToolboxItemFilter("System.Windows.Forms")]
    [Description("Enables Office2010 theme for the controls in your application")]
    [ToolboxItem(true)]
    public class Office2010Theme : RadThemeComponentBase
    {
        public Office2010Theme()
        {
            // Loading runs at construction, so creating the component is enough to register the
            // theme.
            LoadTheme();
        }

        private void LoadTheme()
        {
            new TabIEShape();
            ThemeResolutionService.LoadPackageResource("Telerik.WinControls.Themes.Office2010.tssp");
        }
    }
}
