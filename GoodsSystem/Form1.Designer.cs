using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using skinLibrary;

namespace GoodsSystem
{
    partial class Form1
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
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
            this.timer1 = new Timer(this.components) { Interval = 3600000 };
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.打开ToolStripMenuItem = new ToolStripMenuItem("打开");
            this.打开ToolStripMenuItem.Click += new EventHandler(this.打开ToolStripMenuItem_Click);
            this.退出ToolStripMenuItem = new ToolStripMenuItem("退出");
            this.退出ToolStripMenuItem.Click += new EventHandler(this.退出ToolStripMenuItem_Click);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.打开ToolStripMenuItem, this.退出ToolStripMenuItem });
            this.notifyIcon1 = new NotifyIcon(this.components) { Text = "GoodsSystem", Icon = SystemIcons.Application, ContextMenuStrip = this.contextMenuStrip1 };
            this.notifyIcon1.MouseDoubleClick += new MouseEventHandler(this.notifyIcon1_MouseDoubleClick);

            // 标题栏
            this.lbDlzt = new Label { Name = "lbDlzt", Text = "未登录", AutoSize = true, Location = new Point(8, 8) };
            this.lbCustInfo = new Label { Name = "lbCustInfo", AutoSize = true, Location = new Point(80, 8) };
            this.panel1 = new Panel { Name = "panel1", Dock = DockStyle.Top, Height = 30, BackColor = SystemColors.ActiveCaption };
            this.panel1.Controls.AddRange(new Control[] { this.lbDlzt, this.lbCustInfo });
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new MouseEventHandler(this.panel1_MouseMove);

            // 侧边菜单：sib1..sib10 对应 tbGjcSX 的第 0..9 页
            string[] menu = { "登录", "一键式", "淘词", "魔方类目词", "直通车", "页面取词", "词根自组", "关键词过滤", "类目工具", "关于" };
            MouseEventHandler[] menuClick = { this.sib1_MouseClick, this.sib2_MouseClick, this.sib3_MouseClick, this.sib4_MouseClick, this.sib5_MouseClick,
                this.sib6_MouseClick, this.sib7_MouseClick, this.sib8_MouseClick, this.sib9_MouseClick, this.sib10_MouseClick };
            skinImageButton[] sibs = new skinImageButton[10];
            this.paMenu = new Panel { Name = "paMenu", Dock = DockStyle.Left, Width = 110 };
            for (int i = 0; i < 10; i++)
            {
                sibs[i] = new skinImageButton { Name = "sib" + (i + 1), Text = menu[i], Size = new Size(100, 36), Location = new Point(5, 5 + i * 40) };
                sibs[i].MouseClick += menuClick[i];
                this.paMenu.Controls.Add(sibs[i]);
            }
            this.sib1 = sibs[0]; this.sib2 = sibs[1]; this.sib3 = sibs[2]; this.sib4 = sibs[3]; this.sib5 = sibs[4];
            this.sib6 = sibs[5]; this.sib7 = sibs[6]; this.sib8 = sibs[7]; this.sib9 = sibs[8]; this.sib10 = sibs[9];

            this.tbGjcSX = new TabControl { Name = "tbGjcSX", Dock = DockStyle.Fill };
            TabPage[] pages = new TabPage[10];
            for (int i = 0; i < 10; i++)
            {
                pages[i] = new TabPage(menu[i]) { Name = "tabPage" + (i + 1) };
            }
            this.tbGjcSX.Controls.AddRange(pages);

            // 第 0 页：登录（数据魔方与直通车）。登录由版本按钮开始：魔方页面载入后 loginweb 转到直通车首页；
            // webBrowser1..3 停在魔方站点上，webBrowser1 的地址是各魔方查询取 cookie 之处
            this.loginweb = new WebBrowser { Name = "loginweb", Dock = DockStyle.Fill, Url = new Uri("about:blank") };
            this.loginweb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.loginweb_DocumentCompleted);
            this.loginweb.Navigated += new WebBrowserNavigatedEventHandler(this.loginweb_Navigated);
            this.loginMfWeb = new WebBrowser { Name = "loginMfWeb", Dock = DockStyle.Fill, Url = new Uri("http://mofang.taobao.com/") };
            this.loginMfWeb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.loginMfWeb_DocumentCompleted);
            this.paWeb = new Panel { Name = "paWeb", Dock = DockStyle.Fill };
            this.paWeb.Controls.AddRange(new Control[] { this.loginMfWeb, this.loginweb });
            this.btnMfBzb = new Button { Name = "btnMfBzb", Text = "数据魔方标准版", AutoSize = true };
            this.btnMfBzb.Click += new EventHandler(this.btnMfBb_Click);
            this.btnMfZyb = new Button { Name = "btnMfZyb", Text = "数据魔方专业版", AutoSize = true };
            this.btnMfZyb.Click += new EventHandler(this.btnMfBb_Click);
            this.paMfWeb = Bar(this.btnMfBzb, this.btnMfZyb);
            this.paMfWeb.Name = "paMfWeb";
            this.paZTC = new Panel { Name = "paZTC", Dock = DockStyle.Fill };
            this.paZTC.Controls.AddRange(new Control[] { this.paWeb, this.paMfWeb });
            this.webBrowser1 = new WebBrowser { Name = "webBrowser1", Dock = DockStyle.Left, Width = 280, Url = new Uri("http://mofang.taobao.com/") };
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            this.webBrowser1.Navigated += new WebBrowserNavigatedEventHandler(this.webBrowser1_Navigated);
            this.webBrowser2 = new WebBrowser { Name = "webBrowser2", Dock = DockStyle.Left, Width = 280, Url = new Uri("http://mofang.taobao.com/") };
            this.webBrowser2.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser2_DocumentCompleted);
            this.webBrowser3 = new WebBrowser { Name = "webBrowser3", Dock = DockStyle.Fill, Url = new Uri("http://mofang.taobao.com/") };
            this.btnIn = new Button { Name = "btnIn", Text = "关闭", AutoSize = true };
            this.btnIn.Click += new EventHandler(this.btnIn_Click);
            this.show = Bar(new Label { Text = "请先选择数据魔方版本并登录淘宝帐号。", AutoSize = true, Margin = new Padding(3, 8, 3, 0) }, this.btnIn);
            this.show.Name = "show";
            this.show.Dock = DockStyle.Bottom;
            Panel browsers = new Panel { Dock = DockStyle.Fill };
            browsers.Controls.AddRange(new Control[] { this.webBrowser3, this.webBrowser2, this.webBrowser1 });
            pages[0].Controls.AddRange(new Control[] { this.paZTC, browsers, this.show });

            // 第 1 页：一键式
            this.txtYzsGjc = new TextBox { Name = "txtYzsGjc", Width = 260 };
            this.ckTandF = new CheckBox { Name = "ckTandF", Text = "加入类目词", AutoSize = true };
            this.btnYzsCx = Btn("btnYzsCx", "查  询", this.btnYzsCx_Click);
            this.comboBox5 = Combo("comboBox5", "搜索量", "转化率", "直通车");
            this.comboBox5.DropDown += new EventHandler(this.comboBox5_DropDown);
            this.txt7 = Num("txt7");
            this.txt8 = Num("txt8");
            this.skinButton1 = new skinButton { Name = "skinButton1", Text = "筛选", AutoSize = true };
            this.skinButton1.Click += new EventHandler(this.skinButton1_Click);
            this.ckYzsQx = Tick("ckYzsQx", this.ckYzsQx_CheckedChanged);
            this.dvYzs = Grid("dvYzs", true, "yzsQx|选择||yzsXh|序列|Yzs_ID|yzsGjc|关键词|Yzs_GJC|yzsSsl|搜索量|Yzs_SsTimes|yzsBbsl|宝贝数量|Yzs_BBCounts|yzsZhl|转化率(%)|Yzs_ZHL|zysZtc|直通车|Yzs_ZTC|yzsJq|逐鹿推荐指数|Yzs_Jq");
            this.dvYzs.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dvYzs_CellMouseDoubleClick);
            pages[1].Controls.AddRange(new Control[] { this.dvYzs,
                Bar(this.comboBox5, Lb("从"), this.txt7, Lb("到"), this.txt8, this.skinButton1, this.ckYzsQx, Btn("btnYzsDC", "导出全部", this.btnYzsDC_Click),
                    Btn("btnYzsDCXz", "导出选中", this.btnYzsDCXz_Click), Btn("btnYzsDcGjc", "导出关键词", this.btnYzsDcGjc_Click), Btn("btnYzsDcXzGjc", "导出选中关键词", this.btnYzsDcXzGjc_Click)),
                Bar(Lb("关键词(多个用+连接)"), this.txtYzsGjc, this.ckTandF, this.btnYzsCx) });

            // 第 2 页：淘词
            this.txtGjc = new TextBox { Name = "txtGjc", Width = 200 };
            this.ComTaoci = Combo("ComTaoci", "昨天", "最近7天");
            this.btnCx = Btn("btnCx", "查  询", this.btnCx_Click);
            this.comboBox4 = Combo("comboBox4", "搜索量", "直通车", "转化率");
            this.comboBox4.DropDown += new EventHandler(this.comboBox4_DropDown);
            this.txt5 = Num("txt5");
            this.txt6 = Num("txt6");
            this.ckTcQx = Tick("ckTcQx", this.ckTcQx_CheckedChanged);
            this.dtTaoCi = Grid("dtTaoCi", true, "Change|选择||xh|序列|Goods_ID|gjc|关键词|Goods_GJC|sscs|搜索次数|Goods_SsTimes|zb|占比(%)|Goods_ZB|djcs|点击次数|Goods_DjTimes|"
                + "scdj|商城点击比(%)|Goods_SCDJTimes|ssrs|搜索人数|Goods_SSPeoples|djl|点击率(%)|Goods_DJL|dqbbs|当前宝贝数|Goods_BBCounts|djll|转化率|Goods_ZHL|ztc|直通车|Goods_ZTC|Goods_Jq|逐鹿推荐指数|Goods_Jq");
            this.dtTaoCi.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dtTaoCi_CellMouseDoubleClick);
            this.paTaoCi = new Panel { Name = "paTaoCi", Dock = DockStyle.Fill };
            this.paTaoCi.Controls.Add(this.dtTaoCi);
            pages[2].Controls.AddRange(new Control[] { this.paTaoCi,
                Bar(this.comboBox4, Lb("从"), this.txt5, Lb("到"), this.txt6, Btn("btnSxTc", "筛选", this.btnSxTc_Click), this.ckTcQx, Btn("btnDc", "导出全部", this.btnDc_Click),
                    Btn("btnDcXz", "导出选中", this.btnDcXz_Click), Btn("btnDcGJZ", "导出关键词", this.btnDcGJZ_Click), Btn("btnDcXZGJZ", "导出选中关键词", this.btnDcXZGJZ_Click)),
                Bar(Lb("关键词"), this.txtGjc, this.ComTaoci, this.btnCx, Btn("txtDr", "导入Excel", this.txtDr_Click)) });

            // 第 3 页：魔方类目词
            this.fLm = Combo("fLm");
            this.fLm.SelectedIndexChanged += new EventHandler(this.fLm_SelectedIndexChanged);
            this.sLm = Combo("sLm");
            this.sLm.SelectedIndexChanged += new EventHandler(this.sLm_SelectedIndexChanged);
            this.tLm = Combo("tLm");
            this.cbMoFang = Combo("cbMoFang", "昨天", "最近7天");
            this.btnCxMofang = Btn("btnCxMofang", "查  询", this.btnCxMofang_Click);
            this.comboBox3 = Combo("comboBox3", "搜索量", "直通车", "转化率");
            this.comboBox3.DropDown += new EventHandler(this.comboBox3_DropDown);
            this.txt3 = Num("txt3");
            this.txt4 = Num("txt4");
            this.ckMfQx = Tick("ckMfQx", this.ckMfQx_CheckedChanged);
            this.dvMofang = Grid("dvMofang", true, "mfQx|选择||mfXh|序列|Mf_ID|mfGjc|关键词|Mf_GJC|mfRs|搜索人数|Mf_SsRs|mfScs|搜索次数|Mf_SsCs|mfDjcs|点击次数|Mf_DjTimes|"
                + "mfScdj|商城点击占比(%)|Mf_SCDJTimes|mfDjl|点击率(%)|Mf_Djl|mfCj|成交笔数|Mf_Cjs|mfZhl|转化率(%)|Mf_ZHL|mfZtc|直通车|Mf_ZTC|Mf_Jq|逐鹿推荐指数|Mf_Jq");
            this.dvMofang.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dvMofang_CellMouseDoubleClick);
            this.paMofang = new Panel { Name = "paMofang", Dock = DockStyle.Fill };
            this.paMofang.Paint += new PaintEventHandler(this.paMofang_Paint);
            this.paMofang.Controls.Add(this.dvMofang);
            pages[3].Controls.AddRange(new Control[] { this.paMofang,
                Bar(this.comboBox3, Lb("从"), this.txt3, Lb("到"), this.txt4, Btn("btnSxMf", "筛选", this.btnSxMf_Click), this.ckMfQx, Btn("btnMfDc", "导出全部", this.btnMfDc_Click),
                    Btn("btnMfDcXz", "导出选中", this.btnMfDcXz_Click), Btn("btnMfDcGJC", "导出关键词", this.btnMfDcGJC_Click), Btn("btnMfDcXzGJC", "导出选中关键词", this.btnMfDcXzGJC_Click)),
                Bar(Lb("类目"), this.fLm, this.sLm, this.tLm, this.cbMoFang, this.btnCxMofang) });

            // 第 4 页：直通车
            this.rtbZTC = new LfRichTextBox { Name = "rtbZTC", Dock = DockStyle.Left, Width = 200 };
            this.btnZTC_TQ = Btn("btnZTC_TQ", "查  询", this.btnZTC_TQ_Click);
            this.comboBox2 = Combo("comboBox2", "搜索量", "平均出价");
            this.comboBox2.DropDown += new EventHandler(this.comboBox2_DropDown);
            this.txt1 = Num("txt1");
            this.txt2 = Num("txt2");
            this.ckZtcQX = Tick("ckZtcQX", this.ckZtcQX_CheckedChanged);
            this.dtZTC = Grid("dtZTC", true, "ZtcXZ|选择||ZtcXh|序列|ZtcXh|ZtcXGC|相关词|ZtcXGC|ZtcSSL|搜索量|ZtcSSL|ZTCSc|平均出价|ZTCSc|ZtcJq|逐鹿推荐指数|ZtcJq");
            this.dtZTC.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dtZTC_CellMouseDoubleClick);
            pages[4].Controls.AddRange(new Control[] { this.dtZTC, this.rtbZTC,
                Bar(this.comboBox2, Lb("从"), this.txt1, Lb("到"), this.txt2, Btn("btnZtcSX", "筛选", this.btnZtcSX_Click), this.ckZtcQX, Btn("btnZtc_DC", "导出全部", this.btnZtc_DC_Click),
                    Btn("btnZTC_DCXZ", "导出选中", this.btnZTC_DCXZ_Click), Btn("btnZTC_GJC", "导出关键词", this.btnZTC_GJC_Click), Btn("btnZTC_XZGJC", "导出选中关键词", this.btnZTC_XZGJC_Click)),
                Bar(Btn("btnZTC_DR", "导入关键词", this.btnZTC_DR_Click), Btn("btnZTC_GL", "去除重复", this.btnZTC_GL_Click), Btn("btnZTC_QC", "清空", this.btnZTC_QC_Click), this.btnZTC_TQ) });

            // 第 5 页：页面取词
            this.txtSearch = new TextBox { Name = "txtSearch", Width = 200 };
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            this.comboBox1 = Combo("comboBox1", "1", "2", "3", "4", "5");
            this.taobaoCk = new CheckBox { Name = "taobaoCk", Text = "淘宝", AutoSize = true };
            this.baiduCk = new CheckBox { Name = "baiduCk", Text = "百度", AutoSize = true };
            this.sougouCk = new CheckBox { Name = "sougouCk", Text = "搜狗", AutoSize = true };
            this.sosoCk = new CheckBox { Name = "sosoCk", Text = "搜搜", AutoSize = true };
            this.btnExtract = Btn("btnExtract", "提取关键词", this.btnExtract_Click);
            this.dataGvTaobao = Grid("dataGvTaobao", false, "tbGjc|淘宝关键词||tbLj|链接|");
            this.dataGvTaobao.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGvTaobao_CellMouseDoubleClick);
            this.dataGVbaidu = Grid("dataGVbaidu", false, "bdGjc|百度关键词||bdLj|链接|");
            this.dataGVbaidu.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.dataGVbaidu_RowPostPaint);
            this.dataGVSouGou = Grid("dataGVSouGou", false, "sgGjc|搜狗关键词||sgLj|链接|");
            this.dataGVSOso = Grid("dataGVSOso", false, "ssGjc|搜搜关键词||ssLj|链接|");
            // 行号按行样式的字体画：Windows 上它随表格的字体，Mono 上行样式不带字体，四个表给各行的默认单元格样式一个字体
            foreach (DataGridView g in new[] { this.dataGvTaobao, this.dataGVbaidu, this.dataGVSouGou, this.dataGVSOso })
                g.RowTemplate.DefaultCellStyle.Font = g.Font;
            TableLayoutPanel four = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            four.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            four.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            four.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            four.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            four.Controls.AddRange(new Control[] { this.dataGvTaobao, this.dataGVbaidu, this.dataGVSouGou, this.dataGVSOso });
            pages[5].Controls.AddRange(new Control[] { four,
                Bar(Lb("关键词"), this.txtSearch, Lb("拓展层数"), this.comboBox1, this.taobaoCk, this.baiduCk, this.sougouCk, this.sosoCk, this.btnExtract,
                    Btn("btnCancle", "取消", this.btnCancle_Click), Btn("btnExport", "导出关键词", this.btnExport_Click), Btn("btnExportAdd", "导出关键词和链接", this.btnExportAdd_Click)) });

            // 第 6 页：词根自组（txt10..txt49 必须是 tbZiZC 第一页的直接子控件）
            this.tbZiZC = new TabControl { Name = "tbZiZC", Dock = DockStyle.Top, Height = 330 };
            TabPage words = new TabPage("词根") { Name = "tabPage11" };
            string[] heads = { "主词根", "副词一", "副词二", "副词三" };
            for (int c = 0; c < 4; c++)
            {
                words.Controls.Add(new Label { Text = heads[c], AutoSize = true, Location = new Point(10 + c * 150, 6) });
                for (int r = 0; r < 10; r++)
                {
                    words.Controls.Add(new TextBox { Name = "txt" + (c + 1) + r, Size = new Size(140, 21), Location = new Point(10 + c * 150, 28 + r * 27) });
                }
            }
            this.tbZiZC.Controls.Add(words);
            this.datagvResult = Grid("datagvResult", false, "zcXh|序号||zcGjc|关键词|");
            pages[6].Controls.AddRange(new Control[] { this.datagvResult, Bar(Btn("btnzuci", "组合", this.btnzuci_Click), Btn("btnEx", "导出", this.btnEx_Click)), this.tbZiZC });

            // 第 7 页：关键词过滤
            this.txtNoising = new CrLfTextBox { Name = "txtNoising", Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            this.txtNosingKey = new TextBox { Name = "txtNosingKey", Width = 200 };
            pages[7].Controls.AddRange(new Control[] { this.txtNoising,
                Bar(Btn("btnSxDR", "导入结果词", this.btnSxDR_Click), Btn("btnImport", "导入文件", this.btnImport_Click), Btn("btnClearRepeat", "去除重复", this.btnClearRepeat_Click),
                    Btn("btnSxQk", "清空", this.btnSxQk_Click), Lb("过滤词(多个用+连接)"), this.txtNosingKey, Btn("btnNoising", "过滤", this.btnNoising_Click), Btn("btnDaoChu", "导出", this.btnDaoChu_Click)) });

            // 第 8 页：类目工具
            pages[8].Controls.Add(Bar(Btn("button1", "导入一级类目", this.button1_Click), Btn("button2", "加载二级类目", this.button2_Click)));

            // 第 9 页：关于
            this.lbBbTxt = new Label { Name = "lbBbTxt", AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
            this.lbtnGx = new LinkLabel { Name = "lbtnGx", Text = "检查更新", AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
            this.lbtnGx.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbtnGx_LinkClicked);
            this.lbBbTs = new Label { Name = "lbBbTs", AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
            this.linkLabel1 = new LinkLabel { Name = "linkLabel1", Text = "www.taobao.com", AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.skinImageButton2 = new skinImageButton { Name = "skinImageButton2", Text = "淘宝网", Size = new Size(100, 30), Tag = "http://www.taobao.com/" };
            this.skinImageButton2.MouseClick += new MouseEventHandler(this.skinImageButton2_MouseClick);
            pages[9].Controls.Add(Bar(Lb("当前版本"), this.lbBbTxt, this.lbtnGx, this.lbBbTs, this.linkLabel1, this.skinImageButton2));

            // Form1
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1100, 680);
            this.Controls.AddRange(new Control[] { this.tbGjcSX, this.paMenu, this.panel1 });
            this.Name = "Form1";
            this.Text = "GoodsSystem";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.Form1_Load);
            this.Resize += new EventHandler(this.Form1_Resize);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
        }

        private static FlowLayoutPanel Bar(params Control[] controls)
        {
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(controls);
            return bar;
        }

        private static Label Lb(string text)
        {
            return new Label { Text = text, AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
        }

        private static Button Btn(string name, string text, EventHandler click)
        {
            Button b = new Button { Name = name, Text = text, AutoSize = true };
            b.Click += click;
            return b;
        }

        private static TextBox Num(string name)
        {
            return new TextBox { Name = name, Width = 60 };
        }

        private static CheckBox Tick(string name, EventHandler checkedChanged)
        {
            CheckBox ck = new CheckBox { Name = name, Text = "全选", AutoSize = true };
            ck.CheckedChanged += checkedChanged;
            return ck;
        }

        private static ComboBox Combo(string name, params string[] items)
        {
            ComboBox cb = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
            cb.Items.AddRange(items);
            return cb;
        }

        /// <summary>columns 为 "列名|表头|绑定字段" 的连续三元组；绑定表格保留新行占位，代码的循环以此为准</summary>
        private static DataGridView Grid(string name, bool bound, string columns)
        {
            DataGridView g = new DataGridView { Name = name, Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = bound, RowHeadersWidth = 50 };
            string[] c = columns.Split('|');
            for (int i = 0; i + 2 < c.Length; i += 3)
            {
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = c[i], HeaderText = c[i + 1], DataPropertyName = c[i + 2] });
            }
            return g;
        }

        #endregion

        /// <summary>行尾存成 "\n" 的 RichTextBox，与 Windows 上的控件一致（Mono 的原样保留 "\r\n"），rtbZTC 的去重按 "\n" 分行</summary>
        private class LfRichTextBox : RichTextBox
        {
            public override string Text
            {
                get { return base.Text; }
                set { base.Text = value == null ? null : value.Replace("\r\n", "\n"); }
            }
        }

        /// <summary>行尾读作 "\r\n" 的 TextBox，与 Windows 上的控件一致（Mono 把键入的回车存成 "\n"），txtNoising 的各项按 "\r\n" 分行；RalleMex 的 txtNoising 也用它</summary>
        public class CrLfTextBox : TextBox
        {
            public override string Text
            {
                get { return base.Text.Replace("\r\n", "\n").Replace("\n", "\r\n"); }
                set { base.Text = value; }
            }
        }

        private SaveFileDialog sd;
        private BackgroundWorker backgroundWorker1;
        private Timer timer1;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem 打开ToolStripMenuItem, 退出ToolStripMenuItem;
        private Panel panel1, paMenu, paZTC, paWeb, paMfWeb, paTaoCi, paMofang, show;
        private Label lbDlzt, lbCustInfo, lbBbTxt, lbBbTs;
        private LinkLabel lbtnGx, linkLabel1;
        private skinImageButton sib1, sib2, sib3, sib4, sib5, sib6, sib7, sib8, sib9, sib10, skinImageButton2;
        private TabControl tbGjcSX, tbZiZC;
        private WebBrowser loginweb, loginMfWeb, webBrowser1, webBrowser2, webBrowser3;
        private Button btnMfBzb, btnMfZyb, btnIn, btnYzsCx, btnCx, btnCxMofang, btnZTC_TQ, btnExtract;
        private skinButton skinButton1;
        private TextBox txtYzsGjc, txtGjc, txtSearch, txtNoising, txtNosingKey, txt1, txt2, txt3, txt4, txt5, txt6, txt7, txt8;
        private RichTextBox rtbZTC;
        private CheckBox ckTandF, ckYzsQx, ckTcQx, ckMfQx, ckZtcQX, taobaoCk, baiduCk, sougouCk, sosoCk;
        private ComboBox comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, ComTaoci, cbMoFang, fLm, sLm, tLm;
        private DataGridView dvYzs, dtTaoCi, dvMofang, dtZTC, dataGvTaobao, dataGVbaidu, dataGVSouGou, dataGVSOso, datagvResult;
        private List<string> keys;
        private Point downPoint;
    }
}
