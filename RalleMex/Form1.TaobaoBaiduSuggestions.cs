using System;
using System.IO;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Text;
using HtmlAgilityPack;
using System.ComponentModel;
using System.Collections;

namespace RalleMex
{
    public partial class Form1 : RadForm
    {
        #region 事件区

        private void btnExtract_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the busy flag. Any change to this text must be matched
            // wherever the caption is set, or a second click will start a second run.
            if (btnExtract.Text == "正在提取...")
            {
                return;
            }
            ClearSuggestions();
            // Removing before adding keeps exactly one DoWork subscription however many times the
            // button is clicked, because removing a handler that is not attached does nothing.
            // Without the removal each click would add a copy, and DoWork would run once per copy.
            backgroundWorker1.DoWork -= new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            // The caption is set before the input check, so the empty-input branch has to put it
            // back.
            btnExtract.Text = "正在提取...";
            if (txtSearch.Text.Trim() != "")
            {
                // The depth travels as the combo box text. The crawls compare it with the strings
                // "1" to "5", so any other text leaves their grids unchanged.
                string depth = comboBox1.Text;
                // CancellationPending can only become true when this is enabled.
                backgroundWorker1.WorkerSupportsCancellation = true;
                backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                backgroundWorker1.WorkerReportsProgress = true;
                try
                {
                    backgroundWorker1.RunWorkerAsync(depth);
                }
                catch (Exception Ex)
                {

                }
            }
            else
            {
                MessageBox.Show("请输入关键词", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                btnExtract.Text = "提取关键词";
            }
        }

        /// <summary>
        /// Restoring the caption is what lets the next click past the busy check.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnExtract.Text = "提取关键词";
        }

        //这是线程工作方法，所有工作都是在这里完成的
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // All four threads receive this same object, so they share one DoWorkEventArgs. A
            // thread that sees CancellationPending sets Cancel on the instance the worker reads
            // after DoWork returns.
            var arg = new ThreadArgs
            {
                Input = e.Argument.ToString(),

                Context = e

            };

            // Each thread crawls its own source. CrawlTaobao fills the shopping grid and CrawlBaidu the
            // search-engine grid.
            Thread t = new Thread(new ParameterizedThreadStart(CrawlTaobao));
            Thread t1 = new Thread(new ParameterizedThreadStart(CrawlBaidu));
            Thread t2 = new Thread(new ParameterizedThreadStart(CrawlSogou));
            Thread t3 = new Thread(new ParameterizedThreadStart(CrawlSoso));


            // Background threads do not keep the process alive, so closing the form does not wait
            // for a crawl in progress.
            t.IsBackground = true;
            t1.IsBackground = true;
            t2.IsBackground = true;
            t3.IsBackground = true;

            t.Start(arg);
            t1.Start(arg);
            t2.Start(arg);
            t3.Start(arg);

