using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GoodsSystem;
using Xunit;

namespace Tests
{
    public class GoodsSystemTests : IDisposable
    {
        private readonly Form1 f = FormDriver.Open();
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "gs" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose()
        {
            f.Dispose();
            Directory.Delete(dir, true);
        }

        private string Out(string name) { return Path.Combine(dir, name); }

        /// <summary>按下导出按钮，在保存框里填 file，返回写出的各行</summary>
        private string[] Export(string button, string file)
        {
            Assert.Contains("数据已经成功导出!", FormDriver.Answer(() => f.Press(button), Out(file)));
            return File.ReadAllLines(Out(file), Encoding.Default);
        }

        private static object[] Col(DataGridView g, string column)
        {
            return g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[column].Value).ToArray();
        }

        /// <summary>columns 为 "名[:类型]" 的逗号串，cells 逐行排开</summary>
        private static DataTable Table(string columns, params object[] cells)
        {
            DataTable dt = new DataTable();
            foreach (string[] c in columns.Split(',').Select(c => c.Split(':')))
                dt.Columns.Add(c[0], Type.GetType("System." + (c.Length > 1 ? c[1] : "String")));
            for (int i = 0; i < cells.Length; i += dt.Columns.Count)
                dt.Rows.Add(cells.Skip(i).Take(dt.Columns.Count).ToArray());
            return dt;
        }

        // 与各查询线程交给绑定方法的表同列
        private static DataTable TaoCi()
        {
            return Table("Goods_ID,Goods_GJC,Goods_SsTimes:Int32,Goods_ZB:Double,Goods_DjTimes:Int32,Goods_SCDJTimes:Double,Goods_SSPeoples:Int32,Goods_DJL:Double,Goods_BBCounts:Int32,Goods_ZHL:Double,Goods_ZTC:Decimal,Goods_Jq:Double",
                "1", "连衣裙", 1200, 12.5, 300, 40.1, 900, 25.0, 5000, 3.2, 1.20m, null,
                "2", "连衣裙 夏", 800, 8.1, 150, 30.0, 600, 18.75, 3000, 2.5, 0.80m, null,
                "3", "连衣裙 长款", 300, 3.0, 50, 20.0, 200, 16.67, 1200, 1.5, 1.50m, null);
        }

        private static DataTable Ztc()
        {
            return Table("ZtcXh,ZtcXGC,ZtcSSL:Int32,ZTCSc:Double,ZtcJq:Double",
                "1", "连衣裙", 5000, 1.2, null, "2", "连衣裙 韩版", 2000, 1.5, null, "3", "连衣裙 夏季", 800, 0.9, null);
        }

        private static DataTable Mofang()
        {
            return Table("Mf_ID,Mf_GJC,Mf_SsRs:Int32,Mf_SsCs:Int32,Mf_DjTimes:Int32,Mf_SCDJTimes:Double,Mf_Djl:Double,Mf_Cjs:Int32,Mf_ZHL:Double,Mf_ZTC:Decimal,Mf_Jq:Double",
                "1", "连衣裙", 900, 1200, 300, 40.1, 25.0, 60, 3.2, 1.20m, null,
                "2", "雪纺连衣裙", 500, 800, 150, 30.0, 18.75, 20, 2.5, 0.80m, null,
                "3", "长款连衣裙", 100, 300, 50, 20.0, 16.67, 5, 1.5, 1.50m, null);
        }

        private static DataTable Yzs()
        {
            return Table("Yzs_ID,Yzs_GJC,Yzs_SsTimes:Int32,Yzs_BBCounts,Yzs_ZHL:Double,Yzs_ZTC:Decimal,Yzs_Jq:Double",
                "1", "连衣裙", 1200, "5000", 3.2, 1.20m, null, "2", "连衣裙 夏", 800, "3000", 2.5, 0.80m, null, "3", "连衣裙 长款", 600, "100", 1.0, 1.50m, null);
        }

        // ---- 程序启动与侧边菜单 ----

        private static readonly string Bin = Path.GetDirectoryName(typeof(Form1).Assembly.Location);

        private static string Version()
        {
            XmlDocument ver = new XmlDocument();
            ver.Load(Path.Combine(Bin, "Versions.xml"));
            return ver.SelectSingleNode("//VerdionsNum").InnerText;
        }

