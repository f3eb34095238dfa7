using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using Telerik.WinControls.UI;
namespace RalleMex
{
    public partial class Form1 : RadForm
    {
        #region 委托

        /// <summary>
        /// Matches BindDataSome's signature so it can be handed to Control.Invoke from the worker
        /// thread.
        /// </summary>
        delegate void MyBindDataSome(DataTable dt, RadGridView dgv);
        #endregion

        #region 方法
        /// <summary>
        /// Walks the Sogou suggestion tree breadth-first to the depth named by the level string.
        /// The seed's suggestions form level one, and every suggestion of a level is queried again
        /// to form the next. The deepest level is only shown, never queried. Requests grow
        /// geometrically: with ten suggestions per reply, depth 5 makes 1 + 10 + 100 + 1000 + 10000
        /// = 11111 requests. Any exception ends the walk, and rows already bound stay in the grid.
        /// </summary>
        private void CrawlSogou(object obj)
        {
            try
            {
                // The argument must cast to ThreadArgs with Input a string and Context the worker's
                // DoWorkEventArgs. Otherwise the cast throws and the empty catch ends the method
                // without a request.
                ThreadArgs arg = (ThreadArgs)obj;
                string k = (string)arg.Input;
                System.ComponentModel.DoWorkEventArgs e =
            (System.ComponentModel.DoWorkEventArgs)arg.Context;
                if (sougouCk.Checked)
                {
                    // url2 stays empty, so each grid link is url1 followed directly by the
                    // keyword. Keywords go into both URLs as they are, with no escaping.
                    string url1 = "http://www.sogou.com/web?query=", url2 = "", url = "http://w.sugg.sogou.com/sugg/ajaj_json.jsp?key=", last = "&type=web&pr=iportal";
                    // Levels are compared as strings, so only "1" through "5" do anything; any
                    // other value returns without a request.
                    if (k == "1")
                    {
                        #region 一层
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim() + last, null);
                        // Encoding.Default is the system ANSI code page, so the reply is decoded
                        // with whatever code page the machine runs under.
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        // An empty array here makes getDataTable return at once, and the loops
                        // over the collected keywords then run zero times.
                        string[] strJson = AnalyStrSouGou(text);
                        getDataTable(dataGVSouGou, url1, url2, strJson);
                        #endregion
                    }
                       
                    if (k == "2")
                    {
                        #region 二层
                        ArrayList arr = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim() + last, null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        string[] strJson = AnalyStrSouGou(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            // arr keeps this level's keywords so the next loop can query each of
                            // them; the same array also goes to getDataTable for display.
                            arr.Add(strJson[i]);
                        }
                        getDataTable(dataGVSouGou, url1, url2, strJson);

                        for (int i = 0; i < arr.Count; i++)
                        {
                            // Cancellation is checked only before each follow-up request. The seed
                            // request has no check, and a request already in flight runs to its
                            // end. Rows bound before the check stay in the grid.
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i] + last, null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            reader2.Close();

                            string[] strJson2 = AnalyStrSouGou(text2);
                            getDataTable(dataGVSouGou, url1, url2, strJson2);
                        }

                        #endregion
                    }
                    if (k == "3")
                    {
                        #region 三层
                        ArrayList arr = new ArrayList(), arr2 = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim() + last, null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        string[] strJson = AnalyStrSouGou(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            arr.Add(strJson[i]);

                        }
                        getDataTable(dataGVSouGou, url1, url2, strJson);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i] + last, null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            reader2.Close();

                            string[] strJson2 = AnalyStrSouGou(text2);
                            for (int j = 0; j < strJson2.Length; j++)
                            {
                                // Keywords are not deduplicated, so one returned under two parents
                                // is queried and listed once per occurrence.
                                arr2.Add(strJson2[j]);
                            }
                            getDataTable(dataGVSouGou, url1, url2, strJson2);
                        }
                        // The last level of each depth is fetched and shown but not collected,
                        // because no deeper level follows.
                        for (int k1 = 0; k1 < arr2.Count; k1++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream3 = getHtmlInfo(url + arr2[k1] + last, null);
                            StreamReader reader3 = new StreamReader(stream3, Encoding.Default);
                            string text3 = reader3.ReadToEnd();
                            reader3.Close();

                            string[] strJson3 = AnalyStrSouGou(text3);
                            getDataTable(dataGVSouGou, url1, url2, strJson3);
                        }