            // Joining all four keeps DoWork running until every source is done.
            // RunWorkerCompleted, which restores the button caption, therefore fires only after
            // the last thread ends, and any Cancel a thread sets is already in place when DoWork
            // returns.
            t.Join();
            t1.Join();
            t2.Join();
            t3.Join();
        }

        #endregion

        #region 获取网站爬取内容

        /// <summary>
        /// Fetches the shopping-site result page for one term and adds its related searches to the
        /// shopping grid. url is the term itself. url1 and url2 are only handed on to getDataTable
        /// together with the found terms.
        /// </summary>
        private void getHtmlContent(string url, string url1, string url2)
        {
            // The term goes through UrlToHex, as every suggestion request's term does.
            string t2Url = @"http://s.taobao.com/search?q=" + UrlToHex(url);
            HttpWebRequest t2Request = (HttpWebRequest)WebRequest.Create(t2Url);
            // With keep-alive off, each request closes its connection, so no connection is reused
            // across the many fetches of a deep crawl.
            t2Request.KeepAlive = false;
            // Int32.MaxValue milliseconds is about 24.8 days. In practice a request waits until
            // the server answers or the connection drops. Cancellation is only checked between
            // calls, so one stalled page holds up its whole thread.
            t2Request.Timeout = Int32.MaxValue;
            // Asks intermediate caches not to answer with a stored copy.
            t2Request.Headers.Set("Pragma", "no-cache");
            // GetResponse throws on an error status or a network failure. The exception leaves
            // this method and ends the calling crawl.
            HttpWebResponse t2Response = (HttpWebResponse)t2Request.GetResponse();
            Stream t2Stream = t2Response.GetResponseStream();
            // Encoding.Default is the machine's ANSI code page, so how the page text decodes
            // depends on the system locale.
            StreamReader t2StreamReader = new StreamReader(t2Stream, Encoding.Default);
            string t2Html = t2StreamReader.ReadToEnd();
            t2StreamReader.Close();
            t2Stream.Close();
            t2Response.Close();

            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(t2Html);
            HtmlNode htmlRootNode = doc.DocumentNode;

            // This selects each dd holding a link under a dl whose class attribute is exactly
            // related-search. A class attribute listing more names does not match.
            HtmlNodeCollection nodes = htmlRootNode.SelectNodes("//dl[@class='related-search']/dd[a]");
            // SelectNodes returns null rather than an empty collection when nothing matches. This
            // check is what handles a page without related searches.
            if (nodes == null)
            {

            }
            else
            {
                int count = nodes.Count;
                if (count != 0)
                {
                    string[] summarys = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        summarys[i] = nodes[i].SelectSingleNode("./a").InnerText;
                    }
                    // Nothing is added when the page has no related searches.
                    getDataTable(dataGvTaobao, url1, url2, summarys);
                }
                else
                {
                }
            }

        }

        #endregion

        #region 淘宝

        /// <summary>
        /// Shopping-site crawl, run on its own thread. Depth n gathers n levels of suggestions.
        /// Level 1 comes from the seed, and each later level comes from every term of the level
        /// before. Every term is also listed in the grid, and its result page is fetched for
        /// related searches.
        /// </summary>
        private void CrawlTaobao(object obj)
        {
            var arg = (ThreadArgs)obj;
            string content = (string)arg.Input;
            DoWorkEventArgs e = (DoWorkEventArgs)arg.Context;
            // Any exception inside ends this source's crawl without a message. Rows already added
            // stay in the grid, and the other threads carry on.
            try
            {
                // The checkbox is read once at the start, so changing it during a run has no
                // effect on this thread.
                if (taobaoCk.Checked)
                {
                    string searchURL_head = "http://search1.taobao.com/browse/search_auction.htm?at_topsearch=1&q=";
                    string searchURL_tail = "&sort=&at_topsearch=1&f=D9_5_1&promote=&isnew=2&atype=b&commend=all&search_type=auction&user_action=initiative";
                    string inputUrl = "http://suggest.taobao.com/sug?extras=1&code=utf-8&callback=KISSY.Suggest.callback&q=";

                    // Depth 1 lists only the seed's suggestions and fetches their result pages.
                    if (content == "1")
                    {
                        // The seed, like every term taken from the responses, passes through
                        // UrlToHex before being sent.
                        string t1Html = getHtmlInfo(inputUrl + UrlToHex(txtSearch.Text.Trim()));
                        string[] t1Str = AnalyStrTaobao(t1Html);

                        //写入datagridview
                        getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str);



                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(t1Str[i], searchURL_head, searchURL_tail);
                        }
                    }
                    if (content == "2")
                    {
                        // d holds the first level, which serves as the parents of the second.
                        ArrayList d = new ArrayList();

                        string t1Html = getHtmlInfo(inputUrl + UrlToHex(txtSearch.Text.Trim()));
                        string[] t1Str = AnalyStrTaobao(t1Html);
                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            d.Add(t1Str[i]);
                        }

                        //写入datagridview
                        getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str);
                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(t1Str[i], searchURL_head, searchURL_tail);
                        }
                        int count = d.Count;
                        for (int i = 0; i < count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            string t1Html1 = getHtmlInfo(inputUrl + UrlToHex(d[i].ToString()));
                            string[] t1Str1 = AnalyStrTaobao(t1Html1);

                            //写入datagridview
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str1);

                            for (int j = 0; j < t1Str1.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str1[j], searchURL_head, searchURL_tail);
                            }

                        }
                    }
                    // If every query returns 10 suggestions, depth 3 sends 1 + 10 + 100 = 111
                    // suggestion requests and fetches 10 + 100 + 1000 = 1110 result pages. All of
                    // them run one after another on this thread.
                    if (content == "3")
                    {
                        ArrayList d = new ArrayList();
                        ArrayList d1 = new ArrayList();

                        string t1Html = getHtmlInfo(inputUrl + UrlToHex(txtSearch.Text.Trim()));
                        string[] t1Str = AnalyStrTaobao(t1Html);
                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            d.Add(t1Str[i]);
                        }

                        //写入datagridview
                        getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str);
                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(t1Str[i], searchURL_head, searchURL_tail);
                        }
                        int count = d.Count;
                        for (int i = 0; i < count; i++)
                        {
                            string t1Html1 = getHtmlInfo(inputUrl + UrlToHex(d[i].ToString()));
                            string[] t1Str1 = AnalyStrTaobao(t1Html1);

                            for (int j = 0; j < t1Str1.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str1[j], searchURL_head, searchURL_tail);
                                // Nothing removes repeats. A term returned under several parents
                                // is listed, fetched and expanded once for each time it appears.
                                d1.Add(t1Str1[j]);

                            }
                            // In this depth the terms reach the grid after their result pages are
                            // fetched. Related searches for them are therefore added before the
                            // terms themselves.
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str1);
                        }

                        int countd1 = d1.Count;
                        for (int i = 0; i < countd1; i++)
                        {
                            string t1Html2 = getHtmlInfo(inputUrl + UrlToHex(d1[i].ToString()));
                            string[] t1Str2 = AnalyStrTaobao(t1Html2);

                            //写入datagridview
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str2);

                            for (int j = 0; j < t1Str2.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str2[j], searchURL_head, searchURL_tail);
                            }
                        }
                    }
                    if (content == "4")
                    {
                        ArrayList d = new ArrayList();
                        ArrayList d1 = new ArrayList();
                        ArrayList d2 = new ArrayList();


                        string t1Html = getHtmlInfo(inputUrl + UrlToHex(txtSearch.Text.Trim()));
                        string[] t1Str = AnalyStrTaobao(t1Html);
                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            d.Add(t1Str[i]);
                        }

                        //写入datagridview
                        getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str);
                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(t1Str[i], searchURL_head, searchURL_tail);
                        }
                        int count = d.Count;
                        for (int i = 0; i < count; i++)
                        {
                            string t1Html1 = getHtmlInfo(inputUrl + UrlToHex(d[i].ToString()));
                            string[] t1Str1 = AnalyStrTaobao(t1Html1);
                            for (int j = 0; j < t1Str1.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str1[j], searchURL_head, searchURL_tail);
                                d1.Add(t1Str1[j]);

                            }
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str1);
                        }

                        int countd1 = d1.Count;
                        for (int i = 0; i < countd1; i++)
                        {
                            string t1Html2 = getHtmlInfo(inputUrl + UrlToHex(d1[i].ToString()));
                            string[] t1Str2 = AnalyStrTaobao(t1Html2);

                            for (int j = 0; j < t1Str2.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str2[j], searchURL_head, searchURL_tail);
                                d2.Add(t1Str2[j]);
                            }
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str2);
                        }
                        int countd2 = d2.Count;
                        for (int i = 0; i < countd2; i++)
                        {
                            string t1Html2 = getHtmlInfo(inputUrl + UrlToHex(d2[i].ToString()));
                            string[] t1Str2 = AnalyStrTaobao(t1Html2);


                            //写入datagridview
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str2);


                            for (int j = 0; j < t1Str2.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str2[j], searchURL_head, searchURL_tail);
                            }
                        }

                    }

                    // At 10 suggestions per query, depth 5 sends 1 + 10 + 100 + 1000 + 10000 =
                    // 11111 suggestion requests and fetches 111110 result pages.
                    if (content == "5")
                    {
                        ArrayList d = new ArrayList();
                        ArrayList d1 = new ArrayList();
                        ArrayList d2 = new ArrayList();
                        ArrayList d3 = new ArrayList();

                        string t1Html = getHtmlInfo(inputUrl + UrlToHex(txtSearch.Text.Trim()));
                        string[] t1Str = AnalyStrTaobao(t1Html);
                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            d.Add(t1Str[i]);
                        }

                        //写入datagridview
                        getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str);

                        for (int i = 0; i < t1Str.Length; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(t1Str[i], searchURL_head, searchURL_tail);
                        }
                        int count = d.Count;
                        for (int i = 0; i < count; i++)
                        {
                            string t1Html1 = getHtmlInfo(inputUrl + UrlToHex(d[i].ToString()));
                            string[] t1Str1 = AnalyStrTaobao(t1Html1);
                            for (int j = 0; j < t1Str1.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                // Here the next level is filled first, then the terms are listed,
                                // then their pages are fetched. A cancel during the fill leaves
                                // this response out of the grid.
                                d1.Add(t1Str1[j]);

                            }
                            //写入datagridview
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str1);
                            for (int j = 0; j < t1Str1.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str1[j], searchURL_head, searchURL_tail);
                            }
                        }

                        int countd1 = d1.Count;
                        for (int i = 0; i < countd1; i++)
                        {
                            string t1Html2 = getHtmlInfo(inputUrl + UrlToHex(d1[i].ToString()));
                            string[] t1Str2 = AnalyStrTaobao(t1Html2);

                            for (int j = 0; j < t1Str2.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                d2.Add(t1Str2[j]);
                            }
                            //写入datagridview
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str2);
                            for (int j = 0; j < t1Str2.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str2[j], searchURL_head, searchURL_tail);
                            }
                        }

                        int countd2 = d2.Count;
                        for (int i = 0; i < countd2; i++)
                        {
                            string t1Html2 = getHtmlInfo(inputUrl + UrlToHex(d2[i].ToString()));
                            string[] t1Str2 = AnalyStrTaobao(t1Html2);

                            for (int j = 0; j < t1Str2.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                d3.Add(t1Str2[j]);
                            }
                            //写入datagridview
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str2);


                            for (int j = 0; j < t1Str2.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str2[j], searchURL_head, searchURL_tail);
                            }
                        }

                        int countd3 = d3.Count;
                        for (int i = 0; i < countd3; i++)
                        {
                            string t1Html3 = getHtmlInfo(inputUrl + UrlToHex(d3[i].ToString()));
                            string[] t1Str3 = AnalyStrTaobao(t1Html3);

                            //写入datagridview
                            getDataTable(dataGvTaobao, searchURL_head, searchURL_tail, t1Str3);

                            for (int j = 0; j < t1Str3.Length; j++)
                            {
                                if (backgroundWorker1.CancellationPending)
                                {
                                    e.Cancel = true;
                                    return;
                                }
                                getHtmlContent(t1Str3[j], searchURL_head, searchURL_tail);
                            }
                        }

                    }
                }
            }

            catch
            {

            }
        }
        #endregion

        #region 百度

        /// <summary>
        /// Search-engine crawl on its own thread. It lists suggestions level by level like the
        /// shopping-site crawl but fetches no result pages, so each level costs one request per
        /// parent term.
        /// </summary>
        private void CrawlBaidu(object obj)
        {
            try
            {
                var arg = (ThreadArgs)obj;
                string content = (string)arg.Input;
                DoWorkEventArgs e = (DoWorkEventArgs)arg.Context;

                // Read once at the start, as in the shopping-site crawl.
                if (baiduCk.Checked)
                {
                    string searchURL_head = "http://www.baidu.com/s?wd=";
                    string searchURL_tail = "";
                    string inputUrl = "http://suggestion.baidu.com/su?wd=";
                    string incompleteTail = "&p=3&cb=window.bdsug.sug&sid=1264&t=1343719656765";

                    // Depth 1 makes a single request and lists the seed's suggestions only.
                    if (content == "1")
                    {

                        // The seed goes in as typed. Unlike the shopping-site crawl, later terms
                        // are also appended without UrlToHex.
                        Stream urlInfo = getHtmlInfo(inputUrl + txtSearch.Text.Trim() + incompleteTail, null);
                        // Decoded with the machine's ANSI code page, so the result depends on the
                        // system locale.
                        StreamReader htmls = new StreamReader(urlInfo, Encoding.Default);
                        string htmlCode = htmls.ReadToEnd();
                        htmls.Close();
                        string[] htmlCord = AnalyStrBaidu(htmlCode);
                        getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord);
                    }
                    if (content == "2")
                    {
                        ArrayList d = new ArrayList();

                        Stream urlInfo = getHtmlInfo(inputUrl + txtSearch.Text.Trim() + incompleteTail, null);
                        StreamReader htmls = new StreamReader(urlInfo, Encoding.Default);
                        string htmlCode = htmls.ReadToEnd();
                        htmls.Close();
                        string[] htmlCord = AnalyStrBaidu(htmlCode);
                        for (int i = 0; i < htmlCord.Length; i++)
                        {
                            d.Add(htmlCord[i]);
                        }

                        //写入datagridview
                        getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord);

                        for (int i = 0; i < d.Count; i++)
                        {
                            // Cancellation is checked once per parent term. A request already
                            // started always runs to its end.
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            urlInfo = getHtmlInfo(inputUrl + d[i] + incompleteTail, null);
                            StreamReader htmls1 = new StreamReader(urlInfo, Encoding.Default);
                            string htmlCode1 = htmls1.ReadToEnd();
                            htmls1.Close();
                            string[] htmlCord1 = AnalyStrBaidu(htmlCode1);
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord1);
                        }
                    }
                    // With 10 suggestions per query, depth 3 makes 1 + 10 + 100 = 111 requests.
                    if (content == "3")
                    {
                        ArrayList d = new ArrayList();
                        ArrayList d1 = new ArrayList();



                        ////获取网页源代码
                        Stream urlInfo = getHtmlInfo(inputUrl + txtSearch.Text.Trim() + incompleteTail, null);
                        StreamReader htmls = new StreamReader(urlInfo, Encoding.Default);
                        string htmlCode = htmls.ReadToEnd();
                        htmls.Close();
                        string[] htmlCord = AnalyStrBaidu(htmlCode);
                        for (int i = 0; i < htmlCord.Length; i++)
                        {
                            d.Add(htmlCord[i]);
                        }
                        getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord);


                        for (int i = 0; i < d.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            urlInfo = getHtmlInfo(inputUrl + d[i] + incompleteTail, null);
                            StreamReader htmls1 = new StreamReader(urlInfo, Encoding.Default);
                            string htmlCode1 = htmls1.ReadToEnd();
                            htmls1.Close();
                            string[] htmlCord1 = AnalyStrBaidu(htmlCode1);
                            // Repeats are kept here too. A term seen under several parents is
                            // queried once per occurrence at the next level.
                            for (int j = 0; j < htmlCord1.Length; j++)
                            {
                                d1.Add(htmlCord1[j]);
                            }
                            //写入datagridview
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord1);
                        }



                        for (int i = 0; i < d1.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream urlInfo1 = getHtmlInfo(inputUrl + d1[i] + incompleteTail, null);
                            StreamReader htmls2 = new StreamReader(urlInfo1, Encoding.Default);
                            string htmlCode2 = htmls2.ReadToEnd();
                            htmls2.Close();
                            string[] htmlCord2 = AnalyStrBaidu(htmlCode2);
                            //写入datagridview
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord2);

                        }
                    }
                    if (content == "4")
                    {
                        ArrayList d = new ArrayList();
                        ArrayList d1 = new ArrayList();
                        ArrayList d2 = new ArrayList();

                        Stream urlInfo = getHtmlInfo(inputUrl + txtSearch.Text.Trim() + incompleteTail, null);
                        StreamReader htmls = new StreamReader(urlInfo, Encoding.Default);
                        string htmlCode = htmls.ReadToEnd();
                        htmls.Close();
                        string[] htmlCord = AnalyStrBaidu(htmlCode);
                        for (int i = 0; i < htmlCord.Length; i++)
                        {
                            d.Add(htmlCord[i]);
                        }
                        //写入datagridview
                        getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord);

                        for (int i = 0; i < d.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            urlInfo = getHtmlInfo(inputUrl + d[i] + incompleteTail, null);
                            StreamReader htmls1 = new StreamReader(urlInfo, Encoding.Default);
                            string htmlCode1 = htmls1.ReadToEnd();
                            htmls1.Close();
                            string[] htmlCord1 = AnalyStrBaidu(htmlCode1);
                            for (int j = 0; j < htmlCord1.Length; j++)
                            {
                                d1.Add(htmlCord1[j]);
                            }
                            //写入datagridview
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord1);
                        }

                        for (int i = 0; i < d1.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream urlInfo1 = getHtmlInfo(inputUrl + d1[i] + incompleteTail, null);
                            StreamReader htmls2 = new StreamReader(urlInfo1, Encoding.Default);
                            string htmlCode2 = htmls2.ReadToEnd();
                            htmls2.Close();
                            string[] htmlCord2 = AnalyStrBaidu(htmlCode2);
                            for (int j = 0; j < htmlCord2.Length; j++)
                            {
                                d2.Add(htmlCord2[j]);
                            }
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord2);
                        }
                        for (int i = 0; i < d2.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream urlInfo1 = getHtmlInfo(inputUrl + d2[i] + incompleteTail, null);
                            StreamReader htmls2 = new StreamReader(urlInfo1, Encoding.Default);
                            string htmlCode2 = htmls2.ReadToEnd();
                            htmls2.Close();
                            string[] htmlCord2 = AnalyStrBaidu(htmlCode2);
                            //写入datagridview
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord2);
                        }
                    }
                    // Depth 5 adds a fourth level of parents below the seed. At 10 suggestions per
                    // query that is 1 + 10 + 100 + 1000 + 10000 = 11111 requests.
                    if (content == "5")
                    {
                        ArrayList d = new ArrayList();
                        ArrayList d1 = new ArrayList();
                        ArrayList d2 = new ArrayList();
                        ArrayList d3 = new ArrayList();

                        Stream urlInfo = getHtmlInfo(inputUrl + txtSearch.Text.Trim() + incompleteTail, null);
                        StreamReader htmls = new StreamReader(urlInfo, Encoding.Default);
                        string htmlCode = htmls.ReadToEnd();
                        htmls.Close();
                        string[] htmlCord = AnalyStrBaidu(htmlCode);
                        for (int i = 0; i < htmlCord.Length; i++)
                        {
                            d.Add(htmlCord[i]);
                        }
                        //写入datagridview
                        getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord);

                        for (int i = 0; i < d.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            urlInfo = getHtmlInfo(inputUrl + d[i] + incompleteTail, null);
                            StreamReader htmls1 = new StreamReader(urlInfo, Encoding.Default);
                            string htmlCode1 = htmls1.ReadToEnd();
                            htmls1.Close();
                            string[] htmlCord1 = AnalyStrBaidu(htmlCode1);
                            for (int j = 0; j < htmlCord1.Length; j++)
                            {
                                d1.Add(htmlCord1[j]);
                            }
                            //写入datagridview
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord1);
                        }

                        for (int i = 0; i < d1.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream urlInfo1 = getHtmlInfo(inputUrl + d1[i] + incompleteTail, null);
                            StreamReader htmls2 = new StreamReader(urlInfo1, Encoding.Default);
                            string htmlCode2 = htmls2.ReadToEnd();
                            htmls2.Close();
                            string[] htmlCord2 = AnalyStrBaidu(htmlCode2);
                            for (int j = 0; j < htmlCord2.Length; j++)
                            {
                                d2.Add(htmlCord2[j]);
                            }
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord2);
                        }
                        for (int i = 0; i < d2.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream urlInfo1 = getHtmlInfo(inputUrl + d2[i] + incompleteTail, null);
                            StreamReader htmls2 = new StreamReader(urlInfo1, Encoding.Default);
                            string htmlCode2 = htmls2.ReadToEnd();
                            htmls2.Close();
                            string[] htmlCord2 = AnalyStrBaidu(htmlCode2);
                            for (int j = 0; j < htmlCord2.Length; j++)
                            {
                                d3.Add(htmlCord2[j]);
                            }
                            //写入datagridview
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord2);
                        }
                        for (int i = 0; i < d3.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream urlInfo1 = getHtmlInfo(inputUrl + d3[i] + incompleteTail, null);
                            StreamReader htmls2 = new StreamReader(urlInfo1, Encoding.Default);
                            string htmlCode2 = htmls2.ReadToEnd();
                            htmls2.Close();
                            string[] htmlCord2 = AnalyStrBaidu(htmlCode2);
                            //写入datagridview
                            getDataTable(dataGVbaidu, searchURL_head, searchURL_tail, htmlCord2);
                        }
                    }
                }
            }
            catch
            {

            }
        }

        #endregion

    }
}
