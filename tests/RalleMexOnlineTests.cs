extern alias RM;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Telerik.WinControls.UI;
using Xunit;
using Form1 = RM::RalleMex.Form1;

namespace Tests
{
    /// <summary>
    /// RalleMex 联网的各项工作，经真实的 Form1：网站替身（http_proxy）、浏览器引擎替身与 cookie 库替身都在场。
    /// 当前目录是测试输出目录（FLm.xml、SLm.xml 与 IExplore.exe 在那里，程序也从自己的目录起动）
    /// </summary>
    public class RalleMexOnlineTests : IDisposable
    {
        private readonly string cwd = Environment.CurrentDirectory;
        private readonly SynchronizationContext runner = SynchronizationContext.Current;
        private readonly SynchronizationContext ui = new WindowsFormsSynchronizationContext();
        // 固定目录，不删除：文件对话框记住上次的目录，目录没了下次就打不开
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "RalleMexOnlineTests")).FullName;
        private readonly Form1 form;

        public RalleMexOnlineTests()
        {
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")), "http_proxy must point at the WebHosts stand-in");
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            SynchronizationContext.SetSynchronizationContext(ui);
            form = new Form1();
            form.Show();
            FormDriver.Pump(() => Get<WebBrowser>("webBrowser1").ReadyState == WebBrowserReadyState.Complete);
        }

        public void Dispose()
        {
            form.Dispose();
            SynchronizationContext.SetSynchronizationContext(runner);
            Environment.CurrentDirectory = cwd;
        }

        private T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
        }

        private static string Pub(string name)
        {
            return (string)typeof(Form1).Assembly.GetType("PELDEREN.PubData").GetField(name).GetValue(null);
        }

        /// <summary>切到按钮所在的页，按下</summary>
        private Button Press(string button)
        {
            // 页面载入与后台任务完成都回到界面线程，与程序在 Application.Run 下一样（xunit 在测试方法前换了上下文）
            SynchronizationContext.SetSynchronizationContext(ui);
            Button b = Get<Button>(button);
            for (Control c = b; c != null; c = c.Parent)
                if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            b.PerformClick();
            return b;
        }

        /// <summary>按下按钮；按钮文字由"停 止"变回 idle 时工作结束</summary>
        private void Run(string button, string idle)
        {
            Button b = Press(button);
            Assert.Equal("停 止", b.Text);
            FormDriver.Pump(() => b.Text == idle);
        }

        /// <summary>结果表绑定的表里的一列</summary>
        private static string[] Column(RadGridView grid, string column)
        {
            return ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => Convert.ToString(r[column])).ToArray();
        }

        /// <summary>
        /// 按"数据魔方专业版"：魔方页面载入后记下专业版与类目，直通车首页打开，一级类目取自用户的魔方类目
        /// </summary>
        private void SignIn()
        {
            Press("btnMfZyb");
            WebBrowser loginweb = Get<WebBrowser>("loginweb");
            FormDriver.Pump(() => Get<ComboBox>("fLm").Items.Count > 0 && loginweb.ReadyState == WebBrowserReadyState.Complete && loginweb.Url.ToString().Contains("/home.htm?"));
            Assert.Equal("p", form.MfDLType);
            Assert.Contains("cid: '" + Pub("MFCID") + "'", Get<WebBrowser>("loginMfWeb").Document.Body.InnerHtml);
        }

        // A0：rtbZTC 每行一个词，token 与推广计划 id 取自直通车首页；序列按搜索量排 1..n，逐鹿推荐指数 = 平均价名次 − 序列
        [Fact]
        public void ZtcFillsRelatedWordsWithBidsAndRank()
        {
            SignIn();
            Get<RichTextBox>("rtbZTC").Text = "连衣裙\n\nT恤";
            Run("btnZTC_TQ", "查  询");
            string html = Get<WebBrowser>("loginweb").Document.Body.InnerHtml;
            Assert.Contains("__token='" + Pub("TaobaoToken") + "'", html);
            Assert.Contains("name=\"campIds\" value='" + Pub("TaobaoCampId") + "'", html);
            RadGridView grid = Get<RadGridView>("dtZTC");
            string[] words = Column(grid, "ZtcXGC");
            Assert.Equal(20, words.Length);
            Assert.Contains("连衣裙", words);
            Assert.Contains("T恤", words);
            Assert.All(Column(grid, "ZtcSSL"), s => Assert.True(int.Parse(s) > 0));
            int[] xh = Column(grid, "ZtcXh").Select(int.Parse).ToArray();
            int[] ssl = Column(grid, "ZtcSSL").Select(int.Parse).ToArray();
            Assert.Equal(Enumerable.Range(1, 20), xh.OrderBy(x => x));
            Assert.Equal(ssl.OrderByDescending(v => v), Enumerable.Range(1, 20).Select(x => ssl[Array.IndexOf(xh, x)]));
            double[] price = Column(grid, "ZTCSc").Select(double.Parse).ToArray();
            int[] rank = Column(grid, "ZtcJq").Select((s, i) => (int)double.Parse(s) + xh[i]).ToArray();
            Assert.Equal(Enumerable.Range(1, 20), rank.OrderBy(r => r));
            Assert.Equal(price.OrderByDescending(p => p), Enumerable.Range(1, 20).Select(r => price[Array.IndexOf(rank, r)]));
        }

        // B12 与 B1：一级类目换了，二级类目随之换成它的子类目；按选中的二级类目查热词。
        // 魔方站点下没有类目号的页不打断载入完成的处理；webBrowser1 在别的站点上时，魔方页用自己的 cookie 取类目
        [Fact]
        public void MofangHotWordsFollowTheCategoryPickers()
        {
            SignIn();
            WebBrowser mf = Get<WebBrowser>("loginMfWeb"), wb1 = Get<WebBrowser>("webBrowser1");
            string home = mf.Url.ToString();
            FormDriver.Load(mf, "http://mofang.taobao.com/p/metauser/get");
            FormDriver.Load(wb1, "http://nocookie.example/");
            FormDriver.Load(mf, home);
            FormDriver.Load(wb1, home);
            ComboBox fLm = Get<ComboBox>("fLm"), sLm = Get<ComboBox>("sLm");
            XElement[] cats = XDocument.Load("SLm.xml").Descendants("item_cat").ToArray();
            fLm.SelectedIndex = fLm.Items.Count - 1;
            string[] children = sLm.Items.Cast<DataRowView>().Select(r => (string)r["lmID"]).Where(c => c != "").ToArray();
            Assert.NotEmpty(children);
            Assert.All(children, c => Assert.Equal((string)fLm.SelectedValue, (string)cats.First(x => (string)x.Element("cid") == c).Element("parent_cid")));
            sLm.SelectedIndex = 1;
            string[] names = ((DataRowView)sLm.SelectedItem)["lmName"].ToString().Split('/');
            Run("btnCxMofang", "查  询");
            RadGridView grid = Get<RadGridView>("dvMofang");
            Assert.Equal(20, Column(grid, "Mf_GJC").Length);
            Assert.Contains(names, n => Column(grid, "Mf_GJC")[0].Contains(n));
            Assert.All(Column(grid, "Mf_SsCs"), s => Assert.True(int.Parse(s) > 0));
        }

        // C1：淘词按输入的词查关键词报表，第一行是这个词本身
        [Fact]
        public void TaoCiQueriesTheKeywordReport()
        {
            SignIn();
            Get<TextBox>("txtGjc").Text = "连衣裙";
            Run("btnCx", "查  询");
            RadGridView grid = Get<RadGridView>("dtTaoCi");
            Assert.Equal(10, Column(grid, "Goods_GJC").Length);
            Assert.Equal("连衣裙", Column(grid, "Goods_GJC")[0]);
            Assert.All(Column(grid, "Goods_ZHL"), s => Assert.EndsWith("%", s));
        }

        // 未登录就查淘词：webBrowser1 的页面没有 cookie，照样提示并复原按钮，工作线程不带着异常结束进程
        [Fact]
        public void TaoCiBeforeSignInTellsTheUser()
        {
            WebBrowser wb = Get<WebBrowser>("webBrowser1");
            FormDriver.Load(wb, "http://nocookie.example/");
            Get<TextBox>("txtGjc").Text = "连衣裙";
            Assert.Equal("页面与软件帐号不能同时登录!", FormDriver.Answer(() => Run("btnCx", "查  询"))[0]);
        }

        // G1：一键式按 + 分开的各词查询，勾了"加类目热词"再加上用户类目的热词（它们没有宝贝数量）；取不到 cookie 时查不到词
        [Fact]
        public void OneClickQueryJoinsEachKeywordAndTheCategoryWords()
        {
            SignIn();
            Get<TextBox>("txtYzsGjc").Text = "连衣裙+T恤";
            Get<CheckBox>("ckTandF").Checked = true;
            Run("btnYzsCx", "查 询");
            RadGridView grid = Get<RadGridView>("dvYzs");
            string[] words = Column(grid, "Yzs_GJC"), items = Column(grid, "Yzs_BBCounts");
            Assert.Contains("连衣裙", words);
            Assert.Contains("T恤", words);
            Assert.Equal(words.Distinct(), words);
            Assert.Contains(items, s => s == "");
            Assert.Contains(items, s => s != "");
            // webBrowser1 的页面没有 cookie：工作线程不带着异常结束进程，类目热词报错，这些词没有行，按钮复原
            WebBrowser wb = Get<WebBrowser>("webBrowser1");
            FormDriver.Load(wb, "http://nocookie.example/");
            Assert.Single(FormDriver.Answer(() => Run("btnYzsCx", "查 询")));
            Assert.Empty(Column(grid, "Yzs_GJC"));
        }

        private void Extract(string keyword, string depth, bool all = true)
        {
            Get<TextBox>("txtSearch").Text = keyword;
            Get<ComboBox>("comboBox1").Text = depth;
            foreach (string ck in new[] { "baiduCk", "sougouCk", "sosoCk" })
                Get<CheckBox>(ck).Checked = all;
            Assert.Equal("正在提取...", Press("btnExtract").Text);
        }

        private string[] Grid(string name, int column)
        {
            return Get<RadGridView>(name).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[column].Value).ToArray();
        }

        // D1：四个引擎各取到第 2 层（第 1 层的词之后接上它们的联想词），全部进 dtKeyUrl
        [Fact]
        public void CrawlFillsTheFourEngineGridsBeyondTheFirstBatch()
        {
            Extract("连衣裙", "2");
            FormDriver.Pump(() => Get<Button>("btnExtract").Text == "提取关键词");
            string[] grids = { "dataGvTaobao", "dataGVbaidu", "dataGVSouGou", "dataGVSOso" };
            string[] links = { "http://search1.taobao.com/browse/search_auction.htm?at_topsearch=1&q=", "http://www.baidu.com/s?wd=", "http://www.sogou.com/web?query=", "http://www.soso.com/q?pid=s.idx&w=" };
            for (int g = 0; g < 4; g++)
            {
                string[] words = Grid(grids[g], 0), hrefs = Grid(grids[g], 1);
                Assert.True(words.Length > 10, grids[g]);
                Assert.All(words.Zip(hrefs, (w, h) => h.StartsWith(links[g] + w)), Assert.True);
            }
            Assert.Equal(grids.Sum(g => Grid(g, 0).Length), Get<DataTable>("dtKeyUrl").Rows.Count);
        }

        // D2：取消后线程在下一次请求前停下，按钮恢复（只取淘宝：每个词两次请求，取消时还没取完）
        [Fact]
        public void CancelStopsTheCrawl()
        {
            bool? cancelled = null;
            Get<BackgroundWorker>("backgroundWorker1").RunWorkerCompleted += (o, e) => cancelled = e.Cancelled;
            Extract("连衣裙", "5", false);
            FormDriver.Pump(() => Get<RadGridView>("dataGvTaobao").Rows.Count > 0);
            Press("btnCancle");
            Assert.Equal("提取关键词", Get<Button>("btnExtract").Text);
            FormDriver.Pump(() => cancelled != null);
            Assert.True(cancelled);
        }

        // D3 与 D4：找到的词导出为文本（UTF-8），词与链接导出为 CSV（表头"关键词,连接"）
        [Fact]
        public void CrawlExportsKeywordsAndKeywordLinks()
        {
            Extract("手机壳", "1");
            FormDriver.Pump(() => Get<Button>("btnExtract").Text == "提取关键词");
            DataTable keyUrl = Get<DataTable>("dtKeyUrl");
            string txt = Path.Combine(dir, "k.txt"), csv = Path.Combine(dir, "k.csv");
            File.Delete(txt);
            File.Delete(csv);
            Assert.Equal(new[] { "数据已经成功导出!" }, FormDriver.Answer(() => Press("btnExport"), txt));
            Assert.Equal(keyUrl.Rows.Cast<DataRow>().Select(r => (string)r["content"]), File.ReadAllLines(txt, Encoding.UTF8));
            Assert.Equal(new[] { "数据已经成功导出!" }, FormDriver.Answer(() => Press("btnExportAdd"), csv));
            Assert.Equal(new[] { "关键词,连接" }.Concat(keyUrl.Rows.Cast<DataRow>().Select(r => r["content"] + "," + r["url"] + ",")), File.ReadAllLines(csv, Encoding.Default));
        }
    }
}
