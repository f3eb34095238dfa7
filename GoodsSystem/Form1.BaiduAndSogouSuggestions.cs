/*
 * Expands the search box text into related terms taken from the Baidu and Sogou suggestion
 * services, following suggestions of suggestions down to a chosen depth, and adds each batch of
 * terms to that engine's own grid. Each method reads a level string and its worker's
 * DoWorkEventArgs from a ThreadArgs. It then requests suggestions for the trimmed search text,
 * reads the response with the default encoding, parses it into a string array and passes that
 * array to getDataTable. Every term found at one level is queued as a lookup for the next level,
 * and a whole level finishes before the next begins. Both methods check the same backgroundWorker1
 * cancel flag before each follow-up request.
 */
using System;
using System.Collections;
using System.ComponentModel;
using skinLibrary;
using System.IO;
using ZalroLio.Common;

namespace GoodsSystem
{
    public partial class Form1 : skinBaseForm
    {
        /// <summary>
        /// Runs the Baidu part of one search on the worker thread. obj is cast to ThreadArgs. Its Input must be
        /// a string from "1" to "5" giving how many levels to follow, and its Context must be the
        /// DoWorkEventArgs of the running worker so that a cancel can be reported. Any other level
        /// string does nothing.
        /// </summary>
        private void CrawlBaidu(Object obj)
        {
            // Any exception in this try ends the Baidu run with nothing reported. This covers a
            // failed request, a read error, a parser error or a bad cast of obj. Rows already
            // passed to getDataTable stay in the grid.
            try
            {
                // The casts sit inside the try, so an argument of the wrong type ends the method
                // quietly rather than raising an error to the caller.
                ThreadArgs pm = (ThreadArgs)obj;
                string num = (string)pm.Input;
                // e is used only to set Cancel. Level "1" never touches it, and casting a null
                // Context gives null, so at that level a missing Context goes unnoticed.
                DoWorkEventArgs e = (DoWorkEventArgs)pm.Context;
                // When the Baidu box is unchecked the method returns at once and normally, so for
                // this engine the worker sees neither a cancel nor an error.
                if (baiduCk.Checked) 
                {

                    // urlbase and urlparameter are never requested here. They are passed unchanged
                    // to every getDataTable call with each batch of terms; only the sug pair below
                    // builds request URLs.
                    string urlbase = "http://www.baidu.com/s?wd=";
                    string urlparameter = "";
                    // Each request URL is sugurlbase, then the term as plain text, then
                    // sugurlparameter. For the term abc that gives sugurlbase + "abc" +
                    // sugurlparameter.
                    string sugurlbase = "http://suggestion.baidu.com/su?wd=";
                    // This fixed tail is sent unchanged after the top-level term and after every
                    // follow-up term alike.
                    string sugurlparameter = "&p=3&cb=window.bdsug.sug&sid=1264&t=1343719656765";
                    // The level tests are separate ifs, but num can equal only one of these
                    // strings, so at most one branch runs. Level "1" makes exactly one request and
                    // has no cancel check.
                    if (num == "1")//一层
                    {
                        // Only the top-level term is trimmed. Follow-up terms go into the URL
                        // exactly as the parser returned them.
                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        // Encoding.Default is the process's default encoding, not one read from
                        // the response, so the text given to the parser depends on the machine it
                        // runs on.
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        // Closing the StreamReader also closes the stream it wraps, so the
                        // response from getHtmlInfo is released before parsing starts.
                        html.Close();
                        // The whole response text goes to AnalyStrBaidu. Each element of the
                        // returned array is used both as a row for the grid and, at deeper levels,
                        // as the next term to look up.
                        string[] sum = AnalyStrBaidu(sugss);
                        // At level "1" this single batch is the only thing added to dataGVbaidu.
                        this.getDataTable(this.dataGVbaidu, urlbase, urlparameter, sum);
                    }
                    // Level "2" makes one top lookup and then one lookup per top-level term. For
                    // example, with 10 top terms it makes 11 requests and passes 11 batches to
                    // getDataTable.
                    if (num == "2")//二层
                    {
                        // arTwo holds the terms to look up at the second level, filled from the
                        // top lookup below.
                        ArrayList arTwo = new ArrayList();

                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrBaidu(sugss);
                        // Terms are copied in parser order with repeats kept, so a term returned
                        // twice is looked up twice.
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        // The top batch is shown before any follow-up request, so even a run
                        // cancelled at its first check leaves these rows in the grid.
                        this.getDataTable(dataGVbaidu, urlbase, urlparameter, sum);


                        // Terms found by these lookups are shown but not queued anywhere, because
                        // "2" is the deepest level of this branch.
                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            // Cancel is checked before each request, not during one, so a cancel
                            // takes effect only after the current request and its getDataTable
                            // call have finished.
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                // Setting e.Cancel lets the worker's completion report the run as
                                // cancelled. The return also skips every later level.
                                e.Cancel = true;
                                return;
                            }
                            // arTwo holds strings, so ToString gives back the stored term
                            // unchanged.
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrBaidu(sugssTwo);
                            this.getDataTable(this.dataGVbaidu, urlbase, urlparameter, sumTwo);
                        }
                    }
                    // Level "3" works breadth first. All second-level lookups finish, and gather
                    // their terms into arThree, before any third-level lookup starts.
                    if (num == "3")//三层
                    {
                        ArrayList arTwo = new ArrayList();
                        // arThree collects every term returned by all second-level lookups, in the
                        // order the requests were made.
                        ArrayList arThree = new ArrayList();

                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrBaidu(sugss);
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        this.getDataTable(dataGVbaidu, urlbase, urlparameter, sum);

                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrBaidu(sugssTwo);
                            // Each batch is queued for the next level before it is shown, so a
                            // later exception in getDataTable would still leave these terms
                            // queued.
                            for (int j = 0; j < sumTwo.Length; j++)
                            {
                                arThree.Add(sumTwo[j]);
                            }
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumTwo);
                        }

