extern alias RM;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RM::RalleMex;
using Telerik.WinControls.UI;
using Xunit;

namespace Tests
{
    public class RadForm1Tests
    {
        private static object Field(RadForm1 form, string name)
        {
            return typeof(RadForm1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // 点 radButton1：两个表各填 100 个日期，表格绘制时 radGridView1 日期列的星期日单元格着色，平日不着色；
        // 序号为 "4" 的单元格照列 xuhao 的条件格式着底色与字色
        [Fact]
        public void ButtonFillsBothGridsAndGridShadesSundaysAndRowFour()
        {
            using (var form = new RadForm1())
            {
                form.Show();
                Application.DoEvents();
                var grid1 = (RadGridView)Field(form, "radGridView1");
                var grid2 = (RadGridView)Field(form, "radGridView2");

                ((RadButton)Field(form, "radButton1")).PerformClick();
                Application.DoEvents();

                Assert.Equal(100, grid1.Rows.Count);
                Assert.Equal(100, grid2.Rows.Count);
                int sunday = 0;
                while (Convert.ToDateTime(grid1.Rows[sunday].Cells[1].Value).DayOfWeek != DayOfWeek.Sunday)
                    sunday++;
                using (var bmp = new Bitmap(grid1.Width, grid1.Height))
                {
                    grid1.DrawToBitmap(bmp, new Rectangle(0, 0, grid1.Width, grid1.Height));
                    Rectangle shaded = grid1.GetCellDisplayRectangle(1, sunday, false);
                    Rectangle plain = grid1.GetCellDisplayRectangle(1, sunday + 1, false);
                    Assert.Equal(Color.FromArgb(253, 141, 142).ToArgb(), bmp.GetPixel(shaded.X + 3, shaded.Y + 3).ToArgb());
                    Assert.Equal(grid1.DefaultCellStyle.BackColor.ToArgb(), bmp.GetPixel(plain.X + 3, plain.Y + 3).ToArgb());
                    Rectangle four = grid1.GetCellDisplayRectangle(0, 3, false);
                    Assert.Equal("4", grid1.Rows[3].Cells[0].Value);
                    Assert.Equal(Color.FromArgb(255, 209, 140).ToArgb(), bmp.GetPixel(four.X + 3, four.Y + 3).ToArgb());
                    Assert.True(FormDriver.Draws(grid1, four, Color.FromArgb(219, 251, 91)));
                }
            }
        }
    }
}
