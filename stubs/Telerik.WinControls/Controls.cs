// Stand-in for the Telerik UI library (forms, buttons, check boxes, tab strip, visual elements),
// written from the project's callers alone on plain Windows Forms controls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    public enum GradientStyles { Solid, Linear }

    /// <summary>Appearance of an element; the values are applied where the owning control paints.</summary>
    public class VisualElement
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadForm : Form { }

    public class RadButton : Button { }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    public class StateChangedEventArgs : EventArgs { }

    /// <summary>A check box that also raises ToggleStateChanged whenever Checked changes.</summary>
    public class RadCheckBox : CheckBox
    {
        public event StateChangedEventHandler ToggleStateChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (ToggleStateChanged != null)
                ToggleStateChanged(this, new StateChangedEventArgs());
        }
    }

    public class RadTabStrip : TabControl { }

    /// <summary>A tab page; its content panel is the page itself.</summary>
    public class TabItem : TabPage
    {
        public TabItem() { }
        public TabItem(string text) : base(text) { }
        public Control ContentPanel { get { return this; } }
    }

    /// <summary>The tab shape the theme components create; it has no members.</summary>
    public class TabIEShape { }
}
