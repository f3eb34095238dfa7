/*
 * Builds keyword combinations from root words the user types and gathers search suggestions from
 * several sources, all within the main form. The compose button reads up to ten text boxes per
 * column into list1 to list4. It pairs every main root with each modifier and modifier
 * combination, shows the result in datagvResult and keeps it in listImport, which the export
 * button writes to a text file. The extract button clears the suggestion grids and starts
 * backgroundWorker1, whose DoWork runs four crawler threads on one shared argument and waits for
 * all of them. The Taobao crawler requests suggestions level by level to the chosen depth and
 * loads each term's related-search page, while the button's own text serves as the busy flag until
 * the worker completes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ClassLibrary.extend;
using System.Threading;
using System.Net;


using skinLibrary;
namespace GoodsSystem
{
    public partial class Form1 : skinBaseForm
    {
        #region  model词根拓展
        /// <summary>
        /// Keeps the mfQx column in dvMofang in step with the select-all check box: every row gets
        /// the string "True" when the box is checked and "False" when it is cleared. The cells
        /// receive text, not bool values.
        /// </summary>
        private void ckMfQx_CheckedChanged(object sender, EventArgs e)
        {
            if (ckMfQx.Checked == true)
            {
                for (int i = 0; i < dvMofang.Rows.Count; i++)
                {
                    dvMofang.Rows[i].Cells["mfQx"].Value = "True";
                }
            }
            // The two tests are complementary, so exactly one of the loops runs on each change.
            if (ckMfQx.Checked == false)
            {
                for (int i = 0; i < dvMofang.Rows.Count; i++)
                {
                    dvMofang.Rows[i].Cells["mfQx"].Value = "False";
                }
            }
        }
        #endregion
        #region 词根自组

        /// <summary>
        /// 根据ENTER变为TAB
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter moves focus like Tab except when the active control is a UserControl or is the
            // control named txtNoising, where the key keeps its normal handling. Passing Tab to
            // the base method lets the form move focus and report the key as handled.
            if (keyData == Keys.Return && ActiveControl is UserControl == false&&ActiveControl.Name!="txtNoising")
            {
                return base.ProcessDialogKey(Keys.Tab);
            }
            else
            {
                return base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Fills list1 to list4 from the text boxes txt10 to txt19, txt20 to txt29, txt30 to txt39
        /// and txt40 to txt49 on the first child control of tbZiZC. Blank entries are skipped and
        /// each value is trimmed. The lists are only appended to, so callers must clear them first,
        /// as btnzuci_Click does.
        /// </summary>
        private void setArraylist()
        {
            for (int i = 0; i < 10; i++)
            {
                TextBox tB11;
                // The name is "txt1" followed by the index, so i = 3 reads the box named txt13.
                tB11 = tbZiZC.Controls[0].Controls["txt1" + i.ToString()] as TextBox;
                if (tB11.Text.Trim() != "")
                {
                    // Duplicates within a column are dropped, so typing the same root twice still
                    // yields each combination once.
                    if (!list1.Contains(tB11.Text.Trim()))
                    {
                        list1.Add(tB11.Text.Trim());
                    }
                }
            }
            for (int i = 0; i < 10; i++)
            {
                TextBox tB1;
                tB1 = tbZiZC.Controls[0].Controls["txt2" + i.ToString()] as TextBox;
                if (tB1.Text.Trim() != "")
                {
                    if (!list2.Contains(tB1.Text.Trim()))
                    {
                        list2.Add(tB1.Text.Trim());
                    }
                }
            }
            for (int i = 0; i < 10; i++)
            {
                TextBox tB1;
                tB1 = tbZiZC.Controls[0].Controls["txt3" + i.ToString()] as TextBox;
                // A third-column value already in list2 is skipped, so the same word cannot be
                // paired with itself through the second and third columns.
                if (tB1.Text.Trim() != "" && !list2.Contains(tB1.Text.Trim()))
                {
                    if (!list3.Contains(tB1.Text.Trim()))
                    {
                        list3.Add(tB1.Text.Trim());
                    }
                }
            }
            for (int i = 0; i < 10; i++)
            {
                TextBox tB1;
                tB1 = tbZiZC.Controls[0].Controls["txt4" + i.ToString()] as TextBox;
                // The fourth column likewise drops anything already in list2 or list3. list1 is
                // never checked against the other columns, so a main root may also appear as a
                // modifier.
                if (tB1.Text.Trim() != "" && !list2.Contains(tB1.Text.Trim()) && !list3.Contains(tB1.Text.Trim()))
                {
                    if (!list4.Contains(tB1.Text.Trim()))
                    {
                        list4.Add(tB1.Text.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Builds every phrase made of one main root followed by one, two or three modifiers,
        /// taking at most one word from each modifier column and keeping column order, then lists
        /// the phrases in datagvResult.
        /// </summary>
        private void btnzuci_Click(object sender, EventArgs e)
        {
            // Everything from the previous run is cleared first, because setArraylist and the
            // loops below only append.
            listTotal.Clear();
            datagvResult.Rows.Clear();
            list1.Clear();
            list2.Clear();
            list3.Clear();
            list4.Clear();
            setArraylist();
            int m;
            int n;
            int addResult;
            int rowsCount;
            int list1Count = list1.Count;
            // At least one main root and at least one modifier in some column are required; either
            // gap shows a warning and leaves datagvResult empty, since it was cleared above.
            if (list1Count == 0)
            {
                MessageBox.Show("主词根不能为空！！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                m = list2.Count;
                n = list3.Count;
                addResult = list4.Count;
                if (m == 0 && n == 0 && addResult == 0)
                {
                    MessageBox.Show("请填写副词列！！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // First pass: each main root with a single modifier, for list2, then list3,
                    // then list4, so single-modifier phrases come before all longer ones.
                    if (m != 0)
                    {
                        for (int i = 0; i < list1Count; i++)
                        {
                            for (int j = 0; j < m; j++)
                            {
                                listTotal.Add(list1[i].ToString().Trim() + " " + list2[j].ToString().Trim());
                            }
                        }
                    }

                    if (n != 0)
                    {
                        for (int i = 0; i < list1Count; i++)
                        {
                            for (int j = 0; j < n; j++)
                            {
                                listTotal.Add(list1[i].ToString().Trim() + " " + list3[j].ToString().Trim());
                            }
                        }
                    }
                    if (addResult != 0)
                    {
                        for (int i = 0; i < list1Count; i++)
                        {
                            for (int j = 0; j < addResult; j++)
                            {
                                listTotal.Add(list1[i].ToString().Trim() + " " + list4[j].ToString().Trim());
                            }
                        }
                    }

                    // These hold modifier pairs before the root is prefixed; listResultList3List4
                    // is reused by the three-modifier step below.
                    ArrayList listResult = new ArrayList();// 中间结果
                    ArrayList listResultList2List4 = new ArrayList();
                    ArrayList listResultList3List4 = new ArrayList();
                    //m,n
                    if (!(m == 0 || n == 0))
                    {
                        for (int i = 0; i < m; i++)
                        {
                            for (int j = 0; j < n; j++)
                            {
                                listResult.Add(list2[i].ToString().Trim() + " " + list3[j].ToString().Trim());
                            }
                        }
                        int countListResult = listResult.Count;
                        for (int i = 0; i < list1Count; i++)
                        {
                            for (int j = 0; j < countListResult; j++)
                            {
                                listTotal.Add(list1[i].ToString().Trim() + " " + listResult[j].ToString().Trim());
                            }
                        }
                    }
                    //m,addResult
                    if (!(m == 0 || addResult == 0))
                    {

                        for (int i = 0; i < m; i++)
                        {
                            for (int j = 0; j < addResult; j++)
                            {
                                listResultList2List4.Add(list2[i].ToString().Trim() + " " + list4[j].ToString().Trim());
                            }
                        }
                        int countlistResultList2List4 = listResultList2List4.Count;
                        for (int i = 0; i < list1Count; i++)
                        {
                            for (int j = 0; j < countlistResultList2List4; j++)
                            {
                                listTotal.Add(list1[i].ToString().Trim() + " " + listResultList2List4[j].ToString().Trim());
                            }
                        }
                    }
                    //n,addResult
                    if (!(n == 0 || addResult == 0))
                    {
                        for (int i = 0; i < n; i++)
                        {
                            for (int j = 0; j < addResult; j++)
                            {
                                listResultList3List4.Add(list3[i].ToString().Trim() + " " + list4[j].ToString().Trim());
                            }
                        }
                        int countListResultList3List4 = listResultList3List4.Count;
                        for (int i = 0; i < list1Count; i++)
                        {
                            for (int j = 0; j < countListResultList3List4; j++)
                            {
                                listTotal.Add(list1[i].ToString().Trim() + " " + listResultList3List4[j].ToString().Trim());
                            }
                        }
                    }
                    //m,n,addResult
                    if (!(m == 0 || n == 0 || addResult == 0))
                    {
                        ArrayList listResultList2List3addResult = new ArrayList();

                        int countlistResultList3List4 = listResultList3List4.Count;
                        for (int i = 0; i < m; i++)
                        {
                            for (int j = 0; j < countlistResultList3List4; j++)
                            {
                                listResultList2List3addResult.Add(list2[i].ToString().Trim() + " " + listResultList3List4[j].ToString().Trim());
                            }
                        }
                        int countListResultList2List3addResult = listResultList2List3addResult.Count;
                        for (int i = 0; i < list1Count; i++)
                        {
                            for (int j = 0; j < countListResultList2List3addResult; j++)
                            {
                                listTotal.Add(list1[i].ToString().Trim() + " " + listResultList2List3addResult[j].ToString().Trim());
                            }
                        }
                    }
                    listResult.Clear();
                    listResultList2List4.Clear();
                    listResultList3List4.Clear();

                    // Column 0 gets a running number from 1 and column 1 the phrase, in the order
                    // the phrases were added.
                    rowsCount = listTotal.Count;
                    for (int i = 0; i < rowsCount; i++)
                    {
                        int index;
                        index = datagvResult.Rows.Add();
                        datagvResult.Rows[index].Cells[0].Value = (i + 1);
                        datagvResult.Rows[index].Cells[1].Value = listTotal[i];
                    }
                    // listImport now refers to the same list object as listTotal, so the Clear at
                    // the top of the next compose run also empties what export would write.
                    listImport = listTotal;
                }
            }
        }

        /// <summary>
        /// Writes the last composed phrases to a user-chosen .txt file, one phrase per line, as
        /// UTF-8. Nothing is written if the dialog is cancelled, and a message asks the user to
        /// extract keywords first when the list is empty.
        /// </summary>
        private void btnEx_Click(object sender, EventArgs e)
        {
            if (listImport.Count != 0)
            {
                // ToArray with the String type yields a string[]; every element btnzuci_Click adds
                // is a string.
                string[] strlis = (string[])listImport.ToArray(Type.GetType("System.String"));
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "文本文档(*.txt)|*.txt";
                sfd.Title = "导出文件保存路径";
                sfd.FileName = "自组词关键词.txt";

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    string strPath = sfd.FileName;
                    if (strPath.Length > 0)
                    {
                        // With append set to false an existing file at that path is overwritten
                        // rather than extended.
                        StreamWriter FileWriter = new
                        StreamWriter(strPath, false, Encoding.UTF8);
                        FileWriter.BaseStream.Seek(0, SeekOrigin.End);
                        if (strlis.Length > 0)
                        {
                            for (int i = 0; i < strlis.Length; i++)
                            {
                                FileWriter.WriteLine(strlis[i]);
                            }
                        }
                        FileWriter.Flush();
                        FileWriter.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            else
            {
                MessageBox.Show("请提取关键词");
            }

        }
        #endregion
        #region 词根拓展
        /// <summary>
        /// Resets the results of any earlier extraction: strkey, the rows of dtKeyUrl and the
        /// Taobao, Baidu, Soso and Sogou grids.
        /// </summary>
        private void ClearSuggestions()
        {
            strkey.Clear();
            dtKeyUrl.Rows.Clear();
            dataGvTaobao.Rows.Clear();
            dataGVbaidu.Rows.Clear();
            dataGVSOso.Rows.Clear();
            dataGVSouGou.Rows.Clear();
        }
        /// <summary>
        /// Starts suggestion extraction for the text in txtSearch on backgroundWorker1, with
        /// comboBox1's text as the expansion depth.
        /// </summary>
        private void btnExtract_Click(object sender, EventArgs e)
        {
            // While the button shows the in-progress label a second click is ignored;
            // backgroundWorker1_RunWorkerCompleted restores the idle label.
            if (btnExtract.Text == "正在提取...") { return; }
            // The grids are cleared even when the search text then turns out to be blank.
            ClearSuggestions();
            // Removing the handler before adding it keeps it attached once across repeated clicks;
            // otherwise each click would add another subscription and RunWorkerAsync would start
            // the crawler threads once per subscription.
            backgroundWorker1.DoWork -= new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            btnExtract.Text = "正在提取...";
            if (txtSearch.Text.Trim() != "")
            {
                // The combo box text is the expansion depth. CrawlTaobao acts only on "1" to "5" and
                // does nothing for any other text.
                string wyse = comboBox1.Text;
                backgroundWorker1.WorkerSupportsCancellation = true;
                backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                backgroundWorker1.WorkerReportsProgress = true;
                try
                {
                    // RunWorkerAsync throws InvalidOperationException if the worker is still busy;
                    // the empty catch discards any such exception.
                    backgroundWorker1.RunWorkerAsync(wyse);
                }
                catch
                {

                }
            }
            else
            {
                MessageBox.Show("请输入关键词", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // A blank search never starts the worker, so the idle label has to be restored
                // here rather than in the completed handler.
                btnExtract.Text = "提取关键词";
            }
        }

        /// <summary>
        /// Raised after DoWork returns, meaning after all four crawler threads have ended or
        /// cancelled, and puts the button back to its idle label so another extraction can begin.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnExtract.Text = "提取关键词";
        }

        /// <summary>
        /// Runs on the worker's thread and fans the work out to four background threads, one per
        /// source, then joins each one, so DoWork and therefore the worker complete only when all
        /// four have returned.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            ThreadArgs arg = new ThreadArgs();
            // The argument is the depth text taken from comboBox1 in btnExtract_Click.
            arg.Input = e.Argument.ToString();
            // The same argument object goes to all four threads. CrawlTaobao reads the depth text from
            // Input and uses the DoWorkEventArgs in Context to set Cancel when it sees
            // CancellationPending.
            arg.Context = e;
            Thread th1 = new Thread(new ParameterizedThreadStart(CrawlTaobao));
            Thread th2 = new Thread(new ParameterizedThreadStart(CrawlBaidu));
            Thread th3 = new Thread(new ParameterizedThreadStart(CrawlSogou));
            Thread th4 = new Thread(new ParameterizedThreadStart(CrawlSoso));
            // Background threads do not keep the process alive if the form closes while they are
            // still fetching.
            th1.IsBackground = true;
            th2.IsBackground = true;
            th3.IsBackground = true;
            th4.IsBackground = true;
            th1.Start(arg);
            th2.Start(arg);
            th3.Start(arg);
            th4.Start(arg);
            th1.Join();
            th2.Join();
            th3.Join();
            th4.Join();
        }
        //淘宝
        private void getHtmlContent(string keyword, string url1, string url2)
        {
            // Fetches the Taobao search page for one keyword, reads the related-search terms from
            // it and appends them to dataGvTaobao through getDataTable, passing url1 and url2
            // along unchanged. CrawlTaobao calls it once for every suggestion it finds, so each
            // term costs one more HTTP request.
            string urlTaobao = "http://s.taobao.com/search?q=" + UrlToHex(keyword);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(urlTaobao);
            request.KeepAlive = false;
            // Int32.MaxValue milliseconds is about 24.8 days, so the request waits until the
            // server answers or the connection fails; a failure throws out to CrawlTaobao's catch,
            // which ends the whole Taobao thread.
            request.Timeout = Int32.MaxValue;
            request.Headers.Set("Pragma", "no-cache");
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream streamReceive = response.GetResponseStream();
            // Encoding.Default is the system's ANSI code page on .NET Framework, so the page is
            // decoded with it rather than with any charset the response declares.
            StreamReader streamReader = new StreamReader(streamReceive, Encoding.Default);
            string sHTMLString;
            // The finally closes the reader, stream and response even if reading fails, and the
            // exception still propagates to the caller.
            try
            {
                sHTMLString = streamReader.ReadToEnd();
            }
            finally
            {
                streamReader.Close();
                streamReceive.Close();
                response.Close();
            }
            HtmlAgilityPack.HtmlDocument hap = new HtmlAgilityPack.HtmlDocument();
            hap.LoadHtml(sHTMLString);
            HtmlAgilityPack.HtmlNode root = hap.DocumentNode;
            // Each dd under the related-search list holds one suggestion in its first a element; a
            // dd without one is passed over. If nothing matches, the method returns without adding
            // rows.
            HtmlAgilityPack.HtmlNodeCollection hnc = root.SelectNodes("//dl[@class='related-search']/dd[a]");
            if (hnc != null)
            {
                int count = hnc.Count;
                if (count != 0)
                {
                    string[] strRecommendkey = new string[count];
                    for (int i = 0; i < count; i++)
                    {
                        // The XPath filter dd[a] ensures every matched node has an a child, so
                        // this lookup finds one.
                        HtmlAgilityPack.HtmlNode hn = hnc[i].SelectSingleNode("./a");
                        strRecommendkey[i] = hn.InnerText;
                    }
                    getDataTable(dataGvTaobao, url1, url2, strRecommendkey);
                }
                else
                {
                    return;
                }

            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Taobao thread: fetches suggestions for the search text, fills dataGvTaobao and expands
        /// to the depth given in Input.
        /// </summary>
        void CrawlTaobao(object obj)
        {
            // Input holds the depth text and Context the DoWorkEventArgs, as stored by
            // backgroundWorker1_DoWork; the casts match those types.
            ThreadArgs arg = (ThreadArgs)obj;
            string wys = (string)arg.Input;
            DoWorkEventArgs e = (DoWorkEventArgs)arg.Context;
            // Any exception from a request, a parse or an unexpected response lands in the catch
            // at the end and ends the Taobao thread quietly; rows already added stay in the grid
            // and the other three threads carry on.
            try
            {
                // With the Taobao check box cleared the thread returns at once, so DoWork's join
                // on it completes immediately.
                if (taobaoCk.Checked == false) { return; }
                string url1 = "http://search1.taobao.com/browse/search_auction.htm?at_topsearch=1&q=";
                string url2 = "&sort=&at_topsearch=1&f=D9_5_1&promote=&isnew=2&atype=b&commend=all&search_type=auction&user_action=initiative";
                string takeOutUrl = "http://suggest.taobao.com/sug?extras=1&code=utf-8&callback=KISSY.Suggest.callback&q=";
                // Depth 1: one suggestion request for the typed text, whose terms go into the
                // grid, then one search-page fetch per term for its related searches.
                if (wys == "1")
                {
                    // The typed text, like every deeper term, goes through UrlToHex first.
                    string str = getHtmlInfo(takeOutUrl + UrlToHex(txtSearch.Text.Trim()));
                    string[] strTaobao = AnalyStrTaobao(str);
                    getDataTable(dataGvTaobao, url1, url2, strTaobao);
                    for (int i = 0; i < strTaobao.Length; i++)
                    {
                        // Cancellation is polled before each page fetch; setting e.Cancel marks
                        // the worker's result as cancelled once DoWork returns after its joins.
                        if (backgroundWorker1.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                        getHtmlContent(strTaobao[i], url1, url2);
                    }
                }
                //扩展二
                if (wys == "2")
                {
                    string str1 = getHtmlInfo(takeOutUrl + UrlToHex(txtSearch.Text.Trim()));
                    string[] strTaobao = AnalyStrTaobao(str1);
                    getDataTable(dataGvTaobao, url1, url2, strTaobao);
                    for (int i = 0; i < strTaobao.Length; i++)
                    {
                        if (backgroundWorker1.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                        getHtmlContent(strTaobao[i], url1, url2);
                    }
                    int nu = strTaobao.Length;
                    for (int i = 0; i < nu; i++)
                    {
                        if (backgroundWorker1.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                        string str = getHtmlInfo(takeOutUrl + UrlToHex(strTaobao[i]));
                        string[] strTaobaoJtwo = AnalyStrTaobao(str);
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoJtwo);
                        for (int k = 0; k < strTaobaoJtwo.Length; k++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoJtwo[k], url1, url2);
                        }
                    }
                }
                //扩展三
                if (wys == "3")
                {
                    // Depth 3 walks three levels with lists as queues: two holds the level-1
                    // terms, thr gathers level-2 terms while they are processed, and the last loop
                    // expands thr. Terms are not de-duplicated, so a term reached along two paths
                    // is requested again.
                    ArrayList two = new ArrayList();

                    ArrayList thr = new ArrayList();
                    string str = getHtmlInfo(takeOutUrl + UrlToHex(txtSearch.Text.Trim()));
                    string[] strTaobao = AnalyStrTaobao(str);

                    for (int i = 0; i < strTaobao.Length; i++)
                    {
                        two.Add(strTaobao[i]);
                    }
                    getDataTable(dataGvTaobao, url1, url2, strTaobao);
                    for (int i = 0; i < strTaobao.Length; i++)
                    {
                        if (backgroundWorker1.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                        getHtmlContent(strTaobao[i], url1, url2);
                    }
                    // Example with ten suggestions per request: 1 + 10 + 100 = 111 suggestion
                    // requests and 10 + 100 + 1000 = 1110 search-page fetches.
                    for (int j = 0; j < two.Count; j++)
                    {
                        string strtaobao = getHtmlInfo(takeOutUrl + UrlToHex(two[j].ToString()));
                        string[] strTaobaoJtwo = AnalyStrTaobao(strtaobao);
                        for (int i = 0; i < strTaobaoJtwo.Length; i++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoJtwo[i], url1, url2);
                            thr.Add(strTaobaoJtwo[i]);
                        }
                        // Level-2 rows are added only after their page fetches, so a cancellation
                        // inside the inner loop returns before this batch reaches the grid.
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoJtwo);
                    }
                    // Here cancellation is polled only inside the inner loop, between page fetches
                    // of the third-level terms.
                    for (int i = 0; i < thr.Count; i++)
                    {
                        string strFour = getHtmlInfo(takeOutUrl + UrlToHex(thr[i].ToString()));
                        string[] strTaobaoFour = AnalyStrTaobao(strFour);
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoFour);
                        for (int j = 0; j < strTaobaoFour.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoFour[j], url1, url2);
                        }
                    }

                }
                // Depth 4 adds a fourth level: terms from expanding thr are collected in fou, and
                // fou is expanded last. With ten suggestions per request that is 1111 suggestion
                // requests and 11110 page fetches.
                if (wys == "4")
                {
                    ArrayList two = new ArrayList();

                    ArrayList thr = new ArrayList();

                    ArrayList fou = new ArrayList();
                    string str = getHtmlInfo(takeOutUrl + UrlToHex(txtSearch.Text.Trim()));
                    string[] strTaobao = AnalyStrTaobao(str);

                    for (int i = 0; i < strTaobao.Length; i++)
                    {
                        two.Add(strTaobao[i]);
                    }
                    getDataTable(dataGvTaobao, url1, url2, strTaobao);
                    for (int i = 0; i < strTaobao.Length; i++)
                    {
                        if (backgroundWorker1.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                        getHtmlContent(strTaobao[i], url1, url2);
                    }
                    for (int i = 0; i < two.Count; i++)
                    {
                        string strtaobao = getHtmlInfo(takeOutUrl + UrlToHex(two[i].ToString()));
                        string[] strTaobaoJtwo = AnalyStrTaobao(strtaobao);
                        for (int j = 0; j < strTaobaoJtwo.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoJtwo[j], url1, url2);
                            thr.Add(strTaobaoJtwo[j]);
                        }
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoJtwo);
                    }
                    for (int i = 0; i < thr.Count; i++)
                    {
                        string strFour = getHtmlInfo(takeOutUrl + UrlToHex(thr[i].ToString()));
                        string[] strTaobaoFour = AnalyStrTaobao(strFour);
                        for (int j = 0; j < strTaobaoFour.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoFour[j], url1, url2);
                            fou.Add(strTaobaoFour[j]);
                        }
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoFour);
                    }
                    for (int i = 0; i < fou.Count; i++)
                    {
                        string strFive = getHtmlInfo(takeOutUrl + UrlToHex(fou[i].ToString()));
                        string[] strTaobaoFive = AnalyStrTaobao(strFive);
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoFive);
                        for (int j = 0; j < strTaobaoFive.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoFive[j], url1, url2);
                        }
                    }

                }
                // Depth 5 adds fiv as a fifth level. Unlike depths 3 and 4, each batch is
                // collected and added to the grid before its page fetches, so a cancellation
                // during the fetches leaves that batch's rows in place. Ten suggestions per
                // request gives 11111 suggestion requests.
                if (wys == "5")
                {
                    ArrayList two = new ArrayList();

                    ArrayList thr = new ArrayList();

                    ArrayList fou = new ArrayList();

                    ArrayList fiv = new ArrayList();

                    string str = getHtmlInfo(takeOutUrl + UrlToHex(txtSearch.Text.Trim()));
                    string[] strTaobao = AnalyStrTaobao(str);

                    for (int i = 0; i < strTaobao.Length; i++)
                    {
                        two.Add(strTaobao[i]);
                    }
                    getDataTable(dataGvTaobao, url1, url2, strTaobao);
                    for (int j = 0; j < strTaobao.Length; j++)
                    {
                        if (backgroundWorker1.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }
                        getHtmlContent(strTaobao[j], url1, url2);
                    }
                    for (int i = 0; i < two.Count; i++)
                    {
                        string strtaobao = getHtmlInfo(takeOutUrl + UrlToHex(two[i].ToString()));
                        string[] strTaobaoJtwo = AnalyStrTaobao(strtaobao);
                        for (int j = 0; j < strTaobaoJtwo.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            thr.Add(strTaobaoJtwo[j]);
                        }
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoJtwo);
                        for (int j = 0; j < strTaobaoJtwo.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoJtwo[j], url1, url2);
                        }
                    }
                    for (int i = 0; i < thr.Count; i++)
                    {
                        string strFour = getHtmlInfo(takeOutUrl + UrlToHex(thr[i].ToString()));
                        string[] strTaobaoFour = AnalyStrTaobao(strFour);
                        for (int j = 0; j < strTaobaoFour.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            fou.Add(strTaobaoFour[j]);
                        }
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoFour);
                        for (int j = 0; j < strTaobaoFour.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoFour[j], url1, url2);
                        }
                    }
                    for (int i = 0; i < fou.Count; i++)
                    {
                        string strFive = getHtmlInfo(takeOutUrl + UrlToHex(fou[i].ToString()));
                        string[] strTaobaoFive = AnalyStrTaobao(strFive);
                        for (int j = 0; j < strTaobaoFive.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            fiv.Add(strTaobaoFive[j]);
                        }
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoFive);
                        for (int j = 0; j < strTaobaoFive.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoFive[j], url1, url2);
                        }
                    }
                    // Final level: fiv's suggestions are added and their pages fetched, but
                    // nothing deeper is collected.
                    for (int i = 0; i < fiv.Count; i++)
                    {
                        string strFive = getHtmlInfo(takeOutUrl + UrlToHex(fiv[i].ToString()));
                        string[] strTaobaoFive = AnalyStrTaobao(strFive);
                        getDataTable(dataGvTaobao, url1, url2, strTaobaoFive);
                        for (int j = 0; j < strTaobaoFive.Length; j++)
                        {
                            if (backgroundWorker1.CancellationPending == true)
                            {
                                e.Cancel = true;
                                return;
                            }
                            getHtmlContent(strTaobaoFive[j], url1, url2);
                        }
                    }

                }
            }
            catch
            {
                // The catch swallows every exception, so DoWork returns normally and
                // RunWorkerCompleted reports no error from this thread.
                return;
            }
        }

        #endregion
    }
}
