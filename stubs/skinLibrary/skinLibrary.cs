// Stand-in for the third-party skin control set "skinLibrary": plain Windows Forms controls
// carrying only the members GoodsSystem calls (written from its callers alone).
using System.Drawing;
using System.Windows.Forms;

namespace skinLibrary
{
    /// <summary>窗体基类</summary>
    public class skinBaseForm : Form
    {
    }

    /// <summary>按钮</summary>
    public class skinButton : Button
    {
    }

    /// <summary>图片按钮（侧边菜单），Selected 时高亮</summary>
    public class skinImageButton : Button
    {
        private bool selected;
        public bool Selected
        {
            get { return selected; }
            set { selected = value; BackColor = value ? SystemColors.Highlight : SystemColors.Control; ForeColor = value ? SystemColors.HighlightText : SystemColors.ControlText; }
        }
    }

    /// <summary>包着一个 DataGridView 的表格控件，行数由 RowCount 设定；与 DataGridView 一样末尾有新行占位，RowCount 连它计</summary>
    public class skinDataGridView : UserControl
    {
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
        public skinDataGridView() { Controls.Add(grid); }
        public DataGridView DataGrid { get { return grid; } }
        public int RowCount { get { return grid.RowCount; } set { grid.RowCount = value; } }
    }
}
