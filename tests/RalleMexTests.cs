extern alias RM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using Form1 = RM::RalleMex.Form1;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    /// <summary>
    /// RalleMex 不联网的各项工作与各处错漏，都经真实的 Form1（按钮在所在页上按下，私有方法用反射调）；
    /// 要取网页的几处由测试自己的假代理作答，浏览器用替身引擎（MONO_BROWSER_ENGINE=webkit）
    /// </summary>
    public class RalleMexTests : IDisposable
    {
        private static readonly string[] Kw = { "男鞋", "女鞋", "童鞋" };
        private static readonly int[] Ss = { 500, 120, 80 };
        private readonly Form1 form = new Form1();
        // 固定目录，只清空不删除：文件对话框记住上次的目录，删掉了下次就打不开
        private readonly string dir = Path.Combine(Path.GetTempPath(), "RalleMexTests");
        private readonly Dialogs dialogs;
        private readonly string cwd = Environment.CurrentDirectory;
        private readonly SynchronizationContext runner = SynchronizationContext.Current;
        private Action undo = delegate { };

        public RalleMexTests()
        {
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(dir))
                File.Delete(file);
            form.Show();
            Application.DoEvents();
            dialogs = new Dialogs(dir);
        }

        public void Dispose()
        {
            dialogs.Dispose();
            form.Dispose();
            undo();
            Environment.CurrentDirectory = cwd;
            SynchronizationContext.SetSynchronizationContext(runner);
        }

        private T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
        }

        private void Call(string name, params object[] args)
        {
            typeof(Form1).GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(form, args);
        }

        private void Set(string name, string text)
        {
            Control control = Get<Control>(name);
            if (control is ComboBox) ((ComboBox)control).SelectedItem = text;
            else control.Text = text;
        }

        /// <summary>切到控件所在的页</summary>
        private void Show(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            Application.DoEvents();
        }

        private void Click(string name)
        {
            Show(Get<Button>(name));
            Get<Button>(name).PerformClick();
        }

        /// <summary>
        /// 网站的代替：本测试里每个 HTTP 请求（程序与浏览器替身的）都由这个假代理答 reply，带一个 Cookie；返回记下的请求行
        /// </summary>
        private List<string> Serve(string reply)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            List<string> asked = new List<string>();
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream);
                            lock (asked) asked.Add(reader.ReadLine());
                            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                            byte[] bytes = Encoding.UTF8.GetBytes("HTTP/1.0 200 OK\r\nSet-Cookie: t=1; Path=/\r\nContent-Type: text/html; charset=utf-8\r\n\r\n" + reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            undo = () => { WebRequest.DefaultWebProxy = proxy; listener.Stop(); };
            return asked;
        }

        /// <summary>浏览器（替身引擎，MONO_BROWSER_ENGINE=webkit）打开 url</summary>
        private static void Open(WebBrowser web, string url)
        {
            Assert.True(Environment.GetEnvironmentVariable("MONO_BROWSER_ENGINE") == "webkit", "the browser engine stand-in needs MONO_BROWSER_ENGINE=webkit");
            web.Navigate(url);
            FormDriver.Pump(() => web.Url != null && web.Url.ToString() == url && web.ReadyState == WebBrowserReadyState.Complete);
        }

        private string[] Saved(string name)
        {
            Assert.Equal(Path.Combine(dir, name), dialogs.Saved.Last());
            return File.ReadAllLines(dialogs.Saved.Last(), Encoding.Default);
        }

        private static string[] Column(RadGridView grid, int column, int count)
        {
            return Enumerable.Range(0, count).Select(i => Convert.ToString(grid.Rows[i].Cells[column].Value)).ToArray();
        }

        private static DataTable Table(string columns, params object[][] rows)
        {
            DataTable table = new DataTable();
            foreach (string column in columns.Split(','))
            {
                string[] part = column.Split(':');
                table.Columns.Add(part[0], Type.GetType("System." + (part.Length > 1 ? part[1] : "String")));
            }
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        /// <summary>
        /// 一个结果表的控件名与导出文件名；行由程序自己的绑定方法从测试造的表生成（直通车表没有绑定方法，直接绑）
        /// </summary>
        private class Job
        {
            public string Grid, Combo, Min, Max, Filter, Check, Tick, SelCsv, AllTxt, SelTxt, AllCsv, Clear, SelCsvName, AllTxtName, SelTxtName;
        }

        private static readonly Dictionary<string, Job> Jobs = new Dictionary<string, Job>
        {
            { "ztc", new Job { Grid = "dtZTC", Combo = "comboBox2", Min = "txt1", Max = "txt2", Filter = "btnZtcSX", Check = "ckZtcQX", Tick = "ZtcXZ", Clear = "btnZtcQk",
                SelCsv = "btnZTC_DCXZ", AllTxt = "btnZTC_GJC", SelTxt = "btnZTC_XZGJC", SelCsvName = "直通车_鞋-靴.csv", AllTxtName = "导出关键词.txt", SelTxtName = "直通车_鞋-靴.txt" } },
            { "mf", new Job { Grid = "dvMofang", Combo = "comboBox3", Min = "txt3", Max = "txt4", Filter = "btnSxMf", Check = "ckMfQx", Tick = "mfQx", Clear = "btnMfQk", AllCsv = "btnMfDc",
                SelCsv = "btnMfDcXz", AllTxt = "btnMfDcGJC", SelTxt = "btnMfDcXzGJC", SelCsvName = "魔方_昨天.csv", AllTxtName = "导出魔方昨天关键词.txt", SelTxtName = "魔方_昨天.txt" } },
            { "tc", new Job { Grid = "dtTaoCi", Combo = "comboBox4", Min = "txt5", Max = "txt6", Filter = "btnSxTc", Check = "ckTcQx", Tick = "Change", Clear = "btnTcQk", AllCsv = "btnDc",
                SelCsv = "btnDcXz", AllTxt = "btnDcGJZ", SelTxt = "btnDcXZGJZ", SelCsvName = "淘词_鞋.csv", AllTxtName = "导出鞋关键词.txt", SelTxtName = "淘词_鞋.txt" } },
            { "yzs", new Job { Grid = "dvYzs", Combo = "comboBox5", Min = "txt7", Max = "txt8", Filter = "skinButton1", Check = "ckYzsQx", Tick = "yzsQx", Clear = "btnYzsQk", AllCsv = "btnYzsDC",
                SelCsv = "btnYzsDCXz", AllTxt = "btnYzsDcGjc", SelTxt = "btnYzsDcXzGjc", SelCsvName = "一键式_鞋.csv", AllTxtName = "导出鞋关键词.txt", SelTxtName = "一键式_鞋.txt" } },
        };

        /// <summary>绑定前几个词，直通车价依次为 ztc（缺省三个词：1.5、2.5、3.5）</summary>
        private RadGridView Bind(string kind, params decimal[] ztc)
        {
            Show(Get<Control>(Jobs[kind].Grid));
            if (ztc.Length == 0) ztc = new[] { 1.5m, 2.5m, 3.5m };
            int n = ztc.Length;
            object[][] rows = new object[n][];
            switch (kind)
            {
                case "ztc":
                    Set("rtbZTC", "鞋\n靴");
                    for (int i = 0; i < n; i++) rows[i] = new object[] { (i + 1).ToString(), Kw[i], Ss[i], (double)ztc[i], 0.0 };
                    Get<RadGridView>("dtZTC").DataSource = Table("ZtcXh,ZtcXGC,ZtcSSL:Int32,ZTCSc:Double,ZtcJq:Double", rows);
                    break;
                case "mf":
                    Set("cbMoFang", "昨天");
                    for (int i = 0; i < n; i++) rows[i] = new object[] { i + 1, Kw[i], 10, Ss[i], 5, "1.2", "3.4", 2, new[] { "9.5%", "12%", "3%" }[i], ztc[i], null };
                    Call("MfDataBind", Table("Mf_ID:Int32,Mf_GJC,Mf_SsRs:Int32,Mf_SsCs:Int32,Mf_DjTimes:Int32,Mf_SCDJTimes,Mf_Djl,Mf_Cjs:Int32,Mf_ZHL,Mf_ZTC:Decimal,Mf_Jq:Double", rows));
                    break;
                case "tc":
                    Set("txtGjc", "鞋");
                    for (int i = 0; i < n; i++) rows[i] = new object[] { (i + 1).ToString(), Kw[i], Ss[i], "1.5%", 5, "2%", 9, "3%", 40, "4%", ztc[i], null };
                    Call("TaoCiDataBind", Table("Goods_ID,Goods_GJC,Goods_SsTimes:Int32,Goods_ZB,Goods_DjTimes:Int32,Goods_SCDJTimes,Goods_SSPeoples:Int32,Goods_DJL,Goods_BBCounts:Int32,Goods_ZHL,Goods_ZTC:Decimal,Goods_Jq:Double", rows));
                    break;
                default:
                    Set("txtYzsGjc", "鞋");
                    for (int i = 0; i < n; i++) rows[i] = new object[] { i + 1, Kw[i], Ss[i], "40", "3.46%", ztc[i], null };
                    Call("YzsDataBind", Table("Yzs_ID:Int32,Yzs_GJC,Yzs_SsTimes:Int32,Yzs_BBCounts,Yzs_ZHL,Yzs_ZTC:Decimal,Yzs_Jq:Double", rows));
                    break;
            }
            RadGridView grid = Get<RadGridView>(Jobs[kind].Grid);
            Assert.Equal(Kw.Take(n), Column(grid, 1, n));
            return grid;
        }

        // 范围筛选：按"搜索量"留下下限到上限之间的行（上限空着时只按下限，下限空着时从 0 起）
        [Theory, InlineData("ztc", "", "600", 3), InlineData("mf", "100", "", 2), InlineData("tc", "100", "", 2), InlineData("yzs", "100", "600", 2)]
        public void RangeFilterKeepsRowsInRange(string kind, string min, string max, int kept)
        {
            Job job = Jobs[kind];
            RadGridView grid = Bind(kind);
            Set(job.Combo, "搜索量");
            Set(job.Min, min);
            Set(job.Max, max);
            Click(job.Filter);
            Assert.Equal(kept + 1, grid.Rows.Count);
            Assert.Equal(Kw.Take(kept), Column(grid, 1, kept));
        }

        // 换一个筛选项，两个界限清空
        [Theory, InlineData("ztc"), InlineData("mf"), InlineData("tc"), InlineData("yzs")]
        public void PickingAnotherMeasureClearsTheBounds(string kind)
        {
            Job job = Jobs[kind];
            Set(job.Min, "100");
            Set(job.Max, "600");
            Get<ComboBox>(job.Combo).SelectedIndex = 1;
            Assert.Equal("", Get<TextBox>(job.Min).Text + Get<TextBox>(job.Max).Text);
        }

        // 全选后：选中导出（CSV、TXT）写出每一行，全部关键词导出与全部导出也写出每一行
        [Theory, InlineData("ztc"), InlineData("mf"), InlineData("tc"), InlineData("yzs")]
        public void TickAllThenExportsWriteEveryRow(string kind)
        {
            Job job = Jobs[kind];
            Bind(kind);
            Get<CheckBox>(job.Check).Checked = true;
            Click(job.SelCsv);
            string[] csv = Saved(job.SelCsvName);
            Assert.StartsWith("序列,", csv[0]);
            Assert.Equal(Kw.Select((k, i) => (i + 1) + "," + k + ","), csv.Skip(1).Select(l => l.Substring(0, l.IndexOf(',', l.IndexOf(',') + 1) + 1)));
            Click(job.SelTxt);
            Assert.Equal(Kw, Saved(job.SelTxtName));
            Click(job.AllTxt);
            Assert.Equal(Kw, Saved(job.AllTxtName));
            if (job.AllCsv != null)
            {
                // 全部导出：每个值在它的表头下（看序列、关键词与直通车三列）
                Click(job.AllCsv);
                string[] all = File.ReadAllLines(dialogs.Saved.Last(), Encoding.Default);
                Assert.StartsWith("序列,关键词,", all[0]);
                int ztc = Array.IndexOf(all[0].Split(','), "直通车");
                Assert.Equal(Kw.Select((k, i) => (i + 1) + "," + k + "," + (1.5 + i)), all.Skip(1).Select(l => l.Split(',')).Select(f => f[0] + "," + f[1] + "," + f[ztc]));
            }
            Assert.Equal(job.AllCsv != null ? 4 : 3, dialogs.Messages.Count(m => m == "数据已经成功导出!"));
        }

        // 双击一行只勾这一行，选中关键词导出只写它
        [Theory, InlineData("ztc"), InlineData("mf"), InlineData("tc"), InlineData("yzs")]
        public void DoubleClickTicksThatRow(string kind)
        {
            Job job = Jobs[kind];
            RadGridView grid = Bind(kind);
            typeof(DataGridView).GetMethod("OnCellMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(1, 1, 5, 5, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0)) });
            Assert.Equal("True", grid.Rows[1].Cells[job.Tick].Value);
            Click(job.SelTxt);
            Assert.Equal(new[] { "女鞋" }, Saved(job.SelTxtName));
        }

        // 清空后表里只剩新行，导出报"筛选结果为空！"
        [Theory, InlineData("ztc"), InlineData("mf"), InlineData("tc"), InlineData("yzs")]
        public void ClearEmptiesTheGrid(string kind)
        {
            Job job = Jobs[kind];
            RadGridView grid = Bind(kind);
            Click(job.Clear);
            Assert.Equal(1, grid.Rows.Count);
            Click(job.SelCsv);
            Assert.Equal(new[] { "筛选结果为空！" }, dialogs.Messages);
        }

        // 魔方表按带 % 的列排序时按数值排（降序 12% > 9.5% > 3%）
        [Fact]
        public void MofangSortsPercentTextByValue()
        {
            RadGridView grid = Bind("mf");
            grid.Sort(grid.Columns["mfZhl"], ListSortDirection.Descending);
            Assert.Equal(new[] { "女鞋", "男鞋", "童鞋" }, Column(grid, 1, 3));
        }

        // 逐鹿推荐指数（直通车价名次 − 序列）：直通车价为 0 的词共用一个名次，每次查询重新排
        [Theory, InlineData("mf"), InlineData("tc"), InlineData("yzs")]
        public void ZeroPricedWordsShareOneRankEachQuery(string kind)
        {
            RadGridView grid = Bind(kind, 0m, 2m, 0m);
            Func<int, double> rank = i => Convert.ToDouble(grid.Rows[i].Cells[grid.Columns.Count - 2].Value) + i + 1;
            Assert.Equal(rank(0), rank(2));
            Bind(kind, 0m);
            Assert.Equal(1, rank(0));
        }

        // 直通车的种子词框里只有回车当 Tab 用，别的对话键（Esc）不挪焦点
        [Fact]
        public void OnlyEnterMovesOnFromTheSeedBox()
        {
            RichTextBox box = Get<RichTextBox>("rtbZTC");
            Show(box);
            form.ActiveControl = box;
            Call("ProcessDialogKey", Keys.Escape);
            Assert.Same(box, form.ActiveControl);
            Call("ProcessDialogKey", Keys.Enter);
            Assert.NotSame(box, form.ActiveControl);
        }

        // 淘词：答复解析出错时报出错误，按钮回到"查  询"
        [Fact]
        public void TaoCiParseErrorResetsTheButton()
        {
            Serve("[[{\"kw\":\"鞋\"},{\"kw\":\"靴\"}]]");
            Open(Get<WebBrowser>("webBrowser1"), "http://www.taobao.com/");
            form.MfDLType = "p";
            Set("txtGjc", "鞋");
            Get<Button>("btnCx").Text = "停 止";
            Call("TaoCiThread", "昨天");
            Assert.Contains("IndexOutOfRange", dialogs.Messages.Single());
            Assert.Equal("查  询", Get<Button>("btnCx").Text);
        }

        // 一键式：只进了直通车、魔方页面没打开时不查询，按钮仍是"查 询"
        [Fact]
        public void YzsQueryWithoutDataCubeLeavesTheButton()
        {
            Serve("<html></html>");
            Open(Get<WebBrowser>("loginweb"), "http://subway.simba.taobao.com/home.htm?");
            Set("txtYzsGjc", "鞋");
            Click("btnYzsCx");
            Assert.Equal("查 询", Get<Button>("btnYzsCx").Text);
        }

        // 一键式加类目热词：按所选时段查询，转化率同其它行记成百分数
        [Fact]
        public void YzsCategoryWordsFollowThePeriodInPercent()
        {
            List<string> asked = Serve("[[{\"kw\":\"鞋\",\"rs\":1,\"cs\":2,\"dj\":3,\"sc\":0.1,\"cl\":0.2,\"cj\":4,\"zh\":0.0346,\"pp\":1.5}]]");
            Open(Get<WebBrowser>("webBrowser1"), "http://www.taobao.com/");
            form.MfDLType = "p";
            form.StrDrp = "最近7天";
            DataTable dt = Table("Yzs_ID:Int32,Yzs_GJC,Yzs_SsTimes:Int32,Yzs_BBCounts,Yzs_ZHL,Yzs_ZTC:Decimal,Yzs_Jq:Double");
            Call("YzsMf", dt);
            lock (asked) Assert.Contains(asked, l => l.Contains("/proxy/query/1120/") && l.Contains("/tid:7/"));
            Assert.Equal("3.46%", dt.Rows[0]["Yzs_ZHL"]);
        }

        // 自组词：主词根配各副词列组合（先前因缺副词而未组合的词不留到下一次），导出，清空后导出无词可写
        [Fact]
        public void ZuciCombinesExportsAndClears()
        {
            Control page = Get<TabItem>("tabItem5").ContentPanel;
            page.Controls["txt10"].Text = "衬衫";
            page.Controls["txt11"].Text = "卫衣";
            Click("btnzuci");
            Assert.Equal(new[] { "请填写副词列！！" }, dialogs.Messages);
            page.Controls["txt11"].Text = "";
            page.Controls["txt10"].Text = "鞋";
            page.Controls["txt20"].Text = "男";
            page.Controls["txt30"].Text = "夏季";
            Click("btnzuci");
            string[] expected = { "鞋 男", "鞋 夏季", "鞋 男 夏季" };
            RadGridView grid = Get<RadGridView>("datagvResult");
            Assert.Equal(3, grid.Rows.Count);
            Assert.Equal(expected, Column(grid, 1, 3));
            Assert.Equal(new[] { "1", "2", "3" }, Column(grid, 0, 3));
            Click("btnEx");
            Assert.Equal(expected, Saved("自组词关键词.txt"));
            Click("btnZhQk");
            Assert.Equal(0, grid.Rows.Count);
            Click("btnEx");
            Assert.Equal("请提取关键词", dialogs.Messages.Last());
        }

        // 关键词筛选：从三个结果表导入关键词
        [Fact]
        public void PullKeywordsFromResultGrids()
        {
            Bind("ztc");
            Bind("mf");
            Bind("tc");
            Click("btnSxDR");
            Assert.Equal(string.Concat(Enumerable.Repeat(string.Join("", Kw.Select(k => k + "\r\n")), 3)), Get<TextBox>("txtNoising").Text);
        }

        // 关键词筛选：按 GB2312 读入文本，接在已有内容之后
        [Fact]
        public void ImportAppendsGb2312Text()
        {
            string file = Path.Combine(dir, "in.txt");
            File.WriteAllText(file, "红鞋\r\n蓝鞋\r\n", Encoding.GetEncoding("GB2312"));
            dialogs.OpenFile = file;
            Set("txtNoising", "已有\r\n");
            Click("btnImport");
            Assert.Equal("已有\r\n红鞋\r\n蓝鞋\r\n", Get<TextBox>("txtNoising").Text);
        }

        // 关键词筛选：去重复行、去重复词、按过滤词删行、清空
        [Theory]
        [InlineData("btnClearRepeat", "a\r\nb+a\r\n\r\nc", "", "a\r\nb\r\nc\r\n")]
        [InlineData("btnClearAll", "红 鞋\r\n鞋 男", "", "红 鞋 男 ")]
        [InlineData("btnNoising", "红鞋价格\r\n蓝鞋\r\n鞋图片", "价格+图片", "蓝鞋\r\n")]
        [InlineData("btnSxQk", "红鞋", "", "")]
        public void CleanUpRewritesTheText(string button, string text, string keys, string expected)
        {
            Set("txtNoising", text);
            Set("txtNosingKey", keys);
            Click(button);
            Assert.Equal(expected, Get<TextBox>("txtNoising").Text);
        }

        // 关键词筛选：在框里键入的词（回车分行）照样逐行去重
        [Fact]
        public void TypedKeywordLinesAreDeduped()
        {
            TextBox box = Get<TextBox>("txtNoising");
            Show(box);
            FormDriver.Type(box, "a a Return b b Return a a");
            FormDriver.Pump(() => box.Lines.Length == 3 && box.Lines[2] == "aa");
            Click("btnClearRepeat");
            Assert.Equal("aa\r\nbb\r\n", box.Text);
        }

        // 关键词筛选：导出为"筛选关键词.txt"，一行一词
        [Fact]
        public void CleanUpExportWritesLines()
        {
            Set("txtNoising", "红鞋\r\n蓝鞋");
            Click("btnDaoChu");
            Assert.Equal(new[] { "红鞋", "蓝鞋" }, Saved("筛选关键词.txt"));
        }

        // 页面取词：结果表的行头里画着行号（看第 2 行，第 1 行的行头是当前行的箭头）
        [Fact]
        public void ResultGridsNumberTheirRows()
        {
            RadGridView grid = Get<RadGridView>("dataGVbaidu");
            Show(grid);
            Call("BindDataSome", Table("关键词,链接", new object[] { "鞋", "u1" }, new object[] { "靴", "u2" }), grid);
            Assert.True(FormDriver.Draws(grid, grid.GetCellDisplayRectangle(-1, 1, false), grid.RowHeadersDefaultCellStyle.ForeColor));
        }

        // 页面取词：换了关键词，已取的词、词与链接表和四个结果表都清空
        [Fact]
        public void NewSeedResetsCrawlResults()
        {
            DataTable keyUrl = Get<DataTable>("dtKeyUrl");
            keyUrl.Rows.Add("鞋", "http://s.taobao.com/search?q=鞋");
            Get<ArrayList>("strkey").Add("鞋");
            string[] grids = { "dataGvTaobao", "dataGVbaidu", "dataGVSouGou", "dataGVSOso" };
            foreach (string name in grids)
                Call("BindDataSome", Table("关键词,链接", new object[] { "鞋", "http://s.taobao.com/search?q=鞋" }), Get<RadGridView>(name));
            Assert.Equal(1, Get<RadGridView>("dataGVSOso").Rows.Count);
            Set("txtSearch", "靴");
            Assert.Empty(Get<ArrayList>("strkey"));
            Assert.Equal(0, keyUrl.Rows.Count);
            Assert.All(grids, name => Assert.Equal(0, Get<RadGridView>(name).Rows.Count));
        }

        // 页面取词：没在提取时按取消什么也不做；每次提取结束只走一遍完成处理
        [Fact]
        public void CancelWaitsForARunAndEachRunCompletesOnce()
        {
            Click("btnCancle");
            Button extract = Get<Button>("btnExtract");
            Assert.Equal("提取关键词", extract.Text);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Set("txtSearch", "鞋");
            foreach (string ck in new[] { "taobaoCk", "baiduCk", "sougouCk", "sosoCk" })
                Get<CheckBox>(ck).Checked = false;
            for (int run = 0; run < 2; run++)
            {
                Click("btnExtract");
                FormDriver.Pump(() => extract.Text == "提取关键词");
            }
            BackgroundWorker worker = Get<BackgroundWorker>("backgroundWorker1");
            Assert.Single(((Delegate)typeof(BackgroundWorker).GetField("RunWorkerCompleted", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(worker)).GetInvocationList());
        }

        // 页面取词：双击结果行用 IE 打开该行的链接（IExplore.exe 的替身在测试目录里，程序在自己目录里起动时找到它）
        [Fact]
        public void DoubleClickOpensTheLinkInIE()
        {
            string[] grids = { "dataGvTaobao", "dataGVbaidu", "dataGVSouGou", "dataGVSOso" };
            string log = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "IExplore.log");
            File.Delete(log);
            Environment.CurrentDirectory = Path.GetDirectoryName(log);
            for (int i = 0; i < grids.Length; i++)
            {
                RadGridView grid = Get<RadGridView>(grids[i]);
                Call("BindDataSome", Table("关键词,链接", new object[] { "鞋", "http://s.taobao.com/search?q=" + i }), grid);
                typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
                FormDriver.Pump(() => File.Exists(log) && File.ReadAllLines(log).Length == i + 1);
            }
            Assert.Equal(grids.Select((g, i) => "http://s.taobao.com/search?q=" + i), File.ReadAllLines(log));
        }

        /// <summary>
        /// 模态对话框：界面线程上每 100ms 看最上层窗口。保存框转到 dir、填入程序建议的文件名，打开框转到 OpenFile
        /// 所在目录、填入它，再按下按钮；消息框记下正文后按"是"
        /// </summary>
        private sealed class Dialogs : IDisposable
        {
            private readonly Timer timer = new Timer { Interval = 100 };
            private readonly string dir;
            private bool pending;
            public readonly List<string> Messages = new List<string>();
            public readonly List<string> Saved = new List<string>();
            public string OpenFile;

            public Dialogs(string dir)
            {
                this.dir = dir;
                timer.Tick += Tick;
                timer.Start();
            }

            private void Tick(object sender, EventArgs e)
            {
                Form top = Application.OpenForms[Application.OpenForms.Count - 1];
                if (pending || !top.Modal)
                    return;
                FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    Messages.Add((string)text.GetValue(top));
                    top.DialogResult = DialogResult.Yes;
                    return;
                }
                ComboBox name = top.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                Button button = top.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
                Control view = top.Controls.Cast<Control>().FirstOrDefault(c => c.GetType().Name == "MWFFileView");
                if (name == null || button == null || view == null)
                    return;
                string file = button.Text == "Open" ? OpenFile : Path.Combine(dir, Path.GetFileName(name.Text) == "" ? "导出.txt" : Path.GetFileName(name.Text));
                view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(file) });
                name.Text = file;
                if (button.Text == "Save")
                    Saved.Add(file);
                pending = true;
                top.BeginInvoke((Action)(() => { pending = false; button.PerformClick(); }));
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }
    }
}
