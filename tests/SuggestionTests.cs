using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GoodsSystem;
using Xunit;

namespace Tests
{
    // 页面取词（提取关键词）：四个搜索引擎的联想词经 http_proxy 指向的网站替身取得
    public class SuggestionTests : IDisposable
    {
        private static readonly string[] Grids = { "dataGvTaobao", "dataGVbaidu", "dataGVSouGou", "dataGVSOso" };
        private readonly Form1 f;
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sg" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly SynchronizationContext runner = SynchronizationContext.Current;

        public SuggestionTests()
        {
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")), "http_proxy must point at the WebHosts stand-in");
            f = FormDriver.Open();
            // 结果表的两列由 Form1_Load 建立，FormDriver.Open 不跑 Load
            DataTable keyUrl = f.Get<DataTable>("dtKeyUrl");
            keyUrl.Columns.Add("content", typeof(string));
            keyUrl.Columns.Add("url", typeof(string));
        }

        public void Dispose()
        {
            SynchronizationContext.SetSynchronizationContext(runner);
            f.Dispose();
            Directory.Delete(dir, true);
        }

        private string[][] Rows(string grid)
        {
            return f.Get<DataGridView>(grid).Rows.Cast<DataGridViewRow>().Select(r => new[] { (string)r.Cells[0].Value, (string)r.Cells[1].Value }).ToArray();
        }

        // 后台任务完成时回到界面线程，与程序在 Application.Run 下一样
        private void Start()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            f.Press("btnExtract");
        }

        private void Extract(string keyword, string depth, params string[] engines)
        {
            f.Get<TextBox>("txtSearch").Text = keyword;
            f.Get<ComboBox>("comboBox1").Text = depth;
            foreach (string ck in new[] { "taobaoCk", "baiduCk", "sougouCk", "sosoCk" })
                f.Get<CheckBox>(ck).Checked = engines.Contains(ck);
            Start();
            Assert.Equal("正在提取...", f.Get<Button>("btnExtract").Text);
            FormDriver.Pump(() => !f.Get<BackgroundWorker>("backgroundWorker1").IsBusy);
            Application.DoEvents();
        }

        // 每个引擎的表格填上"关键词, 搜索链接"；第 2 层先列出第 1 层，再接上每个第 1 层词的联想词
        [Fact]
        public void ExtractFillsEachEngineGridToTheChosenDepth()
        {
            string[] all = { "taobaoCk", "baiduCk", "sougouCk", "sosoCk" };
            Extract("连衣裙", "1", all);
            string[][][] one = Grids.Select(Rows).ToArray();
            Extract("连衣裙", "2", all);
            string[] links = { "http://search1.taobao.com/browse/search_auction.htm?at_topsearch=1&q=", "http://www.baidu.com/s?wd=", "http://www.sogou.com/web?query=", "http://www.soso.com/q?pid=s.idx&w=" };
            for (int g = 0; g < Grids.Length; g++)
            {
                string[][] two = Rows(Grids[g]);
                Assert.NotEmpty(one[g]);
                Assert.All(one[g], r => Assert.Contains("连衣裙", r[0]));
                Assert.All(two, r => Assert.StartsWith(links[g] + r[0], r[1]));
                Assert.True(two.Length > one[g].Length, Grids[g]);
                Assert.Equal(one[g].Select(r => r[0]), two.Take(one[g].Length).Select(r => r[0]));
            }
            Assert.Equal("提取关键词", f.Get<Button>("btnExtract").Text);
        }

        // 结果表的行头里画着行号（看第 2 行，第 1 行的行头是当前行的箭头）
        [Fact]
        public void ResultGridsNumberTheirRows()
        {
            f.Press("sib6");
            DataGridView g = f.Get<DataGridView>("dataGVbaidu");
            DataTable rows = f.Get<DataTable>("dtKeyUrl").Clone();
            rows.Rows.Add("连衣裙", "u1");
            rows.Rows.Add("连衣裙 夏", "u2");
            f.Call("BindDataSome", rows, g);
            Assert.True(FormDriver.Draws(g, g.GetCellDisplayRectangle(-1, 1, false), g.RowHeadersDefaultCellStyle.ForeColor));
        }

        // 取消：后台线程在下一次请求前看到取消并停下，按钮恢复
        [Fact]
        public void CancelStopsTheExtraction()
        {
            bool? cancelled = null;
            f.Get<BackgroundWorker>("backgroundWorker1").RunWorkerCompleted += (o, e) => cancelled = e.Cancelled;
            f.Get<TextBox>("txtSearch").Text = "连衣裙";
            f.Get<ComboBox>("comboBox1").Text = "5";
            f.Get<CheckBox>("taobaoCk").Checked = true;
            Start();
            DataGridView grid = f.Get<DataGridView>("dataGvTaobao");
            FormDriver.Pump(() => grid.Rows.Count > 0);
            f.Press("btnCancle");
            Assert.Equal("提取关键词", f.Get<Button>("btnExtract").Text);
            FormDriver.Pump(() => cancelled != null);
            Assert.True(cancelled);
        }

        // 两种导出：关键词文本（UTF-8），关键词与链接的 CSV（ANSI，表头"关键词,连接"）
        [Fact]
        public void ExportsWriteKeywordsAndKeywordLinkRows()
        {
            Extract("手机壳", "1", "baiduCk");
            string[][] rows = Rows("dataGVbaidu");
            Assert.NotEmpty(rows);
            string txt = Path.Combine(dir, "k.txt"), csv = Path.Combine(dir, "k.csv");
            Assert.Equal(new[] { "数据已经成功导出!" }, FormDriver.Answer(() => f.Press("btnExport"), txt));
            Assert.Equal(rows.Select(r => r[0]), File.ReadAllLines(txt, Encoding.UTF8));
            Assert.Equal(new[] { "数据已经成功导出!" }, FormDriver.Answer(() => f.Press("btnExportAdd"), csv));
            Assert.Equal(new[] { "关键词,连接" }.Concat(rows.Select(r => r[0] + "," + r[1] + ",")), File.ReadAllLines(csv, Encoding.Default));
        }
    }
}
