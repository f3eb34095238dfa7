/*
 * Builds a form with two grids that a button fills with the same 100 rows: a sequence number and
 * the date that is today plus zero to 99 days. The first grid is bound to a DataTable built on
 * each click. The second grid is filled cell by cell with no binding. After the first click
 * attaches the CellFormatting handler, the first grid shades each date cell that falls on a Sunday
 * with a red gradient.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Themes;

namespace RalleMex
{
    public partial class RadForm1 : Telerik.WinControls.UI.RadForm
    {
        private RadGridView radGridView1;
        private RadButton radButton1;
        private RadGridView radGridView2;
        private VistaTheme vistaTheme1;
        private Office2010Theme office2010Theme1;
        private AquaTheme aquaTheme1;
        private BreezeTheme breezeTheme1;
        private BreezeExtendedTheme breezeExtendedTheme1;
        private DesertTheme desertTheme1;
        private RadTabStrip radTabStrip1;
        private TabItem tabItem1;
        private TabItem tabItem2;
        private TabItem tabItem3;
        private TabItem tabItem4;

        /// <summary>
        /// Holds the designer components; Dispose releases them along with the form.
        /// </summary>
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Managed components are freed only on a true disposing call, and the null check
            // covers a form whose designer created no container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public RadForm1()
        {
            InitializeComponent();
        }

        private void RadForm1_Load(object sender, EventArgs e)
        {
            // Both grids get the same setup: no new-row line, no header or cell context menus, no
            // row header column, and rows 30 pixels tall.
            this.radGridView1.MasterGridViewTemplate.AllowAddNewRow = false;
            this.radGridView1.MasterGridViewTemplate.AllowColumnHeaderContextMenu = false;
            this.radGridView1.MasterGridViewTemplate.AllowCellContextMenu = false;
            this.radGridView1.MasterGridViewTemplate.ShowRowHeaderColumn = false;
            this.radGridView1.GridElement.RowHeight = 30;

            this.radGridView2.MasterGridViewTemplate.AllowAddNewRow = false;
            this.radGridView2.MasterGridViewTemplate.AllowColumnHeaderContextMenu = false;
            this.radGridView2.MasterGridViewTemplate.AllowCellContextMenu = false;
            this.radGridView2.MasterGridViewTemplate.ShowRowHeaderColumn = false;
            this.radGridView2.GridElement.RowHeight = 30;

            this.radGridView1.EnableHotTracking = true;

            this.radGridView1.GridElement.EndUpdate(true);
        }

        private void radButton1_Click(object sender, EventArgs e)
        {
            // Clearing first lets each click restart at row index 0; without it the old rows would
            // remain, and the loop would overwrite them while adding blank ones.
            radGridView2.Rows.Clear();

            DataTable dt = new DataTable();
            dt.Columns.Add("dtXuhao", Type.GetType("System.String"));
            dt.Columns.Add("dtValue", Type.GetType("System.String"));


            // Detached before it is attached, so repeated clicks never stack subscriptions. It stays
            // attached after the click, so the grid runs it whenever it formats a date cell.
            radGridView1.CellFormatting -= this.radGridView1_CellFormatting;
            radGridView1.CellFormatting += new CellFormattingEventHandler(radGridView1_CellFormatting);

            // Example: if today is Wednesday, i = 4 gives a Sunday, so rows 5, 12, 19 and every
            // seventh row after them are shaded.
            for (int i = 0; i < 100; i++)
            {
                DataRow dr = dt.NewRow();
                dr["dtXuhao"] = (i + 1).ToString();
                dr["dtValue"] = DateTime.Now.AddDays(i).ToString();
                dt.Rows.Add(dr);

                // The row is added before it is written, so Rows[i] exists at the next line.
                radGridView2.RowCount = radGridView2.RowCount + 1;
                radGridView2.Rows[i].Cells[0].Value = (i+1).ToString();
                radGridView2.Rows[i].Cells[1].Value = DateTime.Now.AddDays(i).ToString();


            }

            radGridView1.DataSource = dt;


            ConditionalFormattingObject obj3 = new ConditionalFormattingObject("Orange, applied to entire row", ConditionTypes.Equal, "4", "12", false);
            obj3.CellForeColor = Color.FromArgb(219, 251, 91);
            obj3.CellBackColor = Color.FromArgb(255, 209, 140);

            radGridView1.Columns["xuhao"].ConditionalFormattingObjectList.Add(obj3);


        }

        private void radGridView1_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Index 1 is the second column, which holds the dtValue dates once the table is bound.
            if (e.CellElement.ColumnIndex.ToString() == "1")
            {
         
                    // Empty text is skipped because Convert.ToDateTime throws on it.
                    if (e.CellElement.Text != "")
                    {
                        // Parsing uses the current culture, the same one ToString used to write
                        // the date, so the text reads back.
                        DateTime dt = Convert.ToDateTime(e.CellElement.Text);
                        // Enum names do not depend on culture, so this matches on any system.
                        if (dt.DayOfWeek.ToString() == "Sunday")
                        {

                            e.CellElement.DrawFill = true;
                            e.CellElement.GradientStyle = GradientStyles.Linear;
                            e.CellElement.GradientPercentage = 0.45f;
                            e.CellElement.GradientPercentage2 = .53f;
                            // Four colours run from light to deep red, and the two percentages set
                            // where the linear gradient changes between them.
                            e.CellElement.NumberOfColors = 4;
                            e.CellElement.BackColor = Color.FromArgb(253, 141, 142);

                            e.CellElement.BackColor2 = Color.FromArgb(254, 86, 86);
                            e.CellElement.BackColor3 = Color.FromArgb(254, 55, 55);
                            e.CellElement.BackColor4 = Color.FromArgb(254, 31, 32);
                            e.CellElement.BorderGradientStyle = GradientStyles.Solid;
                            e.CellElement.BorderColor = Color.FromArgb(254, 31, 32);

                            // A high ZIndex draws this cell above neighbouring elements that have
                            // lower values.
                            e.CellElement.ZIndex = 100;
 

                        }
                    }
                


            }
       
        }

        /// <summary>
        /// The body is empty, so scrolling triggers no work here.
        /// </summary>
        private void radGridView1_Scroll(object sender, ScrollEventArgs e)
        {
            // The formatting handler stays attached while scrolling, so rows scrolled into view are
            // shaded too.
        }


    }
}
