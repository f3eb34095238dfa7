using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.Themes;

namespace RalleMex
{
    partial class RadForm1
    {
        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.vistaTheme1 = new VistaTheme();
            this.office2010Theme1 = new Office2010Theme();
            this.aquaTheme1 = new AquaTheme();
            this.breezeTheme1 = new BreezeTheme();
            this.breezeExtendedTheme1 = new BreezeExtendedTheme();
            this.desertTheme1 = new DesertTheme();

            // radGridView1 绑定 radButton1_Click 生成的表（dtXuhao、dtValue），第 1 列为日期
            this.radGridView1 = new RadGridView { Name = "radGridView1", Dock = DockStyle.Fill, AutoGenerateColumns = false };
            this.radGridView1.Columns.Add(new GridViewDataColumn { Name = "xuhao", HeaderText = "xuhao", DataPropertyName = "dtXuhao" });
            this.radGridView1.Columns.Add(new GridViewDataColumn { Name = "dtValue", HeaderText = "dtValue", DataPropertyName = "dtValue", Width = 200 });
            this.radGridView1.Scroll += new ScrollEventHandler(this.radGridView1_Scroll);
            this.radButton1 = new RadButton { Name = "radButton1", Text = "radButton1", Dock = DockStyle.Top, Height = 30 };
            this.radButton1.Click += new EventHandler(this.radButton1_Click);

            // radGridView2 不绑定，逐行写入两列
            this.radGridView2 = new RadGridView { Name = "radGridView2", Dock = DockStyle.Fill };
            this.radGridView2.Columns.Add(new GridViewDataColumn { Name = "column1", HeaderText = "column1" });
            this.radGridView2.Columns.Add(new GridViewDataColumn { Name = "column2", HeaderText = "column2", Width = 200 });

            this.tabItem1 = new TabItem("tabItem1") { Name = "tabItem1" };
            this.tabItem1.Controls.Add(this.radGridView1);
            this.tabItem1.Controls.Add(this.radButton1);
            this.tabItem2 = new TabItem("tabItem2") { Name = "tabItem2" };
            this.tabItem2.Controls.Add(this.radGridView2);
            this.tabItem3 = new TabItem("tabItem3") { Name = "tabItem3" };
            this.tabItem4 = new TabItem("tabItem4") { Name = "tabItem4" };
            this.radTabStrip1 = new RadTabStrip { Name = "radTabStrip1", Dock = DockStyle.Fill };
            this.radTabStrip1.Controls.AddRange(new Control[] { this.tabItem1, this.tabItem2, this.tabItem3, this.tabItem4 });

            this.ClientSize = new Size(600, 450);
            this.Controls.Add(this.radTabStrip1);
            this.Name = "RadForm1";
            this.Text = "RadForm1";
            this.Load += new EventHandler(this.RadForm1_Load);
        }

        #endregion
    }
}