                        #endregion
                    }
                    if (k == "4")
                    {
                        #region 四层
                        ArrayList arr = new ArrayList(), arr2 = new ArrayList(), arr3 = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim() + last, null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        string[] strJson = AnalyStrSouGou(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            arr.Add(strJson[i]);

                        }
                        getDataTable(dataGVSouGou, url1, url2, strJson);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i] + last, null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            reader2.Close();

                            string[] strJson2 = AnalyStrSouGou(text2);
                            for (int j = 0; j < strJson2.Length; j++)
                            {
                                arr2.Add(strJson2[j]);
                            }
                            getDataTable(dataGVSouGou, url1, url2, strJson2);
                        }
                        for (int k1 = 0; k1 < arr2.Count; k1++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream3 = getHtmlInfo(url + arr2[k1] + last, null);
                            StreamReader reader3 = new StreamReader(stream3, Encoding.Default);
                            string text3 = reader3.ReadToEnd();
                            reader3.Close();

                            string[] strJson3 = AnalyStrSouGou(text3);
                            for (int k2 = 0; k2 < strJson3.Length; k2++)
                            {
                                arr3.Add(strJson3[k2]);
                            }
                            getDataTable(dataGVSouGou, url1, url2, strJson3);
                        }
                        for (int j = 0; j < arr3.Count; j++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream4 = getHtmlInfo(url + arr3[j] + last, null);
                            StreamReader reader4 = new StreamReader(stream4, Encoding.Default);
                            string text4 = reader4.ReadToEnd();
                            reader4.Close();

                            string[] strJson4 = AnalyStrSouGou(text4);
                            getDataTable(dataGVSouGou, url1, url2, strJson4);
                        }
                        #endregion
                    }
                    if (k == "5")
                    {
                        #region 五层
                        // arr through arr4 hold levels one to four; level five's replies are only
                        // displayed.
                        ArrayList arr = new ArrayList(), arr2 = new ArrayList(), arr3 = new ArrayList(), arr4 = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim() + last, null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        string[] strJson = AnalyStrSouGou(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            arr.Add(strJson[i]);

                        }
                        getDataTable(dataGVSouGou, url1, url2, strJson);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i] + last, null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            reader2.Close();

                            string[] strJson2 = AnalyStrSouGou(text2);
                            for (int j = 0; j < strJson2.Length; j++)
                            {
                                arr2.Add(strJson2[j]);
                            }
                            getDataTable(dataGVSouGou, url1, url2, strJson2);
                        }
                        for (int k1 = 0; k1 < arr2.Count; k1++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream3 = getHtmlInfo(url + arr2[k1] + last, null);
                            StreamReader reader3 = new StreamReader(stream3, Encoding.Default);
                            string text3 = reader3.ReadToEnd();
                            reader3.Close();

                            string[] strJson3 = AnalyStrSouGou(text3);
                            for (int k2 = 0; k2 < strJson3.Length; k2++)
                            {
                                arr3.Add(strJson3[k2]);
                            }
                            getDataTable(dataGVSouGou, url1, url2, strJson3);
                        }
                        for (int t = 0; t < arr3.Count; t++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream4 = getHtmlInfo(url + arr3[t] + last, null);
                            StreamReader reader4 = new StreamReader(stream4, Encoding.Default);
                            string text4 = reader4.ReadToEnd();
                            reader4.Close();

                            string[] strJson4 = AnalyStrSouGou(text4);
                            for (int k3 = 0; k3 < strJson4.Length; k3++)
                            {
                                arr4.Add(strJson4[k3]);
                            }
                            getDataTable(dataGVSouGou, url1, url2, strJson4);
                        }
                        for (int j = 0; j < arr4.Count; j++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream5 = getHtmlInfo(url + arr4[j] + last, null);
                            StreamReader reader5 = new StreamReader(stream5, Encoding.Default);
                            string text5 = reader5.ReadToEnd();
                            reader5.Close();

                            string[] strJson5 = AnalyStrSouGou(text5);
                            getDataTable(dataGVSouGou, url1, url2, strJson5);
                        }
                        #endregion
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Performs the same level walk as CrawlSogou against Soso. The keyword ends the suggestion
        /// URL, with no suffix after it.
        /// </summary>
        private void CrawlSoso(object obj)
        {
            try
            {
                ThreadArgs arg = (ThreadArgs)obj;
                string k = (string)arg.Input;
                System.ComponentModel.DoWorkEventArgs e =
            (System.ComponentModel.DoWorkEventArgs)arg.Context;
                if (sosoCk.Checked)
                {
                    string url1 = "http://www.soso.com/q?pid=s.idx&w=", url2 = "", url = "http://www.soso.com/smart_web.q?w=";
                    if (k == "1")
                    {
                        #region 一层
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim(), null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        stream.Close();
                        reader.Close();
                        string[] strJson = AnalyStrSoSo(text);
                        getDataTable(dataGVSOso, url1, url2, strJson);
                        #endregion
                    }

                    if (k == "2")
                    {
                        #region 二层
                        ArrayList arr = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim(), null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        stream.Close();
                        reader.Close();
                        string[] strJson = AnalyStrSoSo(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            arr.Add(strJson[i]);
                        }
                        getDataTable(dataGVSOso, url1, url2, strJson);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i], null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            stream2.Close();
                            reader2.Close();

                            string[] strJson2 = AnalyStrSoSo(text2);
                            getDataTable(dataGVSOso, url1, url2, strJson2);
                        }

                        #endregion
                    }
                    if (k == "3")
                    {
                        #region 三层
                        ArrayList arr = new ArrayList(), arr2 = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim(), null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        stream.Close();
                        reader.Close();
                        string[] strJson = AnalyStrSoSo(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            arr.Add(strJson[i]);

                        }
                        getDataTable(dataGVSOso, url1, url2, strJson);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i], null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            reader2.Close();
                            stream2.Close();

                            string[] strJson2 = AnalyStrSoSo(text2);
                            for (int j = 0; j < strJson2.Length; j++)
                            {
                                arr2.Add(strJson2[j]);
                            }
                            getDataTable(dataGVSOso, url1, url2, strJson2);
                        }
                        for (int k1 = 0; k1 < arr2.Count; k1++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream3 = getHtmlInfo(url + arr2[k1], null);
                            StreamReader reader3 = new StreamReader(stream3, Encoding.Default);
                            string text3 = reader3.ReadToEnd();
                            reader3.Close();
                            stream3.Close();

                            string[] strJson3 = AnalyStrSoSo(text3);
                            getDataTable(dataGVSOso, url1, url2, strJson3);
                        }

                        #endregion
                    }
                    if (k == "4")
                    {
                        #region 四层
                        ArrayList arr = new ArrayList(), arr2 = new ArrayList(), arr3 = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim(), null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        stream.Close();
                        string[] strJson = AnalyStrSoSo(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            arr.Add(strJson[i]);

                        }
                        getDataTable(dataGVSOso, url1, url2, strJson);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i], null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            reader2.Close();
                            stream2.Close();

                            string[] strJson2 = AnalyStrSoSo(text2);
                            for (int j = 0; j < strJson2.Length; j++)
                            {
                                arr2.Add(strJson2[j]);
                            }
                            getDataTable(dataGVSOso, url1, url2, strJson2);
                        }
                        for (int k1 = 0; k1 < arr2.Count; k1++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream3 = getHtmlInfo(url + arr2[k1], null);
                            StreamReader reader3 = new StreamReader(stream3, Encoding.Default);
                            string text3 = reader3.ReadToEnd();
                            reader3.Close();
                            stream3.Close();

                            string[] strJson3 = AnalyStrSoSo(text3);
                            for (int k2 = 0; k2 < strJson3.Length; k2++)
                            {
                                arr3.Add(strJson3[k2]);
                            }
                            getDataTable(dataGVSOso, url1, url2, strJson3);
                        }
                        for (int j = 0; j < arr3.Count; j++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream4 = getHtmlInfo(url + arr3[j], null);
                            StreamReader reader4 = new StreamReader(stream4, Encoding.Default);
                            string text4 = reader4.ReadToEnd();
                            reader4.Close();
                            stream4.Close();

                            string[] strJson4 = AnalyStrSoSo(text4);
                            getDataTable(dataGVSOso, url1, url2, strJson4);
                        }
                        #endregion
                    }
                    if (k == "5")
                    {
                        #region 五层
                        ArrayList arr = new ArrayList(), arr2 = new ArrayList(), arr3 = new ArrayList(), arr4 = new ArrayList();
                        Stream stream = getHtmlInfo(url + txtSearch.Text.Trim(), null);
                        StreamReader reader = new StreamReader(stream, Encoding.Default);
                        string text = reader.ReadToEnd();
                        reader.Close();
                        stream.Close();
                        string[] strJson = AnalyStrSoSo(text);
                        for (int i = 0; i < strJson.Length; i++)
                        {
                            arr.Add(strJson[i]);

                        }
                        getDataTable(dataGVSOso, url1, url2, strJson);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream2 = getHtmlInfo(url + arr[i], null);
                            StreamReader reader2 = new StreamReader(stream2, Encoding.Default);
                            string text2 = reader2.ReadToEnd();
                            reader2.Close();
                            stream2.Close();

                            string[] strJson2 = AnalyStrSoSo(text2);
                            for (int j = 0; j < strJson2.Length; j++)
                            {
                                arr2.Add(strJson2[j]);
                            }
                            getDataTable(dataGVSOso, url1, url2, strJson2);
                        }
                        for (int k1 = 0; k1 < arr2.Count; k1++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream3 = getHtmlInfo(url + arr2[k1], null);
                            StreamReader reader3 = new StreamReader(stream3, Encoding.Default);
                            string text3 = reader3.ReadToEnd();
                            reader3.Close();
                            stream3.Close();

                            string[] strJson3 = AnalyStrSoSo(text3);
                            for (int k2 = 0; k2 < strJson3.Length; k2++)
                            {
                                arr3.Add(strJson3[k2]);
                            }
                            getDataTable(dataGVSOso, url1, url2, strJson3);
                        }
                        for (int t = 0; t < arr3.Count; t++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream4 = getHtmlInfo(url + arr3[t], null);
                            StreamReader reader4 = new StreamReader(stream4, Encoding.Default);
                            string text4 = reader4.ReadToEnd();
                            reader4.Close();
                            stream4.Close();

                            string[] strJson4 = AnalyStrSoSo(text4);
                            for (int k3 = 0; k3 < strJson4.Length; k3++)
                            {
                                arr4.Add(strJson4[k3]);
                            }
                            getDataTable(dataGVSOso, url1, url2, strJson4);
                        }
                        for (int j = 0; j < arr4.Count; j++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true; return;
                            }
                            Stream stream5 = getHtmlInfo(url + arr4[j], null);
                            StreamReader reader5 = new StreamReader(stream5, Encoding.Default);
                            string text5 = reader5.ReadToEnd();
                            reader5.Close();
                            stream5.Close();

                            string[] strJson5 = AnalyStrSoSo(text5);
                            getDataTable(dataGVSOso, url1, url2, strJson5);
                        }
                        #endregion
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Percent-encodes every UTF-8 byte of the input, ASCII letters included, as % followed by
        /// two lowercase hex digits. For example, "ab" becomes %61%62, byte 0xE4 %e4 and a tab %09.
        /// </summary>
        public static string UrlToHex(string url)
        {

            StringBuilder sb = new StringBuilder();
            byte[] by = Encoding.UTF8.GetBytes(url); for (int i = 0; i < by.Length; i++)
            {
                sb.Append("%" + by[i].ToString("x2"));
            }
            return sb.ToString();
        }
        #region 构造数据源
        /// <summary>
        /// Turns one reply's keywords into a table for the grid and appends each keyword to
        /// dtKeyUrl and strkey. Those collections therefore receive every keyword from all levels
        /// and both engines, in arrival order. dtKeyUrl must already have "content" and "url"
        /// columns.
        /// </summary>
        private void getDataTable(RadGridView dgv, string url1, string url2, string[] strJson)
        {
            #region
            // An empty reply returns before the UI call, so empty levels cause no Invoke.
            if (strJson.Length == 0)
            {
                return;
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("关键词", Type.GetType("System.String"));
            dt.Columns.Add("链接", Type.GetType("System.String"));
            // The four engine threads add to dtKeyUrl and strkey at once; neither is thread-safe.
            lock (dtKeyUrl)
            for (int i = 0; i < strJson.Length; i++)
            {
                DataRow dtr = dt.NewRow();
                DataRow dtr2 = dtKeyUrl.NewRow();
                dtr["关键词"] = strJson[i];
                dtr["链接"] = url1 + strJson[i] + url2;
                dtr2["content"] = strJson[i];
                dtr2["url"] = url1 + strJson[i] + url2;
                strkey.Add(strJson[i]);
                dtKeyUrl.Rows.Add(dtr2);
                dt.Rows.Add(dtr);
            }
            #region 异步更新UI
            // Invoke blocks this worker thread until the UI thread has added the rows, so grid
            // order always follows request order. If the form's handle no longer exists, Invoke
            // throws and the caller's empty catch ends the walk.
            this.Invoke(new MyBindDataSome(BindDataSome), new object[] { dt, dgv });

            #endregion
            #endregion
        }
        #endregion
        #region 绑定数据
        /// <summary>
        /// Runs on the UI thread through Invoke. Rows.Count, read before RowCount++, is the index
        /// of the row being added. The grid needs at least two columns; position, not column name,
        /// decides where the keyword and link go.
        /// </summary>
        private void BindDataSome(DataTable dt, RadGridView dgv)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int currow = dgv.Rows.Count;
                dgv.RowCount++;
                dgv.Rows[currow].Cells[0].Value = dt.Rows[i][0];
                dgv.Rows[currow].Cells[1].Value = dt.Rows[i][1];
            }
        }
        #endregion  
        #region 解析方法
        /// <summary>
        /// Takes the text after each [" up to the next quote. For
        /// {"result":[["shoe","1"],["shirt","2"]]} this gives shoe and shirt. Input with no ["
        /// yields an empty array, and a piece with no following quote makes Substring throw.
        /// </summary>
        private string[] AnalyStrTaobao(string str)
        {
            str = str.Trim();
            string[] strSplit = { "[\"" };
            string[] strTemp = str.Split(strSplit, StringSplitOptions.None);
            string[] strJson = new string[strTemp.Length - 1];
            for (int i = 1; i < strTemp.Length - 0; i++)
            {
                int num = strTemp[i].IndexOf("\"");
                strJson[i - 1] = strTemp[i].Substring(0, num);
            }
            return strJson;
        }
        /// <summary>
        /// Parses a reply whose suggestions form a quoted list separated by ",". For
        /// x({q:"ab",s:["ab1","ab2","ab3"]}) the first piece is cut after its last quote (ab1),
        /// middle pieces are kept as they are (ab2), and the last piece is cut at its first quote
        /// (ab3).
        /// </summary>
        private string[] AnalyStrBaidu(string str)
        {
            str = str.Trim();
            string[] strSplit = { "\",\"" };
            string[] strTemp = str.Split(strSplit, StringSplitOptions.None);
            // No "," separator means zero or one suggestion. Without [" the result is empty;
            // otherwise the single entry runs from the first [" to the next quote.
            if (strTemp.Length == 1)
            {
                string text1 = strTemp[0];
                string[] strJson = { "[\"" };
                int hh = text1.IndexOf("[\"");
                if (hh == -1)
                {
                    return new string[0];
                }
                else
                {
                    string as1 = text1.Split(strJson, StringSplitOptions.None)[1];
                    int one = as1.IndexOf('"');
                    string thr = as1.Substring(0, one);
                    string[] js = { thr };
                    return js;
                }
            }
            else
            {
                string[] strJson = new string[strTemp.Length];
                for (int i = 0; i < strTemp.Length; i++)
                {
                    if (i == 0)
                    {
                        int fYinhao = strTemp[i].LastIndexOf('"');
                        strJson[i] = strTemp[i].Substring(fYinhao + 1);
                    }
                    else if (i == strTemp.Length - 1)
                    {
                        int lastYinhao = strTemp[i].IndexOf('"');
                        strJson[i] = strTemp[i].Substring(0, lastYinhao);
                    }
                    else
                    {
                        strJson[i] = strTemp[i];
                    }
                }
                return strJson;
            }
        }
        /// <summary>
        /// Needs the ",[" that opens the suggestion list; everything after its first occurrence is
        /// split on ",". For x(["ab",["ab1","ab2"]]) the pieces are ab1 and ab2"]], and the last is
        /// cut at its first quote, giving ab1 and ab2. A reply with an empty list such as
        /// x(["ab",[]]) has no ",[" and returns an empty array.
        /// </summary>
        private string[] AnalyStrSouGou(string str)
        {
            str = str.Trim();
            string[] strSplit = { ",[\"" };
            // Passing this check guarantees that the Split below has an element at index 1.
            if (str.IndexOf("\",[\"") == -1)
            {
                return new string[0];
            }
            string result = str.Split(strSplit, StringSplitOptions.None)[1];
            string[] strSplit2 = { "\",\"" };
            string[] strTemp = result.Split(strSplit2, StringSplitOptions.None);
            string[] strJson = new string[strTemp.Length];
            for (int i = 0; i < strTemp.Length; i++)
            {
                if (i == strTemp.Length - 1)
                {
                    int lastYinhao = strTemp[i].IndexOf('"');
                    strJson[i] = strTemp[i].Substring(0, lastYinhao);
                }
                else
                {
                    strJson[i] = strTemp[i];
                }
            }
            return strJson;
        }

        /// <summary>
        /// Splits on the three-character sequence 0, newline, 0. For n0a0\n0b0\n0c0 the pieces are
        /// n0a, b and c0. The first piece, the query and the first word, keeps the text after its
        /// first 0 (a), so a word holding a 0, such as a model number, stays whole; middle pieces
        /// are trimmed (b), and the last keeps the text before its last 0 (c).
        /// </summary>
        private string[] AnalyStrSoSo(string str)
        {
            str = str.Trim();
            string[] strSplit = { "0\n0" };
            string[] strTemp = str.Split(strSplit, StringSplitOptions.None);
            // Because the text was trimmed first, a whitespace-only reply also counts as empty.
            if (str == "")
            {
                return new string[0];
            }
            else if (str.IndexOf("0\n0") == -1)
            {
                string[] arr = str.Split('0');
                string lass = string.Join("0", arr, 1, arr.Length - 2).Trim();
                string[] strJsonn = { lass };
                return strJsonn;

            }
            string[] strJson = new string[strTemp.Length];
            for (int i = 0; i < strTemp.Length; i++)
            {
                if (i == 0)
                {
                    int first0 = strTemp[i].IndexOf('0');
                    strJson[i] = strTemp[i].Substring(first0 + 1).Trim();
                }
                else if (i == strTemp.Length - 1)
                {
                    int lastt0 = strTemp[i].LastIndexOf('0');
                    strJson[i] = strTemp[i].Substring(0, lastt0).Trim();
                }
                else
                {
                    strJson[i] = strTemp[i].Trim();
                }

            }
            return strJson;
        }
        #endregion
        #region 获取Html
        /// <summary>
        /// Fetches a URL and returns the body as text. KeepAlive false closes the connection after
        /// each response. A timeout of int.MaxValue milliseconds is about 24.8 days, so GetResponse
        /// waits until the server answers or the connection fails. The reader decodes as UTF-8
        /// unless the body starts with a byte order mark. An error status makes GetResponse throw
        /// WebException.
        /// </summary>
        private string getHtmlInfo(string Url)
        {
            string resultStr = "";
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(Url);
            request.KeepAlive = false;
            request.Timeout = int.MaxValue;
            request.Headers.Set("Pragma", "no-cache");
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream stream = response.GetResponseStream();
            StreamReader streamReader = new StreamReader(stream);
            resultStr = streamReader.ReadToEnd();
            streamReader.Close();
            stream.Close();
            response.Close();
            return resultStr;
        }
        #endregion

        #endregion
    }
}
