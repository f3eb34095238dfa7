using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Configuration;
using System.Drawing;
using System.Xml.Linq;
using System.Windows.Forms;
using GoodsSystem;

namespace Tests
{
    /// <summary>
    /// Drives the real GoodsSystem Form1 on the test thread. The form is shown without its start-up
    /// routine (Form1_Load reads Versions.xml beside the running exe, which here is the test runner,
    /// and asks the update service); the start test runs the program itself for that part.
    /// </summary>
    static class FormDriver
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The program's settings (GoodsSystem.Properties.Settings.Default, an internal class).</summary>
        public static SettingsBase Settings
        {
            get { return (SettingsBase)typeof(Form1).Assembly.GetType("GoodsSystem.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        public static Form1 Open()
        {
            // 测试进程不读 GoodsSystem.exe.config：服务地址照它填进程序的设置
            foreach (XElement e in XDocument.Load(typeof(Form1).Assembly.Location + ".config").Descendants("setting"))
                Settings[(string)e.Attribute("name")] = e.Element("value").Value;
            Form1 f = new Form1();
            f.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, "Form1_Load");
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>Lets the form work (page loads, worker results) until the condition holds, at most a minute.</summary>
        public static void Pump(Func<bool> until)
        {
            System.Diagnostics.Stopwatch w = System.Diagnostics.Stopwatch.StartNew();
            while (!until() && w.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Xunit.Assert.True(until());
        }

        /// <summary>Opens url in the browser and lets the form work until that page has loaded and the form's own handlers for it have run.</summary>
        public static void Load(WebBrowser browser, string url)
        {
            bool loaded = false;
            WebBrowserDocumentCompletedEventHandler done = (o, e) => loaded = true;
            browser.DocumentCompleted += done;
            try
            {
                browser.Navigate(url);
                Pump(() => loaded);
            }
            finally { browser.DocumentCompleted -= done; }
        }

        public static T Get<T>(this Form1 f, string name)
        {
            return (T)typeof(Form1).GetField(name, Any).GetValue(f);
        }

        public static object Call(this Form1 f, string method, params object[] args)
        {
            return typeof(Form1).GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(f, args);
        }

        public static T Find<T>(this Form1 f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true).Single();
        }

        /// <summary>Goes to the page holding the button, as the user would, and clicks it.</summary>
        public static void Press(this Form1 f, string button)
        {
            Control b = f.Find<Control>(button);
            for (Control c = b; c != null; c = c.Parent)
            {
                if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            }
            Application.DoEvents();
            if (b is skinLibrary.skinImageButton) Raise(b, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            else ((Button)b).PerformClick();
        }

        /// <summary>Raises a control's event through its protected On... method, as a user action would.</summary>
        public static void Raise(object control, string onEvent, EventArgs e)
        {
            control.GetType().GetMethod(onEvent, Any, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Types keys (xdotool key names) into the box. The box gets the focus directly (a click where
        /// another test has just clicked would be taken by Mono for a double click); the pointer rests on
        /// it, so X hands the keys to the form.
        /// </summary>
        public static void Type(TextBox box, string keys)
        {
            box.Focus();
            Point at = box.PointToScreen(new Point(20, 20));
            System.Diagnostics.Process.Start("xdotool", "mousemove " + at.X + " " + at.Y + " key " + keys).WaitForExit();
        }

        /// <summary>Whether the control, drawn as on screen, has a pixel of the colour inside area.</summary>
        public static bool Draws(Control control, Rectangle area, Color color)
        {
            using (Bitmap bmp = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
                return Enumerable.Range(area.X, area.Width).Any(x => Enumerable.Range(area.Y, area.Height).Any(y => bmp.GetPixel(x, y).ToArgb() == color.ToArgb()));
            }
        }

        public static void DoubleClick(DataGridView grid, int row)
        {
            Raise(grid, "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(1, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)));
        }

        /// <summary>
        /// Runs action. Each file dialog it opens gets the next of paths and its Save/Open button;
        /// each message box (Mono's MessageBoxForm: text and buttons read from its fields) is
        /// confirmed with its first button. Returns the message box texts.
        /// A file dialog is first sent to the Personal folder: Mono's dialog opens on its virtual
        /// Desktop when the last folder used is gone, and a Save there never returns. A dialog still
        /// open half a second later is answered again.
        /// </summary>
        public static List<string> Answer(Action action, params string[] paths)
        {
            List<string> said = new List<string>();
            Dictionary<Form, int> seen = new Dictionary<Form, int>();
            int next = 0;
            Timer t = new Timer { Interval = 50 };
            t.Tick += delegate
            {
                Form d = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                int n = 0;
                if (d == null) return;
                seen[d] = n = seen.TryGetValue(d, out n) ? n + 1 : 0;
                FieldInfo text = d.GetType().GetField("msgbox_text", Any);
                if (text == null && n == 1)
                {
                    Control personal = d.Controls.Cast<Control>().Single(c => c.GetType().Name == "PopupButtonPanel").Controls.Cast<Control>().Single(c => c.Text == "Personal");
                    Raise(personal, "OnClick", EventArgs.Empty);
                }
                if (n % 10 != 3) return;
                if (text != null)
                {
                    if (n == 3) said.Add((string)text.GetValue(d));
                    d.BeginInvoke((Action)(() => ((Button[])d.GetType().GetField("buttons", Any).GetValue(d))[0].PerformClick()));
                    return;
                }
                if (n == 3) next++;
                d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = paths[next - 1];
                Button ok = d.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open");
                d.BeginInvoke((Action)(() => ok.PerformClick()));
            };
            t.Start();
            try { action(); }
            finally { t.Dispose(); }
            return said;
        }
    }
}
