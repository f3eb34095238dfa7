extern alias GS;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace RalleMex
{
    partial class Form1
    {
        private IContainer components = null;

        private RadGridView dtZTC, dvMofang, dtTaoCi, dvYzs, dataGvTaobao, dataGVbaidu, dataGVSouGou, dataGVSOso, datagvResult;
        private RadButton btnZTC_TQ, btnMfBzb, btnMfZyb, btnZTC_DCXZ, btnZTC_GJC, btnZTC_XZGJC, btnZtcSX, btnZtcQk;
        private RadButton btnCxMofang, btnSxMf, btnMfDc, btnMfDcXz, btnMfDcGJC, btnMfDcXzGJC, btnMfQk;
        private RadButton btnCx, txtDr, btnSxTc, btnDc, btnDcXz, btnDcGJZ, btnDcXZGJZ, btnTcQk;
        private RadButton btnYzsCx, skinButton1, btnYzsDC, btnYzsDCXz, btnYzsDcGjc, btnYzsDcXzGjc, btnYzsQk;
        private RadButton btnExtract, btnCancle, btnExport, btnExportAdd, btnzuci, btnEx, btnZhQk;
        private RadButton btnSxDR, btnImport, btnClearRepeat, btnClearAll, btnNoising, btnSxQk, btnDaoChu;
        private RadCheckBox ckZtcQX, ckMfQx, ckTcQx, ckYzsQx, ckTandF, taobaoCk, baiduCk, sougouCk, sosoCk;
        private ComboBox comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, cbMoFang, ComTaoci, drpYjs, fLm, sLm;
        private TextBox txt1, txt2, txt3, txt4, txt5, txt6, txt7, txt8, txtGjc, txtYzsGjc, txtSearch, txtNosingKey, txtNoising;
        private RichTextBox rtbZTC;
        private RadTabStrip radTabStrip1;
        private TabItem tabItem5;
        private WebBrowser loginweb, loginMfWeb, webBrowser1, webBrowser2;
        private SaveFileDialog sd;
        private BackgroundWorker backgroundWorker1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new Container();
            this.sd = new SaveFileDialog();
            this.backgroundWorker1 = new BackgroundWorker();
            this.radTabStrip1 = new RadTabStrip { Dock = DockStyle.Fill };

            // 结果表：数据列在前（按绑定表的列序），勾选列（写入 "True"/"False"）在后；绑定的表保留末尾新行
            this.dtZTC = Grid(true, "ZtcXh:ZtcXh:序列,ZtcXGC:ZtcXGC:相关词,ZtcSSL:ZtcSSL:搜索量,ZTCSc:ZTCSc:市场平均价,ZtcJq:ZtcJq:逐鹿推荐指数,ZtcXZ::选择");
            this.dvMofang = Grid(true, "Mf_ID:Mf_ID:序列,mfGjc:Mf_GJC:关键词,mfRs:Mf_SsRs:搜索人数,mfScs:Mf_SsCs:搜索次数,mfDjcs:Mf_DjTimes:点击次数,mfScdj:Mf_SCDJTimes:商城点击占比(%),"
                + "mfDjl:Mf_Djl:点击率(%),mfCj:Mf_Cjs:成交笔数,mfZhl:Mf_ZHL:转化率(%),mfZtc:Mf_ZTC:直通车,Mf_Jq:Mf_Jq:逐鹿推荐指数,mfQx::选择");
            this.dtTaoCi = Grid(true, "Goods_ID:Goods_ID:序列,gjc:Goods_GJC:关键词,sscs:Goods_SsTimes:搜索次数,zb:Goods_ZB:占比(%),djcs:Goods_DjTimes:点击次数,scdj:Goods_SCDJTimes:商城点击比(%),"
                + "ssrs:Goods_SSPeoples:搜索人数,djl:Goods_DJL:点击率(%),dqbbs:Goods_BBCounts:当前宝贝数,djll:Goods_ZHL:转化率,ztc:Goods_ZTC:直通车,Goods_Jq:Goods_Jq:逐鹿推荐指数,Change::选择");
            this.dvYzs = Grid(true, "Yzs_ID:Yzs_ID:序列,yzsGjc:Yzs_GJC:关键词,yzsSsl:Yzs_SsTimes:搜索量,yzsBbsl:Yzs_BBCounts:宝贝数量,yzsZhl:Yzs_ZHL:转化率(%),zysZtc:Yzs_ZTC:直通车,yzsJq:Yzs_Jq:逐鹿推荐指数,yzsQx::选择");
            // 逐行经 RowCount 追加的表：不带新行
            this.dataGvTaobao = Grid(false, "tbGjc::关键词,tbLj::链接");
            this.dataGVbaidu = Grid(false, "bdGjc::关键词,bdLj::链接");
            this.dataGVSouGou = Grid(false, "sgGjc::关键词,sgLj::链接");
            this.dataGVSOso = Grid(false, "ssGjc::关键词,ssLj::链接");
            this.datagvResult = Grid(false, "zcXh::序号,zcGjc::关键词");

            // 直通车
            Page("直通车", this.dtZTC, 66,
                this.rtbZTC = new RichTextBox { Width = 220, Height = 56 }, this.btnZTC_TQ = Button("查  询", this.btnZTC_TQ_Click),
                L("筛选"), this.comboBox2 = Combo("搜索量", "平均出价"), this.txt1 = Box(60), L("-"), this.txt2 = Box(60),
                this.btnZtcSX = Button("筛选", this.btnZtcSX_Click), this.ckZtcQX = Check("全选"),
                this.btnZTC_DCXZ = Button("导出选中", this.btnZTC_DCXZ_Click), this.btnZTC_GJC = Button("导出关键词", this.btnZTC_GJC_Click),
                this.btnZTC_XZGJC = Button("导出选中关键词", this.btnZTC_XZGJC_Click), this.btnZtcQk = Button("清空", this.btnZtcQk_Click));
            // 数据魔方
            Page("数据魔方", this.dvMofang, 66,
                L("类目"), this.fLm = Combo(), this.sLm = Combo(), L("时间"), this.cbMoFang = Combo("昨天", "最近7天"),
                this.btnCxMofang = Button("查  询", this.btnCxMofang_Click),
                L("筛选"), this.comboBox3 = Combo("搜索量", "直通车", "转化率"), this.txt3 = Box(60), L("-"), this.txt4 = Box(60),
                this.btnSxMf = Button("筛选", this.btnSxMf_Click), this.ckMfQx = Check("全选"),
                this.btnMfDc = Button("导出全部", this.btnMfDc_Click), this.btnMfDcXz = Button("导出选中", this.btnMfDcXz_Click),
                this.btnMfDcGJC = Button("导出关键词", this.btnMfDcGJC_Click), this.btnMfDcXzGJC = Button("导出选中关键词", this.btnMfDcXzGJC_Click),
                this.btnMfQk = Button("清空", this.btnMfQk_Click));
            // 淘词
            Page("淘词", this.dtTaoCi, 66,
                L("关键词"), this.txtGjc = Box(160), L("时间"), this.ComTaoci = Combo("昨天", "最近7天"),
                this.btnCx = Button("查  询", this.btnCx_Click), this.txtDr = Button("导入Excel", this.txtDr_Click),
                L("筛选"), this.comboBox4 = Combo("搜索量", "直通车", "转化率"), this.txt5 = Box(60), L("-"), this.txt6 = Box(60),
                this.btnSxTc = Button("筛选", this.btnSxTc_Click), this.ckTcQx = Check("全选"),
                this.btnDc = Button("导出全部", this.btnDc_Click), this.btnDcXz = Button("导出选中", this.btnDcXz_Click),
                this.btnDcGJZ = Button("导出关键词", this.btnDcGJZ_Click), this.btnDcXZGJZ = Button("导出选中关键词", this.btnDcXZGJZ_Click),
                this.btnTcQk = Button("清空", this.btnTcQk_Click));
            // 一键式
            Page("一键式", this.dvYzs, 66,
                L("关键词(a+b)"), this.txtYzsGjc = Box(200), L("时间"), this.drpYjs = Combo("昨天", "最近7天"),
                this.ckTandF = Check("加类目热词"), this.btnYzsCx = Button("查 询", this.btnYzsCx_Click),
                L("筛选"), this.comboBox5 = Combo("搜索量", "转化率", "直通车"), this.txt7 = Box(60), L("-"), this.txt8 = Box(60),
                this.skinButton1 = Button("筛选", this.skinButton1_Click), this.ckYzsQx = Check("全选"),
                this.btnYzsDC = Button("导出全部", this.btnYzsDC_Click), this.btnYzsDCXz = Button("导出选中", this.btnYzsDCXz_Click),
                this.btnYzsDcGjc = Button("导出关键词", this.btnYzsDcGjc_Click), this.btnYzsDcXzGjc = Button("导出选中关键词", this.btnYzsDcXzGjc_Click),
                this.btnYzsQk = Button("清空", this.btnYzsQk_Click));
            // 页面取词：四个引擎的结果表并排
            TableLayoutPanel engines = new TableLayoutPanel { ColumnCount = 4, RowCount = 1 };
            foreach (RadGridView grid in new[] { this.dataGvTaobao, this.dataGVbaidu, this.dataGVSouGou, this.dataGVSOso })
            {
                engines.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
                grid.Dock = DockStyle.Fill;
                grid.RowPostPaint += this.dataGVbaidu_RowPostPaint;
                // 行号按行样式的字体画：Windows 上它随表格的字体，Mono 上行样式不带字体，给各行的默认单元格样式一个字体
                grid.RowTemplate.DefaultCellStyle.Font = grid.Font;
                engines.Controls.Add(grid);
            }
            Page("页面取词", engines, 34,
                L("关键词"), this.txtSearch = Box(160), L("深度"), this.comboBox1 = Combo("1", "2", "3", "4", "5"),
                this.taobaoCk = Check("淘宝"), this.baiduCk = Check("百度"), this.sougouCk = Check("搜狗"), this.sosoCk = Check("搜搜"),
                this.btnExtract = Button("提取关键词", this.btnExtract_Click), this.btnCancle = Button("取消", this.btnCancle_Click),
                this.btnExport = Button("导出关键词", this.btnExport_Click), this.btnExportAdd = Button("导出关键词和链接", this.btnExportAdd_Click));
            // 自组词：txt10-txt49 按名字查找，须是 ContentPanel 的直接子控件
            this.tabItem5 = Page("自组词", this.datagvResult, 34,
                this.btnzuci = Button("组合", this.btnzuci_Click), this.btnEx = Button("导出", this.btnEx_Click), this.btnZhQk = Button("清空", this.btnZhQk_Click));
            this.datagvResult.Dock = DockStyle.Right;
            this.datagvResult.Width = 460;
            string[] heads = { "主词根", "副词一", "副词二", "副词三" };
            for (int c = 1; c <= 4; c++)
            {
                this.tabItem5.ContentPanel.Controls.Add(new Label { Text = heads[c - 1], AutoSize = true, Location = new Point(10 + (c - 1) * 110, 40) });
                for (int r = 0; r < 10; r++)
                {
                    this.tabItem5.ContentPanel.Controls.Add(new TextBox { Name = "txt" + c + r, Width = 100, Location = new Point(10 + (c - 1) * 110, 60 + r * 26) });
                }
            }
            // 关键词筛选
            Page("关键词筛选", this.txtNoising = new GS::GoodsSystem.Form1.CrLfTextBox { Multiline = true, ScrollBars = ScrollBars.Vertical }, 34,
                this.btnSxDR = Button("导入表格关键词", this.btnSxDR_Click), this.btnImport = Button("导入文本", this.btnImport_Click),
                this.btnClearRepeat = Button("去重复行", this.btnClearRepeat_Click), this.btnClearAll = Button("去重复词", this.btnClearAll_Click),
                L("过滤词(a+b)"), this.txtNosingKey = Box(160), this.btnNoising = Button("过滤", this.btnNoising_Click),
                this.btnSxQk = Button("清空", this.btnSxQk_Click), this.btnDaoChu = Button("导出", this.btnDaoChu_Click));
            // 登录与数据页面：版本按钮打开魔方，魔方页面载入后 loginweb 转到直通车首页；webBrowser1 的地址是各魔方查询取 cookie 之处
            Page("直通车登录", this.loginweb = new WebBrowser { Url = new Uri("about:blank") }, 0);
            Page("魔方登录", this.loginMfWeb = new WebBrowser { Url = new Uri("http://mofang.taobao.com/") }, 34,
                this.btnMfBzb = Button("数据魔方标准版", this.btnMfBb_Click), this.btnMfZyb = Button("数据魔方专业版", this.btnMfBb_Click));
            Page("魔方页面", this.webBrowser1 = new WebBrowser { Url = new Uri("http://mofang.taobao.com/") }, 0);
            Page("魔方页面2", this.webBrowser2 = new WebBrowser { Url = new Uri("http://mofang.taobao.com/") }, 0);
            this.loginMfWeb.DocumentCompleted += this.webBrowser_DocumentCompleted;
            this.webBrowser1.DocumentCompleted += this.webBrowser_DocumentCompleted;
            this.webBrowser2.DocumentCompleted += this.webBrowser_DocumentCompleted;

            // 换了筛选项就清空界限：Mono 的下拉列表框不引发 TextChanged，挂在 SelectedIndexChanged 上
            this.comboBox2.SelectedIndexChanged += this.comboBox2_TextChanged;
            this.comboBox3.SelectedIndexChanged += this.comboBox3_TextChanged;
            this.comboBox4.SelectedIndexChanged += this.comboBox4_TextChanged;
            this.comboBox5.SelectedIndexChanged += this.comboBox5_TextChanged;
            this.fLm.SelectedIndexChanged += this.fLm_SelectedIndexChanged;
            this.txtSearch.TextChanged += this.txtSearch_TextChanged;
            this.ckZtcQX.ToggleStateChanged += this.ckZtcQX_ToggleStateChanged;
            this.ckMfQx.ToggleStateChanged += this.ckMfQx_ToggleStateChanged;
            this.ckTcQx.ToggleStateChanged += this.ckTcQx_ToggleStateChanged;
            this.ckYzsQx.ToggleStateChanged += this.ckYzsQx_ToggleStateChanged;
            this.dtZTC.CellDoubleClick += this.dtZTC_CellDoubleClick;
            this.dtZTC.CellMouseDoubleClick += this.dtZTC_CellMouseDoubleClick;
            this.dvMofang.CellMouseDoubleClick += this.dvMofang_CellMouseDoubleClick;
            this.dtTaoCi.CellMouseDoubleClick += this.dtTaoCi_CellMouseDoubleClick;
            this.dvYzs.CellMouseDoubleClick += this.dvYzs_CellMouseDoubleClick;
            this.dvMofang.CustomSorting += this.dvMofang_CustomSorting;
            this.dtZTC.CellFormatting += this.dtZTC_CellFormatting;
            this.dvMofang.CellFormatting += this.dvMofang_CellFormatting;
            this.dtTaoCi.CellFormatting += this.dtTaoCi_CellFormatting;
            this.dvYzs.CellFormatting += this.dvYzs_CellFormatting;
            this.datagvResult.CellFormatting += this.datagvResult_CellFormatting;
            this.dataGvTaobao.CellFormatting += this.dataGvTaobao_CellFormatting;
            this.dataGVbaidu.CellFormatting += this.dataGVbaidu_CellFormatting;
            this.dataGVSouGou.CellFormatting += this.dataGVSouGou_CellFormatting;
            this.dataGVSOso.CellFormatting += this.dataGVSOso_CellFormatting;
            this.dataGvTaobao.CellDoubleClick += this.dataGvTaobao_CellDoubleClick;
            this.dataGVbaidu.CellDoubleClick += this.dataGVbaidu_CellDoubleClick;
            this.dataGVSouGou.CellDoubleClick += this.dataGVSouGou_CellDoubleClick;
            this.dataGVSOso.CellDoubleClick += this.dataGVSOso_CellDoubleClick;

            this.ClientSize = new Size(1100, 700);
            this.Controls.Add(this.radTabStrip1);
            this.Name = "Form1";
            this.Text = "RalleMex";
            this.Load += this.Form1_Load;
            // 控件名与字段名相同（ProcessDialogKey 按名字认 txtNoising、rtbZTC）
            foreach (FieldInfo field in typeof(Form1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                Control control = field.GetValue(this) as Control;
                if (control != null && control.Name == "") control.Name = field.Name;
            }
        }

        #endregion

        /// <summary>
        /// 一页：上方一排控件（高 barHeight，自动换行），其余由 fill 占满
        /// </summary>
        private TabItem Page(string text, Control fill, int barHeight, params Control[] bar)
        {
            TabItem page = new TabItem(text);
            fill.Dock = DockStyle.Fill;
            page.ContentPanel.Controls.Add(fill);
            if (bar.Length > 0)
            {
                FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = barHeight };
                panel.Controls.AddRange(bar);
                page.ContentPanel.Controls.Add(panel);
            }
            this.radTabStrip1.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// 列写作 "名字:绑定字段:表头"，绑定字段空着的是不绑定的列
        /// </summary>
        private static RadGridView Grid(bool allowAddNewRow, string columns)
        {
            RadGridView grid = new RadGridView { AutoGenerateColumns = false };
            grid.MasterGridViewTemplate.AllowAddNewRow = allowAddNewRow;
            foreach (string column in columns.Split(','))
            {
                string[] part = column.Split(':');
                grid.Columns.Add(new GridViewDataColumn { Name = part[0], DataPropertyName = part[1], HeaderText = part[2] });
            }
            return grid;
        }

        private static RadButton Button(string text, EventHandler click)
        {
            RadButton button = new RadButton { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        private static RadCheckBox Check(string text)
        {
            return new RadCheckBox { Text = text, AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
        }

        private static ComboBox Combo(params string[] items)
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
            combo.Items.AddRange(items);
            return combo;
        }

        private static TextBox Box(int width)
        {
            return new TextBox { Width = width };
        }

        private static Label L(string text)
        {
            return new Label { Text = text, AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
        }
    }
}