        // 在自己的目录里起 GoodsSystem.exe，经 http_proxy 问版本时由这里的小代理答 version；then 之后结束它，返回它问的请求
        private static string RunProgram(string version, Action<Process> then)
        {
            TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            ProcessStartInfo psi = new ProcessStartInfo("mono", "GoodsSystem.exe") { WorkingDirectory = Bin, UseShellExecute = false };
            psi.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                string request = "";
                while (request.IndexOf("GetVerNumer") < 0 && proxy.Server.Poll(30000000, SelectMode.SelectRead))
                {
                    using (TcpClient c = proxy.AcceptTcpClient())
                    {
                        request = ReadRequest(c.GetStream());
                        string body = request.IndexOf("GetVerNumer") < 0 ? "" : "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                            + "<GetVerNumerResponse xmlns=\"http://tempuri.org/\"><GetVerNumerResult>" + version + "</GetVerNumerResult></GetVerNumerResponse></soap:Body></soap:Envelope>";
                        byte[] reply = Encoding.UTF8.GetBytes((body == "" ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
                            + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body);
                        c.GetStream().Write(reply, 0, reply.Length);
                    }
                }
                then(p);
                if (!p.HasExited) p.Kill();
                proxy.Stop();
                return request;
            }
        }

        // 它向更新服务问版本，得到与 Versions.xml 相同的版本后照常运行
        [Fact]
        public void ProgramStartsAndChecksItsVersion()
        {
            bool running = false;
            string request = RunProgram(Version(), p => running = !p.WaitForExit(3000));
            Assert.StartsWith("POST http://ws.goodssystem.local/Update.asmx", request);
            Assert.Contains("SOAPAction: \"http://tempuri.org/GetVerNumer\"", request);
            Assert.True(running);
        }

        // 更新服务报出新版本：提示"已经发布最新版本，请更新"，确认后程序退出并起动它旁边的 ZcUpdate.exe
        [Fact]
        public void NewerVersionEndsTheProgramAndStartsTheUpdater()
        {
            string log = Path.Combine(Bin, "ZcUpdate.log");
            File.Delete(log);
            bool exited = false;
            RunProgram(Version() + ".1", p =>
            {
                // 提示框有输入焦点：按回车确认（框出现之前的回车只在主窗体里移焦点）
                for (int i = 0; i < 20 && !exited; i++)
                {
                    Process.Start("xdotool", "key Return").WaitForExit();
                    exited = p.WaitForExit(1000);
                }
            });
            Assert.True(exited);
            for (int i = 0; i < 100 && !File.Exists(log); i++) Thread.Sleep(100);
            Assert.True(File.Exists(log));
        }

        // 检查更新：与更新服务（网站替身）的版本相同时显示"已是最新版本,无需更新"，链接文字复原。
        // 程序在 Application.StartupPath（这里是测试运行器的目录）读 Versions.xml，测试期间放一份在那里
        [Fact]
        public void CheckForUpdateSaysUpToDate()
        {
            string copy = Path.Combine(Application.StartupPath, "Versions.xml");
            File.Copy(Path.Combine(Bin, "Versions.xml"), copy, true);
            try
            {
                LinkLabel link = f.Get<LinkLabel>("lbtnGx");
                FormDriver.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                FormDriver.Pump(() => link.Text == "检查更新");
                Assert.Equal("已是最新版本,无需更新", f.Get<Label>("lbBbTs").Text);
            }
            finally { File.Delete(copy); }
        }

        private static string ReadRequest(NetworkStream s)
        {
            StringBuilder sb = new StringBuilder();
            byte[] buf = new byte[8192];
            int head;
            while ((head = sb.ToString().IndexOf("\r\n\r\n")) < 0) sb.Append(Encoding.UTF8.GetString(buf, 0, s.Read(buf, 0, buf.Length)));
            string h = sb.ToString(0, head);
            int i = h.IndexOf("Content-Length: ");
            int length = i < 0 ? 0 : int.Parse(h.Substring(i + 16).Split('\r')[0]);
            while (Encoding.UTF8.GetByteCount(sb.ToString()) < head + 4 + length) sb.Append(Encoding.UTF8.GetString(buf, 0, s.Read(buf, 0, buf.Length)));
            return sb.ToString();
        }

