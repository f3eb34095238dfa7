using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using GoodsSystem;
using Xunit;

namespace Tests
{
    // 登录后的工作：数据魔方与直通车页面由浏览器引擎替身经 http_proxy 从网站替身取得，cookie 在 WinINet 替身里
    public class GoodsSystemOnlineTests : IDisposable
    {
        private static readonly string Bin = Path.GetDirectoryName(typeof(Form1).Assembly.Location);
        private readonly Form1 f;
        private readonly string cwd = Environment.CurrentDirectory;
        private readonly SynchronizationContext runner = SynchronizationContext.Current;

        public GoodsSystemOnlineTests()
        {
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")), "http_proxy must point at the WebHosts stand-in");
            Environment.CurrentDirectory = Bin;   // 启动命令先进 exe 所在目录，类目文件按相对路径读
            // 页面载入完成回到界面线程，与程序在 Application.Run 下一样
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            f = FormDriver.Open();
        }

        public void Dispose()
        {
            f.Dispose();
            SynchronizationContext.SetSynchronizationContext(runner);
            Environment.CurrentDirectory = cwd;
        }

        // PELDEREN.PubData 是程序的内部类，登录所得存在它的静态字段里
        private static string Pub(string field)
        {
            return (string)typeof(Form1).Assembly.GetType("PELDEREN.PubData").GetField(field).GetValue(null);
        }

        private static object[] Col(DataGridView g, string column)
        {
            return g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[column].Value).ToArray();
        }

        // 类目文件里的各类目，写成类目框的"名称-类目号"
        private static string[] Cats(string file)
        {
            return XDocument.Load(Path.Combine(Bin, file)).Descendants("item_cat").Select(c => (string)c.Element("name") + "-" + (string)c.Element("cid")).ToArray();
        }

        // 逐鹿推荐指数 = 按直通车价从高到低的名次 − 序号：名次排遍 1..n，且名次越前价越高
        private static void AssertRanked(DataGridView g, string id, string price, string index)
        {
            object[] ids = Col(g, id), prices = Col(g, price), jq = Col(g, index);
            int[] rank = Enumerable.Range(0, ids.Length).Select(i => (int)(double)jq[i] + int.Parse((string)ids[i])).ToArray();
            Assert.Equal(Enumerable.Range(1, ids.Length), rank.OrderBy(r => r));
            decimal[] byRank = Enumerable.Range(0, ids.Length).OrderBy(i => rank[i]).Select(i => Convert.ToDecimal(prices[i])).ToArray();
            Assert.Equal(byRank.OrderByDescending(p => p), byRank);
        }

        // 选版本登录魔方。许可服务总是拒绝，loginweb 一到直通车首页它的处理程序就提示并退出程序；
        // 为测许可检查之后的工作，这里像 FormDriver 摘掉 Form1_Load 那样只摘掉 loginweb_DocumentCompleted，其余照常
        private void SignIn()
        {
            WebBrowser loginweb = f.Get<WebBrowser>("loginweb");
            loginweb.DocumentCompleted -= (WebBrowserDocumentCompletedEventHandler)Delegate.CreateDelegate(typeof(WebBrowserDocumentCompletedEventHandler), f, "loginweb_DocumentCompleted");
            f.Press("btnMfBzb");
            FormDriver.Pump(() => Convert.ToString(loginweb.Url).StartsWith("http://subway.simba.taobao.com/home.htm?") && loginweb.ReadyState == WebBrowserReadyState.Complete);
            Assert.Equal("s", f.MfDLType);
        }

