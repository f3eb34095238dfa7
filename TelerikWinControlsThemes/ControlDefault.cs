/*
 * Registers one theme's style definitions so the controls of a Windows Forms application can use
 * them. The registration happens whenever a component instance is created. The component derives
 * from RadThemeComponentBase and adds no fields or state of its own. Its constructor does all the
 * work: it calls ThemeResolutionService.RegisterThemeFromStorage once per style file, always with
 * ThemeStorageType.Resource and a fully qualified resource name. Because the calls sit in the
 * constructor, putting the component on a form or constructing it in code triggers them, and each
 * new instance repeats the whole sequence.
 */
namespace Telerik.WinControls.Themes
{
    /// <summary>
    /// Represents the visual appearance and color scheme of the RadControls using the ControlDefault theme.
    /// </summary>
    [System.ComponentModel.ToolboxItemFilter("System.Windows.Forms")]
    [System.ComponentModel.Description("Enables ControlDefault theme for the controls in your application")]
    public class ControlDefault : RadThemeComponentBase
    {
        /// <summary>
        /// Makes 48 registration calls in a fixed order, with no branches, no return values kept
        /// and no exception handling. The base class constructor runs before this body, as always
        /// in C#. If a call throws, the exception leaves the constructor and the later calls for
        /// that instance never run.
        /// </summary>
        public ControlDefault()
        {
            // Each string is the namespace prefix plus a control-specific XML file name, and it
            // has to match the embedded resource's manifest name. A C# build forms that name from
            // the project's default namespace, the folder path and the file name, so renaming or
            // moving an XML file changes the string needed here.
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ApplicationMenu.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.BreadCrumb.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.Button.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.Calendar.xml");
			// CalendarFastNavigation.xml is a resource of its own, apart from Calendar.xml. Both
			// are registered every time, so a change to calendar styling can involve either file.
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.CalendarFastNavigation.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.Carousel.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.CarouselItem.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.CheckBox.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ComboBox.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.DateTimePicker.xml");
            // This docking group (DockingGuides, DockingQuickNavigator, DockingTitle,
            // DockPresenter, DocumentPresenter) uses the same call form as the lines around it.
            // Only the whitespace differs, which does not affect behavior.
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.DockingGuides.xml");
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.DockingQuickNavigator.xml");
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.DockingTitle.xml");
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.DockPresenter.xml");
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.DocumentPresenter.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.DropDownButton.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.Form.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.Gallery.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.GridButton.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.GridView.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ListBox.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.MaskEditBox.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.Menu.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.MtiTabStrip.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.Panel.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.PanelBar.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ProgressBar.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.RadioButton.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.RepeatButton.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.RibbonBar.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.RibbonForm.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ScreenTip.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ScrollBar.xml");
			// ScrollBarVista.xml and ScrollBar.xml are separate resources, and both are registered
			// unconditionally. Nothing in this constructor chooses between them.
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ScrollBarVista.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ScrollViewer.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.SpinEdit.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.SplitButton.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.StatusStrip.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.TabStrip.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.TextBox.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.TitleBar.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ToggleButton.xml");
			// ToggleButtonRibbon.xml is registered in addition to ToggleButton.xml, not instead of
			// it. Each name is passed to the service unchanged.
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ToggleButtonRibbon.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.ToolStrip.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.TrackBar.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.TreeView.xml");
			ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.WaitingBar.xml");

            // SchedulerNavigator.xml sits apart from the alphabetical run above it. To add styles
            // for another control, add one more call of this same form, with
            // ThemeStorageType.Resource and the resource's full manifest name. The new call then
            // runs on every construction like the others.
            ThemeResolutionService.RegisterThemeFromStorage(ThemeStorageType.Resource, "Telerik.WinControls.Themes.SchedulerNavigator.xml");
        }
    }
}