                        // Third-level terms are shown but not queued, since "3" stops here.
                        for (int i = 0; i < arThree.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamThree = getHtmlInfo(sugurlbase + arThree[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTh = new StreamReader(htmlStreamThree, System.Text.Encoding.Default);
                            string sugssTh = htmlTh.ReadToEnd();
                            htmlTh.Close();
                            string[] sumTh = AnalyStrBaidu(sugssTh);
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumTh);
                        }
                    }
                    // Level "4" adds arFour in the same pattern. None of the lists is ever cleared
                    // or deduplicated, so repeats multiply at each level.
                    if (num == "4")//四层
                    {
                        ArrayList arTwo = new ArrayList();
                        ArrayList arThree = new ArrayList();
                        ArrayList arFour = new ArrayList();
                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrBaidu(sugss);
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        this.getDataTable(dataGVbaidu, urlbase, urlparameter, sum);

                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrBaidu(sugssTwo);
                            for (int j = 0; j < sumTwo.Length; j++)
                            {
                                arThree.Add(sumTwo[j]);
                            }
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumTwo);
                        }

                        // Only this third-level loop feeds arFour, so the fourth level sees
                        // nothing until every third-level lookup is done.
                        for (int i = 0; i < arThree.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamThree = getHtmlInfo(sugurlbase + arThree[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTh = new StreamReader(htmlStreamThree, System.Text.Encoding.Default);
                            string sugssTh = htmlTh.ReadToEnd();
                            htmlTh.Close();
                            string[] sumTh = AnalyStrBaidu(sugssTh);
                            for (int j = 0; j < sumTh.Length; j++)
                            {
                                arFour.Add(sumTh[j]);
                            }
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumTh);
                        }

                        // This last loop for level "4" shows its terms without queuing them.
                        for (int i = 0; i < arFour.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamFour = getHtmlInfo(sugurlbase + arFour[i].ToString() + sugurlparameter, null);
                            StreamReader htmlF = new StreamReader(htmlStreamFour, System.Text.Encoding.Default);
                            string sugssF = htmlF.ReadToEnd();
                            htmlF.Close();
                            string[] sumF = AnalyStrBaidu(sugssF);
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumF);
                        }
                    }
                    // The request count grows with each level. For example, if every lookup
                    // returns 10 terms, level "5" makes 1 + 10 + 100 + 1,000 + 10,000 = 11,111
                    // requests and passes as many batches to getDataTable.
                    if (num == "5")//五层
                    {
                        ArrayList arTwo = new ArrayList();
                        ArrayList arThree = new ArrayList();
                        ArrayList arFour = new ArrayList();
                        // arFive is the last list. In the 10-term example it holds 10,000 terms
                        // before its loop begins.
                        ArrayList arFive = new ArrayList();
                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrBaidu(sugss);
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        this.getDataTable(dataGVbaidu, urlbase, urlparameter, sum);

                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrBaidu(sugssTwo);
                            for (int j = 0; j < sumTwo.Length; j++)
                            {
                                arThree.Add(sumTwo[j]);
                            }
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumTwo);
                        }

                        for (int i = 0; i < arThree.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamThree = getHtmlInfo(sugurlbase + arThree[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTh = new StreamReader(htmlStreamThree, System.Text.Encoding.Default);
                            string sugssTh = htmlTh.ReadToEnd();
                            htmlTh.Close();
                            string[] sumTh = AnalyStrBaidu(sugssTh);
                            for (int j = 0; j < sumTh.Length; j++)
                            {
                                arFour.Add(sumTh[j]);
                            }
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumTh);
                        }

                        for (int i = 0; i < arFour.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamFour = getHtmlInfo(sugurlbase + arFour[i].ToString() + sugurlparameter, null);
                            StreamReader htmlF = new StreamReader(htmlStreamFour, System.Text.Encoding.Default);
                            string sugssF = htmlF.ReadToEnd();
                            htmlF.Close();
                            string[] sumF = AnalyStrBaidu(sugssF);
                            for (int j = 0; j < sumF.Length; j++)
                            {
                                arFive.Add(sumF[j]);
                            }
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumF);
                        }

                        // In that example this final loop makes 10,000 of the 11,111 requests, so
                        // most of a level-5 run, and most cancels, happen here.
                        for (int i = 0; i < arFive.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamFive = getHtmlInfo(sugurlbase + arFive[i].ToString() + sugurlparameter, null);
                            StreamReader htmlFive = new StreamReader(htmlStreamFive, System.Text.Encoding.Default);
                            string sugssFive = htmlFive.ReadToEnd();
                            htmlFive.Close();
                            string[] sumFive = AnalyStrBaidu(sugssFive);
                            // These terms are the deepest results and are only shown.
                            this.getDataTable(dataGVbaidu, urlbase, urlparameter, sumFive);
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Does the same for Sogou as CrawlBaidu does for Baidu, with the same level rules, cancel
        /// checks and silent catch. It uses the Sogou URLs, AnalyStrSouGou and dataGVSouGou
        /// instead.
        /// </summary>
        private void CrawlSogou(Object obj)
        {
            // As in CrawlBaidu, any exception ends the Sogou run quietly, and rows already added stay
            // in the grid.
            try
            {
                // The same argument rules as in CrawlBaidu apply: Input must be a level string
                // from "1" to "5", and Context is used only for the cancel.
                ThreadArgs pm = (ThreadArgs)obj;
                string num = (string)pm.Input;
                DoWorkEventArgs e = (DoWorkEventArgs)pm.Context;
                // sougouCk is tested on its own, apart from the Baidu box. Both methods read the
                // same backgroundWorker1 flag, so one cancel is seen by each run at its next
                // check.
                if (sougouCk.Checked)
                {
                    // This Sogou results page base goes only to getDataTable with each batch and
                    // is never requested here.
                    string urlbase = "http://www.sogou.com/web?query=";
                    string urlparameter = "";
                    // The term is placed as plain text after this base and before the fixed tail
                    // on the next line. The top-level and follow-up lookups use the same form.
                    string sugurlbase = "http://w.sugg.sogou.com/sugg/ajaj_json.jsp?key=";
                    string sugurlparameter = "&type=web&pr=iportal";
                    if (num == "1")//一层
                    {
                        // This single top-level lookup has no cancel check before it, just as in
                        // CrawlBaidu.
                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        // As with Baidu, the default encoding decides how the response bytes
                        // become text for the parser.
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        // AnalyStrSouGou turns the whole response into the term array. Each
                        // element becomes both a grid row and, at deeper levels, a follow-up term.
                        string[] sum = AnalyStrSouGou(sugss);
                        // Sogou batches go only to dataGVSouGou, so the two engines' results never
                        // mix in one grid.
                        this.getDataTable(dataGVSouGou, urlbase, urlparameter, sum);
                    }
                    // With 10 top terms, level "2" makes 11 requests, as on the Baidu side.
                    if (num == "2")//二层
                    {
                        ArrayList arTwo = new ArrayList();

                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrSouGou(sugss);
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        // The top batch is shown before the first cancel check, so it survives any
                        // cancel.
                        this.getDataTable(dataGVSouGou, urlbase, urlparameter, sum);


                        // Second-level terms here are shown but not queued, since "2" is the
                        // deepest level of this branch.
                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            // A cancel stops the Sogou run before the next request; the current
                            // request always completes first.
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrSouGou(sugssTwo);
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumTwo);
                        }
                    }
                    // Level "3" fills arThree from all second-level lookups before any third-level
                    // lookup starts.
                    if (num == "3")//三层
                    {
                        ArrayList arTwo = new ArrayList();
                        ArrayList arThree = new ArrayList();

                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrSouGou(sugss);
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        this.getDataTable(dataGVSouGou, urlbase, urlparameter, sum);

                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrSouGou(sugssTwo);
                            // Terms are queued before the batch is shown, with repeats kept.
                            for (int j = 0; j < sumTwo.Length; j++)
                            {
                                arThree.Add(sumTwo[j]);
                            }
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumTwo);
                        }

                        // This final loop of level "3" only shows its results.
                        for (int i = 0; i < arThree.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamThree = getHtmlInfo(sugurlbase + arThree[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTh = new StreamReader(htmlStreamThree, System.Text.Encoding.Default);
                            string sugssTh = htmlTh.ReadToEnd();
                            htmlTh.Close();
                            string[] sumTh = AnalyStrSouGou(sugssTh);
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumTh);
                        }
                    }
                    // Level "4" has four passes: the top lookup, then three loops, each fed by the
                    // list the previous loop filled.
                    if (num == "4")//四层
                    {
                        ArrayList arTwo = new ArrayList();
                        ArrayList arThree = new ArrayList();
                        ArrayList arFour = new ArrayList();
                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrSouGou(sugss);
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        this.getDataTable(dataGVSouGou, urlbase, urlparameter, sum);

                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrSouGou(sugssTwo);
                            for (int j = 0; j < sumTwo.Length; j++)
                            {
                                arThree.Add(sumTwo[j]);
                            }
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumTwo);
                        }

                        for (int i = 0; i < arThree.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamThree = getHtmlInfo(sugurlbase + arThree[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTh = new StreamReader(htmlStreamThree, System.Text.Encoding.Default);
                            string sugssTh = htmlTh.ReadToEnd();
                            htmlTh.Close();
                            string[] sumTh = AnalyStrSouGou(sugssTh);
                            // arFour receives every third-level term, so its size is the sum of
                            // all third-level batch sizes.
                            for (int j = 0; j < sumTh.Length; j++)
                            {
                                arFour.Add(sumTh[j]);
                            }
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumTh);
                        }

                        // Fourth-level terms are shown but not queued.
                        for (int i = 0; i < arFour.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamFour = getHtmlInfo(sugurlbase + arFour[i].ToString() + sugurlparameter, null);
                            StreamReader htmlF = new StreamReader(htmlStreamFour, System.Text.Encoding.Default);
                            string sugssF = htmlF.ReadToEnd();
                            htmlF.Close();
                            string[] sumF = AnalyStrSouGou(sugssF);
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumF);
                        }
                    }
                    if (num == "5")//五层
                    {
                        // These lists fill one whole level at a time with repeats kept, so the
                        // request count grows as described for level "5" in CrawlBaidu.
                        ArrayList arTwo = new ArrayList();
                        ArrayList arThree = new ArrayList();
                        ArrayList arFour = new ArrayList();
                        ArrayList arFive = new ArrayList();
                        Stream htmlStream = getHtmlInfo(sugurlbase + txtSearch.Text.Trim() + sugurlparameter, null);
                        StreamReader html = new StreamReader(htmlStream, System.Text.Encoding.Default);
                        string sugss = html.ReadToEnd();
                        html.Close();
                        string[] sum = AnalyStrSouGou(sugss);
                        for (int i = 0; i < sum.Length; i++)
                        {
                            arTwo.Add(sum[i]);
                        }
                        this.getDataTable(dataGVSouGou, urlbase, urlparameter, sum);

                        for (int i = 0; i < arTwo.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamTwo = getHtmlInfo(sugurlbase + arTwo[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTwo = new StreamReader(htmlStreamTwo, System.Text.Encoding.Default);
                            string sugssTwo = htmlTwo.ReadToEnd();
                            htmlTwo.Close();
                            string[] sumTwo = AnalyStrSouGou(sugssTwo);
                            for (int j = 0; j < sumTwo.Length; j++)
                            {
                                arThree.Add(sumTwo[j]);
                            }
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumTwo);
                        }

                        // This loop fills arFour for the fourth level, which starts only after it
                        // ends.
                        for (int i = 0; i < arThree.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamThree = getHtmlInfo(sugurlbase + arThree[i].ToString() + sugurlparameter, null);
                            StreamReader htmlTh = new StreamReader(htmlStreamThree, System.Text.Encoding.Default);
                            string sugssTh = htmlTh.ReadToEnd();
                            htmlTh.Close();
                            string[] sumTh = AnalyStrSouGou(sugssTh);
                            for (int j = 0; j < sumTh.Length; j++)
                            {
                                arFour.Add(sumTh[j]);
                            }
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumTh);
                        }

                        // This loop fills arFive, the last queue, from every fourth-level lookup.
                        for (int i = 0; i < arFour.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamFour = getHtmlInfo(sugurlbase + arFour[i].ToString() + sugurlparameter, null);
                            StreamReader htmlF = new StreamReader(htmlStreamFour, System.Text.Encoding.Default);
                            string sugssF = htmlF.ReadToEnd();
                            htmlF.Close();
                            string[] sumF = AnalyStrSouGou(sugssF);
                            for (int j = 0; j < sumF.Length; j++)
                            {
                                arFive.Add(sumF[j]);
                            }
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumF);
                        }

                        // In the 10-term example this loop makes 10,000 requests, so most cancels
                        // of a level-5 Sogou run land here.
                        for (int i = 0; i < arFive.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending) //如果“取消”.
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream htmlStreamFive = getHtmlInfo(sugurlbase + arFive[i].ToString() + sugurlparameter, null);
                            StreamReader htmlFive = new StreamReader(htmlStreamFive, System.Text.Encoding.Default);
                            string sugssFive = htmlFive.ReadToEnd();
                            htmlFive.Close();
                            string[] sumFive = AnalyStrSouGou(sugssFive);
                            // These deepest terms end the run. After this loop the method returns
                            // without setting Cancel.
                            this.getDataTable(dataGVSouGou, urlbase, urlparameter, sumFive);
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}