        // 选版本登录，每个提示框一出现就确认（提示框开着时浏览器照样载入页面），直到程序退出；返回各提示
        private List<string> SignInUntilExit(string edition)
        {
            List<string> said = new List<string>();
            FieldInfo text = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 20 })
            {
                t.Tick += delegate
                {
                    foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.Visible && d.DialogResult == DialogResult.None).ToList())
                    {
                        said.Add((string)text.GetValue(d));
                        d.DialogResult = DialogResult.OK;
                    }
                };
                t.Start();
                f.Press(edition);
                FormDriver.Pump(() => f.IsDisposed);
            }
            return said;
        }

        // 选数据魔方专业版：魔方页面给出类目号与用户类目，loginweb 转到直通车首页，许可服务拒绝，提示后程序退出
        [Fact]
        public void EditionSignInEndsAtTheLicenceRefusal()
        {
            string[] seen = null;
            // 记下魔方页面第一次载入完成时登录所得（之后拒绝的处理又把 loginMfWeb 送回标准版页面）
            f.Get<WebBrowser>("loginMfWeb").DocumentCompleted += (o, e) => seen = seen ?? new[] { f.MfDLType, Pub("MFCID") }.Concat(f.Get<ComboBox>("fLm").Items.Cast<string>()).ToArray();
            Assert.Equal(new[] { "您的账户信息无法获取，请检查您的网络..." }, SignInUntilExit("btnMfZyb"));   // 一次拒绝、一个提示，确认后退出
            Assert.Equal("p", seen[0]);
            Assert.Contains(seen[1], Cats("FLm.xml").Select(c => c.Split('-').Last()));
            Assert.Equal(Cats("FLm.xml"), seen.Skip(2));
            Assert.Equal("您的账户信息无法获取，请检查您的网络", f.Get<Label>("lbCustInfo").Text);
        }

        // 许可服务连不上（地址设置指向替身没有的页面）：同样是取不到账户信息，提示后程序退出，不留下登录后的界面
        [Fact]
        public void UnreachableLicenceServiceEndsTheProgramToo()
        {
            FormDriver.Settings["GoodsSystem_localWebService_Service"] = "http://ws.goodssystem.local/Missing.asmx";
            Assert.Equal(new[] { "您的账户信息无法获取，请检查您的网络..." }, SignInUntilExit("btnMfBzb"));
        }

        // 淘词：魔方 1022 报表，所查词排第一，序号依次，逐鹿推荐指数按直通车价排名
        [Fact]
        public void TaoCiQueryListsTheKeywordFirst()
        {
            SignIn();
            f.Get<TextBox>("txtGjc").Text = "连衣裙";
            f.Get<ComboBox>("ComTaoci").SelectedItem = "昨天";
            f.Press("btnCx");
            Assert.Equal("停 止", f.Get<Button>("btnCx").Text);
            FormDriver.Pump(() => f.Get<Button>("btnCx").Text == "查  询");
            DataGridView g = f.Get<DataGridView>("dtTaoCi");
            Assert.Equal(10, Col(g, "gjc").Length);
            Assert.Equal("连衣裙", Col(g, "gjc")[0]);
            Assert.Equal(Enumerable.Range(1, 10).Select(i => (object)i.ToString()), Col(g, "xh"));
            Assert.Equal(100, Col(g, "zb").Sum(z => (double)z), 0);
            AssertRanked(g, "xh", "ztc", "Goods_Jq");
        }

        // 未登录就查淘词：webBrowser1 的页面没有 cookie，照样提示并复原按钮，工作线程不带着异常结束进程
        [Fact]
        public void TaoCiBeforeSignInTellsTheUser()
        {
            WebBrowser wb = f.Get<WebBrowser>("webBrowser1");
            FormDriver.Load(wb, "http://nocookie.example/");
            f.Get<TextBox>("txtGjc").Text = "连衣裙";
            List<string> said = FormDriver.Answer(() => { f.Press("btnCx"); FormDriver.Pump(() => f.Get<Button>("btnCx").Text == "查  询"); });
            Assert.Equal("页面与软件帐号不能同时登录!", said[0]);
        }

        // 魔方类目词：一级类目取自 FLm.xml，二、三级从 SLm.xml、TLm.xml 按父类目填入，逐级选到帆布鞋，按它的类目号查 880 报表，点击率与推荐指数由各数算出；
        // 另选一级类目就按它查
        [Fact]
        public void CategoryHotWordsFollowTheChosenCategory()
        {
            SignIn();
            ComboBox fLm = f.Get<ComboBox>("fLm"), sLm = f.Get<ComboBox>("sLm"), tLm = f.Get<ComboBox>("tLm");
            // 魔方页每载入一次重绑一级类目，不重复；没取到用户类目时只列魔方页给的主类目
            f.Call("fLmBind");
            Assert.Equal(Cats("FLm.xml").Where(c => c.EndsWith("-" + Pub("MFCID"))), fLm.Items.Cast<string>());
            WebBrowser mf = f.Get<WebBrowser>("loginMfWeb"), wb1 = f.Get<WebBrowser>("webBrowser1"), wb2 = f.Get<WebBrowser>("webBrowser2");
            string home = mf.Url.ToString();
            // 魔方站点下没有类目号的页（类目接口的回答）不打断载入完成的处理
            FormDriver.Load(mf, "http://mofang.taobao.com/s/metauser/get");
            FormDriver.Load(wb1, "http://mofang.taobao.com/s/metauser/get");
            // webBrowser1 在别的站点上时，魔方页与 webBrowser2 的魔方页各用自己的 cookie 取类目
            FormDriver.Load(wb1, "http://nocookie.example/");
            FormDriver.Load(mf, home);
            Assert.Equal(Cats("FLm.xml"), fLm.Items.Cast<string>());
            f.Call("fLmBind");
            FormDriver.Load(wb2, home);
            Assert.Equal(Cats("FLm.xml"), fLm.Items.Cast<string>());
            FormDriver.Load(wb1, "http://mofang.taobao.com/");
            fLm.SelectedItem = "女鞋-50006843";
            Assert.Equal(new[] { "", "低帮鞋-50012027", "高帮鞋-50012028" }, sLm.Items.Cast<string>());
            sLm.SelectedItem = "低帮鞋-50012027";
            Assert.Equal(new[] { "单鞋-50012032", "帆布鞋-50012033" }, tLm.Items.Cast<string>());
            tLm.SelectedItem = "帆布鞋-50012033";
            f.Get<ComboBox>("cbMoFang").SelectedItem = "最近7天";
            f.Press("btnCxMofang");
            Assert.Equal("50012033", f.QjCid);
            FormDriver.Pump(() => f.Get<Button>("btnCxMofang").Text == "查  询");
            DataGridView g = f.Get<DataGridView>("dvMofang");
            object[] words = Col(g, "mfGjc");
            Assert.Equal(20, words.Length);
            Assert.Equal(Enumerable.Range(1, 20).Select(i => (object)i.ToString()), Col(g, "mfXh"));
            Assert.Contains("帆布鞋", (string)words[0]);
            object[] searches = Col(g, "mfScs"), clicks = Col(g, "mfDjcs");
            Assert.Equal(Enumerable.Range(0, 20).Select(i => (object)Math.Round((int)clicks[i] * 100.0 / (int)searches[i], 2)), Col(g, "mfDjl"));
            AssertRanked(g, "mfXh", "mfZtc", "Mf_Jq");
            // 另选一级类目后不再留着旧的三级类目
            fLm.SelectedItem = "女装/女士精品-16";
            f.Press("btnCxMofang");
            Assert.Equal("16", f.QjCid);
            FormDriver.Pump(() => f.Get<Button>("btnCxMofang").Text == "查  询");
        }

        // 一键式：未登录时提示登录；每个词一份 1022 报表，合并后同词只留一条、按搜索量排号；勾选"加入类目词"再并入所登录类目的 880 报表，
        // 直通车价（含末条）与魔方类目词一样；
        // webBrowser1 的页面没有 cookie 时查不到词、按钮复原；魔方页离开后不起查询，按钮复原
        [Fact]
        public void OneClickQueryMergesKeywordsAndCategoryWords()
        {
            WebBrowser loginweb = f.Get<WebBrowser>("loginweb"), loginMfWeb = f.Get<WebBrowser>("loginMfWeb");
            FormDriver.Pump(() => new[] { loginweb, loginMfWeb }.All(b => b.Url != null && b.ReadyState == WebBrowserReadyState.Complete));
            f.Get<TextBox>("txtYzsGjc").Text = "连衣裙+帆布鞋";
            Assert.Equal(new[] { "请先登录!" }, FormDriver.Answer(() => f.Press("btnYzsCx")));
            Assert.Equal(0, f.Get<TabControl>("tbGjcSX").SelectedIndex);
            SignIn();
            DataGridView g = f.Get<DataGridView>("dvYzs");
            f.Press("btnYzsCx");
            FormDriver.Pump(() => f.Get<Button>("btnYzsCx").Text == "查  询");
            object[] words = Col(g, "yzsGjc");
            Assert.Contains("连衣裙", words);
            Assert.Contains("帆布鞋", words);
            Assert.Equal(words.Distinct(), words);
            Assert.True(words.Length > 10 && words.Length <= 20);
            Assert.Equal(Col(g, "yzsSsl").OrderByDescending(n => (int)n), Col(g, "yzsSsl"));
            Assert.Equal(Enumerable.Range(1, words.Length).Select(i => (object)i.ToString()), Col(g, "yzsXh"));
            AssertRanked(g, "yzsXh", "zysZtc", "yzsJq");
            f.Get<CheckBox>("ckTandF").Checked = true;
            f.Press("btnYzsCx");
            FormDriver.Pump(() => f.Get<Button>("btnYzsCx").Text == "查  询");
            object[] more = Col(g, "yzsGjc");
            Assert.Equal(more.Distinct(), more);
            Assert.Subset(new HashSet<object>(more), new HashSet<object>(words));
            Assert.Contains("", Col(g, "yzsBbsl"));   // 类目词的报表没有宝贝数
            f.Get<ComboBox>("cbMoFang").SelectedItem = "昨天";
            f.Press("btnCxMofang");
            FormDriver.Pump(() => f.Get<Button>("btnCxMofang").Text == "查  询");
            DataGridView mofang = f.Get<DataGridView>("dvMofang");
            Dictionary<object, object> price = g.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToDictionary(r => r.Cells["yzsGjc"].Value, r => r.Cells["zysZtc"].Value);
            Assert.Equal(Col(mofang, "mfZtc"), Col(mofang, "mfGjc").Select(w => price[w]));
            WebBrowser wb = f.Get<WebBrowser>("webBrowser1");
            FormDriver.Load(wb, "http://nocookie.example/");
            f.Press("btnYzsCx");
            FormDriver.Pump(() => f.Get<Button>("btnYzsCx").Text == "查  询");
            Assert.Empty(Col(g, "yzsGjc"));
            FormDriver.Load(loginMfWeb, "http://mofang.taobao.com/");
            Assert.Empty(FormDriver.Answer(() => f.Press("btnYzsCx")));
            Assert.Equal("查  询", f.Get<Button>("btnYzsCx").Text);
        }

        // 重新登录提醒：未登录时计时器到点什么也不做；登录后（登录面板藏起）到点提示失效、停表，loginweb 回登录页，回到登录面板与第一页
        [Fact]
        public void TimerAsksToSignInAgainOnceSignedIn()
        {
            System.Windows.Forms.Timer timer = f.Get<System.Windows.Forms.Timer>("timer1");
            WebBrowser loginweb = f.Get<WebBrowser>("loginweb");
            timer.Start();   // Form1_Load 起动它
            Assert.Empty(FormDriver.Answer(() => FormDriver.Raise(timer, "OnTick", EventArgs.Empty)));
            SignIn();
            f.Press("sib3");
            Assert.Equal(new[] { "直通车登录信息已失效，建议重新登录！" }, FormDriver.Answer(() => FormDriver.Raise(timer, "OnTick", EventArgs.Empty)));
            Assert.False(timer.Enabled);
            Assert.True(f.Get<Panel>("paZTC").Visible);
            Assert.Equal(0, f.Get<TabControl>("tbGjcSX").SelectedIndex);
            Assert.True(f.Get<skinLibrary.skinImageButton>("sib1").Selected);
            FormDriver.Pump(() => loginweb.Url.ToString() == "http://subway.simba.taobao.com/home.htm?sign_subuser=1");   // 登录页转回直通车
        }

        // 直通车相关词：token 与推广计划号取自 loginweb 的直通车首页，每行关键词各取一批相关词，合表后排序号与推荐指数；
        // 先前的提示框（空表导出）关掉后，直通车首页仍在
        [Fact]
        public void ZtcRelatedWordsUseTheSubwayPageToken()
        {
            // 直通车页面还没有载入（loginweb 没有文档）时点查询：不起线程，按钮复原
            using (Form1 early = new Form1())
            {
                early.Call("btnZTC_TQ_Click", null, EventArgs.Empty);
                Assert.Equal("查  询", early.Get<Button>("btnZTC_TQ").Text);
            }
            SignIn();
            Assert.Equal(new[] { "筛选结果为空！" }, FormDriver.Answer(() => f.Press("btnZtc_DC")));
            f.Get<RichTextBox>("rtbZTC").Text = "连衣裙\n\n帆布鞋";
            f.Press("btnZTC_TQ");
            FormDriver.Pump(() => f.Get<Button>("btnZTC_TQ").Text == "查  询");
            Assert.Matches("^[0-9a-f]{8}$", Pub("TaobaoToken"));
            Assert.Matches("^[0-9]+$", Pub("TaobaoCampId"));
            DataGridView g = f.Get<DataGridView>("dtZTC");
            object[] words = Col(g, "ZtcXGC");
            Assert.Equal(20, words.Length);
            Assert.Equal("连衣裙", words[0]);
            Assert.Contains("帆布鞋", words.Skip(10));
            object[] ranks = Col(g, "ZtcXh"), searches = Col(g, "ZtcSSL");   // 序列是搜索量的名次
            Assert.Equal(searches.OrderByDescending(n => (int)n), Enumerable.Range(0, 20).OrderBy(i => int.Parse((string)ranks[i])).Select(i => searches[i]));
            AssertRanked(g, "ZtcXh", "ZTCSc", "ZtcJq");
        }

        // FlyCarThread 按 keys 逐词向 http_proxy 所指的服务取相关词，加进 skin 表格；这里的服务依次答 replies（null 为不答就关闭），答完即停（再连就连不上）。
        // 返回表格各行的序号与词
        private string[] FlyCar(params string[] replies)
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            Thread serve = new Thread(() =>
            {
                try
                {
                    foreach (string reply in replies)
                        using (TcpClient c = server.AcceptTcpClient())
                        {
                            byte[] buf = new byte[8192];
                            string request = "";
                            while (!request.EndsWith("query.adGroupTitle="))
                                request += Encoding.UTF8.GetString(buf, 0, c.GetStream().Read(buf, 0, buf.Length));
                            byte[] data = Encoding.UTF8.GetBytes(reply == null ? "" : "HTTP/1.1 200 OK\r\nContent-Length: " + Encoding.UTF8.GetByteCount(reply) + "\r\n\r\n" + reply);
                            c.GetStream().Write(data, 0, data.Length);
                        }
                }
                catch (SocketException) { }   // 线程先结束了，下面停掉服务
                server.Stop();
            });
            serve.Start();
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            Type type = typeof(Form1).Assembly.GetType("GoodsSystem.FlyCarThread");
            object worker = Activator.CreateInstance(type, true);
            skinLibrary.skinDataGridView grid = new skinLibrary.skinDataGridView();
            grid.DataGrid.ColumnCount = 4;
            f.Controls.Add(grid);
            type.GetField("keys").SetValue(worker, new List<string> { "连衣裙", "帆布鞋" });
            type.GetField("sourceDataGrid").SetValue(worker, grid);
            type.GetField("SourceForm").SetValue(worker, f);
            Exception error = null;
            Thread run = new Thread(() => { try { type.GetMethod("RunThread").Invoke(worker, null); } catch (TargetInvocationException e) { error = e.InnerException; } });
            run.Start();
            try { FormDriver.Pump(() => !run.IsAlive); }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", proxy);
                server.Stop();
                serve.Join();
            }
            Assert.Null(error);
            return grid.DataGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value + " " + r.Cells[1].Value).ToArray();
        }

        // 直通车相关词的 FlyCarThread：每个词的回复各加一次、序号接着排；下一个词的请求不答就关闭或连不上时，
        // 上一个词的回复不再加一遍，线程也不带着异常结束
        [Fact]
        public void FlyCarWorkerAddsEachReplyOnce()
        {
            string first = "[[\"连衣裙\",\"5000\",\"1.20\"],[\"连衣裙 夏\",\"800\",\"0.80\"]]", second = "[[\"帆布鞋\",\"900\",\"0.50\"]]";
            Assert.Equal(new[] { "1 连衣裙", "2 连衣裙 夏", "3 帆布鞋" }, FlyCar(first, second));
            Assert.Equal(new[] { "1 连衣裙", "2 连衣裙 夏" }, FlyCar(first, null));
            Assert.Equal(new[] { "1 连衣裙", "2 连衣裙 夏" }, FlyCar(first));
        }

        // 类目工具"导入一级类目"：经开放平台接口取顶级类目追加进当前目录的 FirstLm.xml，有子类目的再取其子类目追加进 SecondLm.xml
        [Fact]
        public void CategoryToolAppendsTheOpenPlatformCategories()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lm" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                Environment.CurrentDirectory = dir;
                foreach (string file in new[] { "FirstLm.xml", "SecondLm.xml" })
                    File.WriteAllText(file, "<itemcats_get_response><item_cats /></itemcats_get_response>");
                f.Press("button1");
                Assert.Equal(Cats("FLm.xml"), Cats(Path.Combine(dir, "FirstLm.xml")));
                Assert.Equal(Cats("SLm.xml"), Cats(Path.Combine(dir, "SecondLm.xml")));
            }
            finally
            {
                Environment.CurrentDirectory = Bin;
                Directory.Delete(dir, true);
            }
        }
    }
}