        // 侧边菜单：sib1..sib10 各翻到第 0..9 页，只有被点的那个高亮；窗体从第 0 页（登录）开始
        [Fact]
        public void SideMenuTurnsToItsPage()
        {
            TabControl tb = f.Get<TabControl>("tbGjcSX");
            Assert.Equal(0, tb.SelectedIndex);
            for (int i = 1; i <= 10; i++)
            {
                f.Press("sib" + i);
                Assert.Equal(i - 1, tb.SelectedIndex);
                Assert.Equal(new[] { i }, Enumerable.Range(1, 10).Where(k => f.Get<skinLibrary.skinImageButton>("sib" + k).Selected));
            }
        }

        // ---- 窗口：托盘、拖动、提示条、回车 ----

        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);

        // 关窗或最小化都藏进托盘；双击托盘图标或菜单"打开"复原，"退出"结束程序。
        // Xvfb 上没有窗口管理器：最小化由这里像窗口管理器那样给窗口标上 _NET_WM_STATE_HIDDEN
        [Fact]
        public void TrayHidesAndRestoresTheWindow()
        {
            NotifyIcon icon = f.Get<NotifyIcon>("notifyIcon1");
            Action<bool> inTray = yes => Assert.Equal(new[] { yes, !yes }, new[] { icon.Visible, f.Visible });
            f.Close();
            inTray(true);
            FormDriver.Raise(icon, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            inTray(false);
            f.Close();
            f.Get<ToolStripMenuItem>("打开ToolStripMenuItem").PerformClick();
            inTray(false);
            Type hwnd = typeof(Control).Assembly.GetType("System.Windows.Forms.Hwnd");
            IntPtr window = (IntPtr)hwnd.GetProperty("WholeWindow").GetValue(hwnd.GetMethod("ObjectFromHandle").Invoke(null, new object[] { f.Handle }));
            IntPtr x = XOpenDisplay(IntPtr.Zero), hidden = XInternAtom(x, "_NET_WM_STATE_HIDDEN", false);
            XChangeProperty(x, window, XInternAtom(x, "_NET_WM_STATE", false), (IntPtr)4, 32, 0, ref hidden, 1);
            XCloseDisplay(x);
            FormDriver.Pump(() => !f.Visible);
            inTray(true);
            f.Get<ToolStripMenuItem>("退出ToolStripMenuItem").PerformClick();
            FormDriver.Pump(() => f.IsDisposed);
        }

        // 按住左键在 panel1 上移动，窗口随鼠标移动；不按键移动不动
        [Fact]
        public void DraggingTheTopPanelMovesTheWindow()
        {
            Panel panel = f.Get<Panel>("panel1");
            f.Location = new System.Drawing.Point(100, 100);
            FormDriver.Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            FormDriver.Raise(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0));
            Assert.Equal(new System.Drawing.Point(120, 115), f.Location);
            FormDriver.Raise(panel, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 50, 50, 0));
            Assert.Equal(new System.Drawing.Point(120, 115), f.Location);
        }

        // 登录页的提示条由"关闭"藏起
        [Fact]
        public void NoticeClosesWithItsButton()
        {
            Control notice = f.Get<Control>("show");
            Assert.True(notice.Visible);
            f.Press("btnIn");
            Assert.False(notice.Visible);
        }

        // 回车当 Tab：焦点移到下一个框；关键词过滤框里的回车不移焦点
        [Fact]
        public void EnterMovesFocusExceptInTheFilterBox()
        {
            Func<Control, Control> enter = c =>
            {
                for (Control p = c; p != null; p = p.Parent)
                    if (p is TabPage) ((TabControl)p.Parent).SelectedTab = (TabPage)p;
                c.Focus();
                typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { Keys.Enter });
                return f.ActiveControl;
            };
            Control words = f.Get<TabControl>("tbZiZC").Controls[0];
            Assert.Same(words.Controls["txt11"], enter(words.Controls["txt10"]));
            Assert.Same(f.Get<TextBox>("txtNoising"), enter(f.Get<TextBox>("txtNoising")));
        }

        // ---- 关键词工具（离线部分）----

        // 词根自组：主词根 × 各副词列的组合进表格，导出为文本；先前因缺主词根而未组合的词不留到下一次
        [Fact]
        public void CombinesRootsWithModifiersAndExports()
        {
            Control words = f.Get<TabControl>("tbZiZC").Controls[0];
            words.Controls["txt22"].Text = "长款";
            Assert.Equal(new[] { "主词根不能为空！！" }, FormDriver.Answer(() => f.Press("btnzuci")));
            words.Controls["txt22"].Text = "";
            words.Controls["txt10"].Text = "连衣裙";
            words.Controls["txt20"].Text = "韩版";
            words.Controls["txt21"].Text = "夏";
            words.Controls["txt30"].Text = "新款";
            f.Press("btnzuci");
            DataGridView result = f.Get<DataGridView>("datagvResult");
            Assert.Equal(new object[] { "连衣裙 韩版", "连衣裙 夏", "连衣裙 新款", "连衣裙 韩版 新款", "连衣裙 夏 新款" }, Col(result, "zcGjc"));
            Assert.Equal(5, result.Rows[4].Cells[0].Value);
            Assert.Equal(Col(result, "zcGjc"), Export("btnEx", "zc.txt"));
        }

        // 页面取词：未提取时按取消什么也不做；提取几次，完成处理都只挂一个（不勾引擎，四个线程即刻结束）
        [Fact]
        public void ExtractionCancelsOnlyWhileRunningAndCompletesOnce()
        {
            Button extract = f.Get<Button>("btnExtract");
            f.Press("btnCancle");
            Assert.Equal("提取关键词", extract.Text);
            SynchronizationContext runner = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());   // 完成处理回到界面线程
            try
            {
                f.Get<TextBox>("txtSearch").Text = "连衣裙";
                for (int i = 0; i < 2; i++)
                {
                    f.Press("btnExtract");
                    FormDriver.Pump(() => extract.Text == "提取关键词");
                }
            }
            finally { SynchronizationContext.SetSynchronizationContext(runner); }
            BackgroundWorker bw = f.Get<BackgroundWorker>("backgroundWorker1");
            Assert.Single(((Delegate)typeof(BackgroundWorker).GetField("RunWorkerCompleted", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bw)).GetInvocationList());
        }

        // 直通车关键词框：导入 GB2312 文本（追加），去重（换行与 + 都分词），清空
        [Fact]
        public void ZtcKeywordListImportsDedupesAndClears()
        {
            File.WriteAllText(Out("in.txt"), "连衣裙\r\n连衣裙+韩版\r\n", Encoding.GetEncoding("GB2312"));
            RichTextBox rtb = f.Get<RichTextBox>("rtbZTC");
            rtb.Text = "韩版\n";
            FormDriver.Answer(() => f.Press("btnZTC_DR"), Out("in.txt"));
            Assert.Equal(new[] { "韩版", "连衣裙", "连衣裙+韩版" }, rtb.Lines.Where(l => l != ""));
            f.Press("btnZTC_GL");
            Assert.Equal(new[] { "韩版", "连衣裙" }, rtb.Lines.Where(l => l != ""));
            f.Press("btnZTC_QC");
            Assert.Equal("", rtb.Text);
        }

        // 关键词过滤：从三个结果表导入关键词，去重，去掉含过滤词的行，导出，清空
        [Fact]
        public void KeywordCleanUpImportsDedupesFiltersAndExports()
        {
            f.Call("SetData", Ztc());
            f.Call("MfDataBind", Mofang());
            f.Call("TaoCiDataBind", TaoCi());
            TextBox box = f.Get<TextBox>("txtNoising");
            f.Press("btnSxDR");
            Assert.Equal(9, box.Lines.Count(l => l != ""));
            f.Press("btnClearRepeat");
            Assert.Equal(new[] { "连衣裙", "连衣裙 韩版", "连衣裙 夏季", "雪纺连衣裙", "长款连衣裙", "连衣裙 夏", "连衣裙 长款" }, box.Lines.Where(l => l != ""));
            f.Get<TextBox>("txtNosingKey").Text = "夏+长款";
            f.Press("btnNoising");
            Assert.Equal("连衣裙\r\n连衣裙 韩版\r\n雪纺连衣裙\r\n", box.Text);
            Assert.Equal(new[] { "连衣裙", "连衣裙 韩版", "雪纺连衣裙" }, Export("btnDaoChu", "sx.txt"));
            f.Press("btnSxQk");
            Assert.Equal("", box.Text);
        }

        // 关键词过滤：在框里键入的词（回车分行）照样逐行去重
        [Fact]
        public void TypedKeywordLinesAreDeduped()
        {
            TextBox box = f.Get<TextBox>("txtNoising");
            f.Press("sib8");
            FormDriver.Type(box, "a a Return b b Return a a");
            FormDriver.Pump(() => box.Lines.Length == 3 && box.Lines[2] == "aa");
            f.Press("btnClearRepeat");
            Assert.Equal("aa\r\nbb\r\n", box.Text);
        }

        // ---- 结果表：范围筛选、双击勾选、全选、导出 ----

        // 淘词：逐鹿推荐指数 = 直通车价排名 − 序列；按搜索量区间筛选后重新编号
        [Fact]
        public void TaoCiRowsFilterTickAndExport()
        {
            f.Call("TaoCiDataBind", TaoCi());
            DataGridView g = f.Get<DataGridView>("dtTaoCi");
            Assert.Equal(new object[] { 1.0, 1.0, -2.0 }, Col(g, "Goods_Jq"));
            f.Get<ComboBox>("comboBox4").SelectedItem = "搜索量";
            f.Get<TextBox>("txt5").Text = "100";
            f.Get<TextBox>("txt6").Text = "1000";
            f.Press("btnSxTc");
            Assert.Equal(new object[] { "连衣裙 夏", "连衣裙 长款" }, Col(g, "gjc"));
            Assert.Equal(new object[] { "1", "2" }, Col(g, "xh"));
            FormDriver.DoubleClick(g, 1);
            Assert.Equal(new object[] { null, "True" }, Col(g, "Change"));
            Assert.Equal("1,连衣裙 长款,300,3,50,20,200,16.67,1200,1.5,1.50,-2", Export("btnDcXz", "xz.csv")[1]);
            Assert.Equal(new[] { "连衣裙 长款" }, Export("btnDcXZGJZ", "xz.txt"));
            Assert.Equal(new[] { "连衣裙 夏", "连衣裙 长款" }, Export("btnDcGJZ", "all.txt"));
            Assert.Equal(new[] { "序列,关键词,搜索次数,占比(%),点击次数,商城点击比(%),搜索人数,点击率(%),当前宝贝数,转化率,直通车",
                "1,连衣裙 夏,800,8.1,150,30,600,18.75,3000,2.5,0.80", "2,连衣裙 长款,300,3,50,20,200,16.67,1200,1.5,1.50" }, Export("btnDc", "all.csv"));
            f.Get<CheckBox>("ckTcQx").Checked = true;
            Assert.Equal(new object[] { "True", "True" }, Col(g, "Change"));
            f.Get<CheckBox>("ckTcQx").Checked = false;
            Assert.Equal(new object[] { "False", "False" }, Col(g, "Change"));
        }

        // 直通车：推荐指数 = 平均出价排名 − 序列；搜索量只填下限时取不小于它的行
        [Fact]
        public void ZtcRowsFilterTickAndExport()
        {
            f.Call("SetData", Ztc());
            DataGridView g = f.Get<DataGridView>("dtZTC");
            Assert.Equal(new object[] { 1.0, -1.0, 0.0 }, Col(g, "ZtcJq"));
            f.Get<ComboBox>("comboBox2").SelectedItem = "搜索量";
            f.Get<TextBox>("txt1").Text = "1000";
            f.Press("btnZtcSX");
            Assert.Equal(new object[] { "连衣裙", "连衣裙 韩版" }, Col(g, "ZtcXGC"));
            FormDriver.DoubleClick(g, 1);
            Assert.Equal(new object[] { null, "True" }, Col(g, "ZtcXZ"));
            Assert.Equal("1,连衣裙 韩版,2000,1.5,-1,", Export("btnZTC_DCXZ", "xz.csv")[1]);
            Assert.Equal(new[] { "连衣裙 韩版" }, Export("btnZTC_XZGJC", "xz.txt"));
            f.Get<CheckBox>("ckZtcQX").Checked = true;
            Assert.Equal(new object[] { "True", "True" }, Col(g, "ZtcXZ"));
            Assert.Equal(new[] { "序列,相关词,搜索量,市场平均价", "1,连衣裙,5000,1.2,", "2,连衣裙 韩版,2000,1.5," }, Export("btnZtc_DC", "all.csv"));
            Assert.Equal(new[] { "连衣裙", "连衣裙 韩版" }, Export("btnZTC_GJC", "all.txt"));
        }

        // 魔方类目词：推荐指数同上；按直通车价区间筛选
        [Fact]
        public void MofangRowsFilterTickAndExport()
        {
            f.Call("MfDataBind", Mofang());
            DataGridView g = f.Get<DataGridView>("dvMofang");
            Assert.Equal(new object[] { 1.0, 1.0, -2.0 }, Col(g, "Mf_Jq"));
            f.Get<ComboBox>("comboBox3").SelectedItem = "直通车";
            f.Get<TextBox>("txt3").Text = "1";
            f.Get<TextBox>("txt4").Text = "2";
            f.Press("btnSxMf");
            Assert.Equal(new object[] { "连衣裙", "长款连衣裙" }, Col(g, "mfGjc"));
            Assert.Equal("1,连衣裙,900,1200,300,40.1,25,60,3.2,1.20,", Export("btnMfDc", "all.csv")[1]);
            Assert.Equal(new[] { "连衣裙", "长款连衣裙" }, Export("btnMfDcGJC", "all.txt"));
            FormDriver.DoubleClick(g, 1);
            Assert.Equal(new object[] { null, "True" }, Col(g, "mfQx"));
            Assert.Equal("1,长款连衣裙,100,300,50,20,16.67,5,1.5,1.50,-2,", Export("btnMfDcXz", "xz.csv")[1]);
            Assert.Equal(new[] { "长款连衣裙" }, Export("btnMfDcXzGJC", "xz.txt"));
            f.Get<CheckBox>("ckMfQx").Checked = true;
            Assert.Equal(new object[] { "True", "True" }, Col(g, "mfQx"));
        }

        // 一键式：同词只留搜索量最高的一条，按搜索量排序号；按转化率下限筛选
        [Fact]
        public void YzsRowsFilterTickAndExport()
        {
            f.Call("YzsDataBind", Table("Yzs_ID,Yzs_GJC,Yzs_SsTimes:Int32,Yzs_BBCounts,Yzs_ZHL:Double,Yzs_ZTC:Decimal,Yzs_Jq:Double",
                "1", "连衣裙", 600, "100", 1.0, 0.50m, null, "2", "连衣裙 夏", 800, "3000", 2.5, 1.50m, null, "3", "连衣裙", 1200, "5000", 3.2, 1.20m, null));
            DataGridView g = f.Get<DataGridView>("dvYzs");
            Assert.Equal(new object[] { "连衣裙", "连衣裙 夏" }, Col(g, "yzsGjc"));
            Assert.Equal(new object[] { 1200, 800 }, Col(g, "yzsSsl"));
            Assert.Equal(new object[] { 1.0, -1.0 }, Col(g, "yzsJq"));
            f.Get<ComboBox>("comboBox5").SelectedItem = "转化率";
            f.Get<TextBox>("txt7").Text = "3";
            f.Press("skinButton1");
            Assert.Equal(new object[] { "连衣裙" }, Col(g, "yzsGjc"));
            FormDriver.DoubleClick(g, 0);
            Assert.Equal(new object[] { "True" }, Col(g, "yzsQx"));
            Assert.Equal("1,连衣裙,1200,5000,3.2,1.20,1", Export("btnYzsDCXz", "xz.csv")[1]);
            Assert.Equal(new[] { "连衣裙" }, Export("btnYzsDcXzGjc", "xz.txt"));
            f.Get<CheckBox>("ckYzsQx").Checked = true;
            f.Get<CheckBox>("ckYzsQx").Checked = false;
            Assert.Equal(new object[] { "False" }, Col(g, "yzsQx"));
            Assert.Equal(new[] { "序列,关键词,搜索量,宝贝数量,转化率(%),直通车", "1,连衣裙,1200,5000,3.2,1.20," }, Export("btnYzsDC", "all.csv"));
            Assert.Equal(new[] { "连衣裙" }, Export("btnYzsDcGjc", "all.txt"));
        }

        // 四个筛选：区间含 0 时（只填上限；下限 0 而上限为负）新行占位也不进结果
        [Fact]
        public void FiltersLeaveOutTheNewRowPlaceholder()
        {
            f.Call("SetData", Ztc());
            f.Call("TaoCiDataBind", TaoCi());
            f.Call("MfDataBind", Mofang());
            f.Call("YzsDataBind", Yzs());
            foreach (string[] x in new[] { new[] { "comboBox2", "txt1", "txt2", "btnZtcSX", "dtZTC" }, new[] { "comboBox4", "txt5", "txt6", "btnSxTc", "dtTaoCi" },
                new[] { "comboBox3", "txt3", "txt4", "btnSxMf", "dvMofang" }, new[] { "comboBox5", "txt7", "txt8", "skinButton1", "dvYzs" } })
            {
                f.Get<ComboBox>(x[0]).SelectedItem = "搜索量";
                foreach (string[] range in new[] { new[] { "", "100000" }, new[] { "0", "-1" } })
                {
                    f.Get<TextBox>(x[1]).Text = range[0];
                    f.Get<TextBox>(x[2]).Text = range[1];
                    f.Press(x[3]);
                    Assert.Equal(3, f.Get<DataGridView>(x[4]).Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                }
            }
            Assert.Equal(new object[] { 5000, 2000, 800 }, Col(f.Get<DataGridView>("dtZTC"), "ZtcSSL"));
        }

        // 逐鹿推荐指数：直通车的序列是搜索量名次；出价为 0 的行共用本次结果里头一个 0 价行的价格名次，下一次查询重新取
        [Fact]
        public void RecommendIndexRanksEachQueryOnItsOwn()
        {
            f.Call("SetData", Table("ZtcXh,ZtcXGC,ZtcSSL:Int32,ZTCSc:Double,ZtcJq:Double",
                "1", "连衣裙 夏季", 800, 0.9, null, "2", "连衣裙", 5000, 1.2, null, "3", "连衣裙 韩版", 2000, 1.5, null));
            Assert.Equal(new object[] { "3", "1", "2" }, Col(f.Get<DataGridView>("dtZTC"), "ZtcXh"));
            Assert.Equal(new object[] { 0.0, 1.0, -1.0 }, Col(f.Get<DataGridView>("dtZTC"), "ZtcJq"));
            var binders = new[] { new { Bind = "SetData", Grid = "dtZTC", Jq = "ZtcJq", Price = "ZTCSc", Rows = (Func<DataTable>)Ztc },
                new { Bind = "TaoCiDataBind", Grid = "dtTaoCi", Jq = "Goods_Jq", Price = "Goods_ZTC", Rows = (Func<DataTable>)TaoCi },
                new { Bind = "MfDataBind", Grid = "dvMofang", Jq = "Mf_Jq", Price = "Mf_ZTC", Rows = (Func<DataTable>)Mofang },
                new { Bind = "YzsDataBind", Grid = "dvYzs", Jq = "yzsJq", Price = "Yzs_ZTC", Rows = (Func<DataTable>)Yzs } };
            foreach (var b in binders)
            {
                // 两次查询：序列 1..3 的出价各为 1.2,0,0 与 0,0.8,1.5
                foreach (var q in new[] { new { Prices = new[] { 1.2, 0, 0 }, Jq = new object[] { 0.0, 0.0, -1.0 } }, new { Prices = new[] { 0, 0.8, 1.5 }, Jq = new object[] { 2.0, 0.0, -2.0 } } })
                {
                    DataTable dt = b.Rows();
                    for (int i = 0; i < 3; i++) dt.Rows[i][b.Price] = q.Prices[i];
                    f.Call(b.Bind, dt);
                    Assert.Equal(q.Jq, Col(f.Get<DataGridView>(b.Grid), b.Jq));
                }
            }
        }
    }
}
