/*
 * Builds keyword lists from search suggestion replies, shows them in grids, exports them, and
 * ranks a keyword table. CrawlSoso runs on the background worker. It fetches reply text through
 * the stream overload of getHtmlInfo and splits it with AnalyStrSoSo. Each batch goes to
 * getDataTable, which appends to the shared dtKeyUrl table and strkey list and then hands a
 * display copy to the UI thread through Invoke. The two export handlers later read those same
 * shared collections, so a crawl has to fill them before an export has anything to write.
 * YzsDataBind deduplicates and ranks a keyword table into dvYzs, and btnYzsCx_Click starts
 * YzsTaoci on its own thread once a browser page check passes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Net;
using System.Collections;
using YingLuo.Common;

namespace GoodsSystem
{
    public partial class Form1 : skinLibrary.skinBaseForm
    {
        /// <summary>
        /// Background worker body. obj carries the depth ("1" to "5") in Input and the worker's
        /// DoWorkEventArgs in Context. Only the Soso source is handled, and only when sosoCk is ticked.
        /// Each depth is a breadth-first expansion: every keyword returned at one level is queried
        /// again to fill the next, and every reply is shown as it arrives.
        /// </summary>
        private void CrawlSoso(object obj)
        {
            // Every exception from here on, whether a failed request, a bad cast or a parse error,
            // ends in the empty catch at the bottom, so the crawl simply stops without any
            // message.
            try
            {
                // The cast throws if the worker was started with anything other than a ThreadArgs,
                // and that exception is swallowed like the rest.
                var arg = (ThreadArgs)obj;
                string strType = (string)arg.Input;
                DoWorkEventArgs e = (DoWorkEventArgs)arg.Context;

                // With the box unticked the method returns without a request or any change to the
                // grids.
                if (sosoCk.Checked)
                {
                    // jsonUrl1 and jsonUrl2 are the prefix and suffix wrapped around each keyword
                    // to make the link shown beside it. Because jsonUrl2 is empty, the link is
                    // jsonUrl1 followed directly by the keyword text.
                    string jsonUrl1 = "http://www.soso.com/q?pid=s.idx&w=";
                    string jsonUrl2 = "";

             
                    // Every request appends the query text to this address unchanged; UrlToHex is
                    // not applied on this path.
                    string sourceurl = "http://www.soso.com/smart_web.q?w=";


                    #region 搜搜


                    // Each depth block starts by querying the trimmed textbox term. Any strType
                    // other than "1" to "5" matches no block, so nothing is fetched.
                    if (strType == "1")//1层
                    {
                        // The null second argument selects the overload that returns the raw
                        // response stream, and that overload never reads the argument.
                        Stream myStream = getHtmlInfo(sourceurl + txtSearch.Text.Trim(), null);
                        // Encoding.Default decodes with the system ANSI code page. The whole reply
                        // is read into memory before it is parsed.
                        StreamReader myStreamReader = new StreamReader(myStream, Encoding.Default);
                        string str1 = myStreamReader.ReadToEnd();

                        myStream.Close();
                        myStreamReader.Close();
                        //搜搜
                        string[] strArr1 = AnalyStrSoSo(str1);
                        // getDataTable stores and displays the batch, and it returns at once when
                        // the parser found no keywords.
                        getDataTable(dataGVSOso, jsonUrl1, jsonUrl2 , strArr1);

                    }

                    // At depth 2 the first-level keywords are copied into arrLmt and each one is
                    // queried in turn. Second-level results are displayed but never queried again.
                    if (strType == "2")//2层
                    {
                        ArrayList arrLmt = new ArrayList();

                        Stream myStream = getHtmlInfo(sourceurl + txtSearch.Text.Trim(), null);
                        StreamReader myStreamReader = new StreamReader(myStream, Encoding.Default);
                        string str1 = myStreamReader.ReadToEnd();

                        myStream.Close();
                        myStreamReader.Close();
                        //搜搜
                        string[] strArr1 = AnalyStrSoSo(str1);
                        for (int i = 0; i < strArr1.Length; i++)
                        {
                            arrLmt.Add(strArr1[i]);
                        }

                        getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr1);

                        // Cancellation is checked once before each follow-up request. The first
                        // request and any request already in flight always run to completion.
                        for (int i = 0; i < arrLmt.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // The child keyword is appended to the address exactly as the parser
                            // returned it.
                            Stream myStream1 = getHtmlInfo(sourceurl + arrLmt[i].ToString(), null);
                            StreamReader myStreamReader1 = new StreamReader(myStream1, Encoding.Default);
                            string str2 = myStreamReader1.ReadToEnd();


                            myStream1.Close();
                            myStreamReader1.Close();
                            string[] strArr3 = AnalyStrSoSo(str2);
                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr3);
                        }

                    }

                    // At depth 3, arr1 holds level-1 keywords and arr2 collects the level-2
                    // keywords from every parent. If each reply yields 10 keywords, this makes 1 +
                    // 10 + 100 = 111 requests and shows 10 + 100 + 1000 rows.
                    if (strType == "3")//3层
                    {
                        ArrayList arr1 = new ArrayList();
                        ArrayList arr2 = new ArrayList();

                        Stream myStream = getHtmlInfo(sourceurl + txtSearch.Text.Trim(), null);
                        StreamReader myStreamReader = new StreamReader(myStream, Encoding.Default);
                        string str1 = myStreamReader.ReadToEnd();

 
                        myStream.Close();
                        myStreamReader.Close();
                        //搜搜
                        string[] strArr1 = AnalyStrSoSo(str1);
                        for (int i = 0; i < strArr1.Length; i++)
                        {
                            arr1.Add(strArr1[i]);
                        }

                        // Level-1 rows are displayed before any level-2 request starts, so the
                        // grid fills in level order.
                        getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr1);
                        for (int i = 0; i < arr1.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream myStream1 = getHtmlInfo(sourceurl + arr1[i].ToString(), null);
                            StreamReader myStreamReader1 = new StreamReader(myStream1, Encoding.Default);
                            string str2 = myStreamReader1.ReadToEnd();

                            myStream1.Close();
                            myStreamReader1.Close();
                            string[] strArr2 = AnalyStrSoSo(str2);
                            for (int k = 0; k < strArr2.Length; k++)
                            {
                                // Keywords are not deduplicated, so a keyword returned under two
                                // parents is queried again and shown twice.
                                arr2.Add(strArr2[k]);
                            }

                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr2);

                        }

                        // arr2 is complete before this loop starts, which makes the walk
                        // breadth-first: level 3 begins only after every level-2 request has
                        // finished.
                        for (int i = 0; i < arr2.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream myStream2 = getHtmlInfo(sourceurl + arr2[i].ToString(), null);
                            StreamReader myStreamReader2 = new StreamReader(myStream2, Encoding.Default);
                            string str3 = myStreamReader2.ReadToEnd();

                            myStream2.Close();
                            myStreamReader2.Close();
                            string[] strArr3 = AnalyStrSoSo(str3);
                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr3);

                        }
                    }

                    // Depth 4 adds arr3 for the level-3 keywords. At 10 keywords per reply that
                    // comes to 1 + 10 + 100 + 1000 = 1111 requests.
                    if (strType == "4")//4层
                    {
                        ArrayList arr1 = new ArrayList();
                        ArrayList arr2 = new ArrayList();
                        ArrayList arr3 = new ArrayList();

                        Stream myStream = getHtmlInfo(sourceurl + txtSearch.Text.Trim(), null);
                        StreamReader myStreamReader = new StreamReader(myStream, Encoding.Default);
                        string str1 = myStreamReader.ReadToEnd();


                        myStream.Close();
                        myStreamReader.Close();
                        //搜搜
                        string[] strArr1 = AnalyStrSoSo(str1);
                        for (int i = 0; i < strArr1.Length; i++)
                        {
                            arr1.Add(strArr1[i]);
                        }

                        getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr1);
                        for (int i = 0; i < arr1.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream myStream1 = getHtmlInfo(sourceurl + arr1[i].ToString(), null);
                            StreamReader myStreamReader1 = new StreamReader(myStream1, Encoding.Default);
                            string str2 = myStreamReader1.ReadToEnd();

                            myStream1.Close();
                            myStreamReader1.Close();
                            string[] strArr2 = AnalyStrSoSo(str2);
                            for (int k = 0; k < strArr2.Length; k++)
                            {
                                arr2.Add(strArr2[k]);
                            }

                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr2);

                        }

                        for (int i = 0; i < arr2.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            Stream myStream2 = getHtmlInfo(sourceurl + arr2[i].ToString(), null);
                            StreamReader myStreamReader2 = new StreamReader(myStream2, Encoding.Default);
                            string str3 = myStreamReader2.ReadToEnd();

                            myStream2.Close();
                            myStreamReader2.Close();
                            string[] strArr3 = AnalyStrSoSo(str3);
                            for (int k = 0; k < strArr3.Length; k++)
                            {
                                arr3.Add(strArr3[k]);
                            }

                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr3);

                        }

                        // The last level is only displayed. Its keywords are not collected because
                        // no deeper level exists at this depth.
                        for (int i = 0; i < arr3.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            Stream myStream3 = getHtmlInfo(sourceurl + arr3[i].ToString(), null);
                            StreamReader myStreamReader3 = new StreamReader(myStream3, Encoding.Default);
                            string str4 = myStreamReader3.ReadToEnd();

                            myStream3.Close();
                            myStreamReader3.Close();
                            string[] strArr4 = AnalyStrSoSo(str4);
                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr4);

                        }
                    }

                    // Depth 5 repeats the pattern with arr1 to arr4. At 10 keywords per reply it
                    // makes 11111 requests and shows 111110 rows, and every one of them is also
                    // added to dtKeyUrl and strkey.
                    if (strType == "5")//5层
                    {
                        ArrayList arr1 = new ArrayList();
                        ArrayList arr2 = new ArrayList();
                        ArrayList arr3 = new ArrayList();
                        ArrayList arr4 = new ArrayList();

                        Stream myStream = getHtmlInfo(sourceurl + txtSearch.Text.Trim(), null);
                        StreamReader myStreamReader = new StreamReader(myStream, Encoding.Default);
                        string str1 = myStreamReader.ReadToEnd();

                        myStream.Close();
                        myStreamReader.Close();
                        //搜搜
                        string[] strArr1 = AnalyStrSoSo(str1);
                        for (int i = 0; i < strArr1.Length; i++)
                        {
                            arr1.Add(strArr1[i]);
                        }

                        getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr1);
                        for (int i = 0; i < arr1.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
  
                            Stream myStream1 = getHtmlInfo(sourceurl + arr1[i].ToString(), null);
                            StreamReader myStreamReader1 = new StreamReader(myStream1, Encoding.Default);
                            string str2 = myStreamReader1.ReadToEnd();

                            myStream1.Close();
                            myStreamReader1.Close();
                            string[] strArr2 = AnalyStrSoSo(str2);
                            for (int k = 0; k < strArr2.Length; k++)
                            {
                                arr2.Add(strArr2[k]);
                            }

                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr2);

                        }

                        for (int i = 0; i < arr2.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            Stream myStream2 = getHtmlInfo(sourceurl + arr2[i].ToString(), null);
                            StreamReader myStreamReader2 = new StreamReader(myStream2, Encoding.Default);
                            string str3 = myStreamReader2.ReadToEnd();

                            myStream2.Close();
                            myStreamReader2.Close();
                            string[] strArr3 = AnalyStrSoSo(str3);
                            for (int k = 0; k < strArr3.Length; k++)
                            {
                                arr3.Add(strArr3[k]);
                            }

                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr3);

                        }

                        for (int i = 0; i < arr3.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            Stream myStream3 = getHtmlInfo(sourceurl + arr3[i].ToString(), null);
                            StreamReader myStreamReader3 = new StreamReader(myStream3, Encoding.Default);
                            string str4 = myStreamReader3.ReadToEnd();

                            myStream3.Close();
                            myStreamReader3.Close();
                            string[] strArr4 = AnalyStrSoSo(str4);
                            for (int k = 0; k < strArr4.Length; k++)
                            {
                                arr4.Add(strArr4[k]);
                            }
                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr4);

                        }

                        // arr4 holds every level-4 keyword. Their replies form level 5, which is
                        // displayed and not expanded.
                        for (int i = 0; i < arr4.Count; i++)
                        {
                            if (backgroundWorker1.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            Stream myStream4 = getHtmlInfo(sourceurl + arr4[i].ToString(), null);
                            StreamReader myStreamReader4 = new StreamReader(myStream4, Encoding.Default);
                            string str5 = myStreamReader4.ReadToEnd();

                            myStream4.Close();
                            myStreamReader4.Close();
                            string[] strArr5 = AnalyStrSoSo(str5);
                            getDataTable(dataGVSOso, jsonUrl1, jsonUrl2, strArr5);

                        }

                    }


                }

                #endregion

               
            }
            catch
            {
            }


        }

        /// <summary>
        /// 将url转为十六进制编码
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string UrlToHex(string url)
        {
            // Percent-encodes every UTF-8 byte, ASCII letters included, as two lowercase hex digits.
            // For example, "中" (E4 B8 AD) becomes "%e4%b8%ad" and a tab "%09".
            StringBuilder sb = new StringBuilder();
            // An empty url gives no bytes and an empty result. A null url throws
            // ArgumentNullException from GetBytes.
            byte[] bytes = Encoding.UTF8.GetBytes(url);
            for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append("%" + bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Runs on the worker thread. It builds a private two-column table for display and also
        /// appends the same keyword and link to the shared dtKeyUrl, which the CSV export uses, and
        /// to strkey, which the text export uses.
        /// </summary>
        private void getDataTable(DataGridView dgv,string url1, string url2 ,string[] keywords)
        {
            // An empty batch adds nothing and skips the Invoke, so no UI work is queued. A null
            // array would throw here.
            if (keywords.Length == 0)
            {
                return;
            }

            // dt belongs to this call alone. Invoke is synchronous, so the worker does not touch
            // dt again while the UI thread reads it.
            DataTable dt = new DataTable();
            dt.Columns.Add("关键词", Type.GetType("System.String"));
            dt.Columns.Add("链接", Type.GetType("System.String"));

            // The four engine threads add to dtKeyUrl and strkey at once; neither is thread-safe.
            lock (dtKeyUrl)
            for (int i = 0; i < keywords.Length; i++)
            {
                DataRow dr = dt.NewRow();
                // dtKeyUrl must already have columns named content and url, otherwise the
                // assignments below throw ArgumentException.
                DataRow dr1 = dtKeyUrl.NewRow();
                dr["关键词"] = keywords[i];
                // The link is url1, then the keyword, then url2. With CrawlSoso's values, keyword
                // "ab" gives jsonUrl1 followed by "ab".
                dr["链接"] = url1 + keywords[i] + url2;

                dr1["content"] = keywords[i];
                dr1["url"] = url1 + keywords[i] + url2;

                strkey.Add(keywords[i]);
                dtKeyUrl.Rows.Add(dr1);
                dt.Rows.Add(dr);
            }

            // Invoke blocks the worker until BindDataSome has appended the rows on the UI thread.
            // If the form's handle is gone, Invoke throws, and CrawlSoso swallows that.
            this.Invoke(new MyBindDataSome(BindDataSome), new object[] { dt, dgv });
        }

        /// <summary>
        /// Appends rows without clearing the grid, so successive batches accumulate. Rows.Add
        /// throws when the grid has a DataSource bound, and the grid needs at least two columns for
        /// Cells[1].
        /// </summary>
        private void BindDataSome(DataTable dt, DataGridView dgv)
        {
            int n = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                n = dgv.Rows.Add();
                dgv.Rows[n].Cells[0].Value = dt.Rows[i][0];
                dgv.Rows[n].Cells[1].Value = dt.Rows[i][1];

            }

        }

        /// <summary>
        /// 解析淘宝搜索字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string[] AnalyStrTaobao(string str)
        {
            // Every piece after an opening [" up to its next quote is taken as one keyword. For
            // example, x["ab","1"],["cd","2"] yields ab and cd.
            str  = str.Trim();
            string[] stringArray = { "[\"" };
            string[] astrArray1 = str.Split(stringArray, StringSplitOptions.None);


            // Input with no [" splits into one piece, so the result is an empty array. A piece
            // with no closing quote makes IndexOf return -1, and Substring then throws.
            string[] s = new string[astrArray1.Length - 1];
            for (int i = 1; i < astrArray1.Length; i++)
            {
                int inumber = astrArray1[i].IndexOf("\"");
                s[i - 1] = astrArray1[i].Substring(0, inumber);
            }

            return s;
        }

        /// <summary>
        /// 解析百度搜索字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string[] AnalyStrBaidu(string str)
        {
            str  = str.Trim();
            // Splits the reply on "," so each suggestion sits between separators, with the first
            // and last pieces still carrying the surrounding text.
            string[] stringArray = { @""",""" };
            string[] astrArray1 = str.Split(stringArray, StringSplitOptions.None);


            // A single piece means zero or one suggestion. Without [" the result is empty;
            // otherwise the text after the first [" up to the next quote is the only keyword.
            if (astrArray1.Length == 1)
            {

                string piece = astrArray1[0];

                string[] open = { @"[""" };
                int openAt = piece.IndexOf("[\"");
                if (openAt == -1)
                {
                    return new string[] { };
                }
                else
                {
                    string[] parts = piece.Split(open, StringSplitOptions.None);

                    string rest = parts[1];

                    int num = rest.IndexOf('\"');
                    string word = rest.Substring(0, num);

                    return new string[] { word };
                }

            }




            // Worked example: f({s:["ab","cd","ef"]}) splits into f({s:["ab, cd and ef"]}). The
            // first piece keeps the text after its last quote (ab), the last keeps the text before
            // its first quote (ef), and middle pieces are kept as they are (cd).
            string[] str1 = new string[astrArray1.Length];

            for (int i = 0; i < astrArray1.Length; i++)
            {
                if (i == 0)
                {
                    int num = astrArray1[i].LastIndexOf('\"');
                    str1[i] = astrArray1[i].Substring(num + 1);
                }
                else if (i == astrArray1.Length - 1)
                {
                    int num = astrArray1[i].IndexOf('\"');
                    str1[i] = astrArray1[i].Substring(0, num);
                }
                else
                {
                    str1[i] = astrArray1[i];
                }

            }

            return str1;
        }

        /// <summary>
        /// 解析搜狗搜索字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string[] AnalyStrSouGou(string str)
        {
            str  = str.Trim();
            string[] stringArray = { @",[""" };
            // The reply must contain ",[ or the result is empty. The split below uses ,[ without
            // the quote and takes the text after the first such occurrence.
            int listStart = str.IndexOf(@""",[""");

            if (listStart == -1)
            {
                return new string[] { };
            }


            stringArray = new string[] { @",[""" };
            string listText = str.Split(stringArray,StringSplitOptions.None)[1];

            stringArray = new string[] { @""",""" };
            // The list text is split on "," and only the last piece is cut at its first quote.
            // Every other piece is kept exactly as split, with nothing trimmed.
            string[] astrArray1 = listText.Split(stringArray, StringSplitOptions.None);





            string[] str1 = new string[astrArray1.Length];

            for (int i = 0; i < astrArray1.Length; i++)
            {
                if (i == astrArray1.Length - 1)
                {
                    int num = astrArray1[i].IndexOf('\"');
                    str1[i] = astrArray1[i].Substring(0, num);
                }
                else
                {
                    str1[i] = astrArray1[i];
                }

            }


            return str1;
        }


        /// <summary>
        /// 解析搜搜宝搜索字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string[] AnalyStrSoSo(string str)
        {
            str  = str.Trim();
            // The separator is the character 0, a newline, then 0. The input is trimmed first, and
            // an empty reply returns an empty array.
            string[] stringArray = { "0\n0" }; 
            int a = str.IndexOf("0\n0");


            if (str == "")
            {
                return new string[] { };
            }

            // With no separator the reply holds at most one entry, taken as the second-to-last
            // piece between 0 characters. For example, ab0cd0 splits into ab, cd and an empty
            // string, giving cd. With no 0 at all the index is -1 and this throws.
            if (a == -1)
            {
                string[] pieces = str.Split('0');
                string entry = pieces[pieces.Length-2].Trim(); 

                stringArray = new string[] { entry };
                return stringArray;
            }

 
            // Worked example: 0 one0\n0two0\n0three0 splits into "0 one", "two" and "three0". The
            // first piece keeps the text after its last 0 (one), the last keeps the text before
            // its last 0 (three), and the middle piece is only trimmed (two).
            string[] astrArray1 = str.Split(stringArray, StringSplitOptions.None);


            string[] str1 = new string[astrArray1.Length];

            for (int i = 0; i < astrArray1.Length; i++)
            {
                if (i == 0)
                {

                    int num = astrArray1[i].LastIndexOf('0');

                    str1[i] = astrArray1[i].Substring(num + 1).Trim();
                }
                else if (i == astrArray1.Length - 1)
                {

                    int num = astrArray1[i].LastIndexOf('0');

                    str1[i] = astrArray1[i].Substring(0, num).Trim();
                }
                else
                {

                    str1[i] = astrArray1[i].Trim();
                }

            }


 

            return str1;
        }

        /// <summary>
        /// 得到一个url的源码
        /// </summary>
        /// <param name="Url"></param>
        /// <returns></returns>
        private string getHtmlInfo(string Url)
        {
            string htmlInfo = "";
            // Http请求及响应
            HttpWebRequest httpWep = (HttpWebRequest)WebRequest.Create(Url);
            httpWep.KeepAlive = false;

            // Timeout is int.MaxValue milliseconds, about 24.8 days, so a server that never
            // answers holds the calling thread for that long.
            httpWep.Timeout = int.MaxValue;
            httpWep.Headers.Set("Pragma", "no-cache");
            // GetResponse throws WebException for error status codes and failed connections, and
            // nothing here catches it.
            HttpWebResponse myResp = (HttpWebResponse)httpWep.GetResponse();
            Stream respStream = myResp.GetResponseStream();

            // No encoding is given, so StreamReader decodes as UTF-8 unless the body starts with a
            // byte order mark.
            StreamReader sr = new StreamReader(respStream);
            htmlInfo = sr.ReadToEnd();
            sr.Close();
            respStream.Close();
            myResp.Close();

            return htmlInfo;
        }

        //得到url的流
        private Stream getHtmlInfo(string Url, object obj)
        {
            // Sends the same request as the string overload but hands back the open response
            // stream. The caller owns that stream and must close it; CrawlSoso closes it after
            // reading.
            HttpWebRequest httpWep = (HttpWebRequest)WebRequest.Create(Url);
            httpWep.KeepAlive = false;

            httpWep.Timeout = int.MaxValue;
            httpWep.Headers.Set("Pragma", "no-cache");
            HttpWebResponse myResp = (HttpWebResponse)httpWep.GetResponse();
            Stream respStream = myResp.GetResponseStream();

            return respStream;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {

            // All of the text export's logic lives in daochu.
            daochu();
        }

        private void daochu()
        {
            // Writes every keyword in strkey, one per line and in collection order, duplicates
            // included. With strkey empty it only shows a prompt.
            if (strkey.Count != 0)
            {
                // ToArray throws InvalidCastException if strkey holds anything other than strings.
                string[] strArr = (string[])strkey.ToArray(Type.GetType("System.String"));
                //设置导出文件保存路径
                SaveFileDialog savefiledialog1 = new SaveFileDialog();
                savefiledialog1.Filter = "文本文档(*.txt)|*.txt";
                savefiledialog1.FilterIndex = 0;
                savefiledialog1.RestoreDirectory = true;

                savefiledialog1.Title = "导出文件保存路径";
                // The suggested file name is the prefix, then the trimmed search term if any, then
                // .txt.
                savefiledialog1.FileName = "页面取词_";

                if (txtSearch.Text.Trim() != "")
                {
                    savefiledialog1.FileName += txtSearch.Text.Trim();
                }

                savefiledialog1.FileName += ".txt";
                if (savefiledialog1.ShowDialog() == DialogResult.OK)
                {
                    string localFilePath = savefiledialog1.FileName;
                    if (localFilePath.Length > 0)
                    {
                        // append false creates or truncates the file. Encoding.UTF8 writes a byte
                        // order mark first. The file starts empty, so seeking to its end leaves
                        // the position at 0.
                        StreamWriter sw = new StreamWriter(localFilePath, false, Encoding.UTF8);
                        sw.BaseStream.Seek(0, SeekOrigin.End);

                        for (int i = 0; i < strArr.Length; i++)
                        {
                            sw.WriteLine(strArr[i]);
                        }

                        sw.Flush();
                        sw.Close();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            else
            {
                MessageBox.Show("请提取关键词!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        private void btnExportAdd_Click(object sender, EventArgs e)
        {
            // Exports dtKeyUrl as CSV. An empty table only shows a warning.
            if (dtKeyUrl.Rows.Count == 0)
            {
                MessageBox.Show("筛选结果为空！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                try
                {
                    // sd is a dialog kept on the form, so its filter, title and file name are set
                    // again on every click.
                    sd.Filter = "(*.csv)|*.csv";
                    sd.Title = "导出文件保存路径";
                    sd.FileName = "页面取词_";

                    if (txtSearch.Text.Trim() != "")
                    {
                        sd.FileName += txtSearch.Text.Trim();
                    }

                    sd.FileName += ".csv";

                    if (sd.ShowDialog() == DialogResult.OK)
                    {
                        string localFilePath = sd.FileName;

                        // FileMode.Create overwrites any existing file. Encoding.Default writes in
                        // the system ANSI code page.
                        FileStream f = File.Open(localFilePath, FileMode.Create);
                        StreamWriter streamwri = new StreamWriter(f, Encoding.Default);

                        // The header has two fields. Each data line is getString of the keyword, a
                        // comma, getString of the link, a trailing comma, then CRLF, so row ab
                        // with link L becomes ab,L, plus CRLF.
                        string csv = "关键词,连接\r\n";
                        for (int i = 0; i < dtKeyUrl.Rows.Count; i++)
                        {
                            // Rows whose first column is blank after trimming are skipped.
                            if (dtKeyUrl.Rows[i][0].ToString().Trim() != "")
                            {

                                csv = csv + PELDEREN.PubData.getString(dtKeyUrl.Rows[i][0].ToString().Trim()) + ",";
                                csv = csv + PELDEREN.PubData.getString(dtKeyUrl.Rows[i][1].ToString()) + ",";

                                csv = csv + "\r\n";
                            }
                        }

                        // The whole CSV is built in memory as one string and written in a single
                        // call.
                        streamwri.Write(csv);
                        streamwri.Close();
                        streamwri.Dispose();
                        f.Close();
                        f.Dispose();

                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                catch (Exception ex)
                {
                    // Any IO or dialog exception is shown as a message box instead of propagating.
                    MessageBox.Show(ex.Message, "错误提示");
                    return;
                }
            }
        }

        private void dataGvTaobao_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex is -1 for the header row, which has no link to open.
            if (e.RowIndex == -1)
            {
                return;
            }

            // Casting the sender means this handler works for any grid whose second column holds
            // the link. A null cell value throws at ToString.
            DataGridView dgv = (DataGridView)sender;

            string tmp = dgv.Rows[e.RowIndex].Cells[1].Value.ToString();
            #region

            // Starts Internet Explorer, maximized, with the link as its command-line argument.
            System.Diagnostics.ProcessStartInfo startInfo1 = new System.Diagnostics.ProcessStartInfo("IExplore.exe");
            //传递参数   
            startInfo1.Arguments = tmp;
            //设置显示方式 
            startInfo1.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;

            System.Diagnostics.Process pro1 = new System.Diagnostics.Process();
            pro1.StartInfo = startInfo1;
            pro1.Start();

            #endregion
        }

        private void dataGVbaidu_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                // Paints the 1-based row number into the row header. The text colour follows the
                // header's selection state.
                DataGridView gv = (DataGridView)sender;
                Color c = gv.RowHeadersDefaultCellStyle.ForeColor;
                if (gv.Rows[e.RowIndex].Selected == true) c = gv.RowHeadersDefaultCellStyle.SelectionForeColor;
                else c = gv.RowHeadersDefaultCellStyle.ForeColor;

                SolidBrush b = new SolidBrush(c);
                try
                {
                    // The number is drawn 20 pixels right and 6 pixels down from the row's
                    // top-left corner, so row index 0 shows as 1.
                    e.Graphics.DrawString((e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font, b, e.RowBounds.Location.X + 20, e.RowBounds.Location.Y + 6);
                }
                finally
                {
                    // The brush is disposed even if drawing throws. Any exception is then dropped
                    // by the outer catch so painting continues.
                    if (b != null) b.Dispose();

                }

            }
            catch
            {
            }
        }

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke and empties all four result grids. The first two are filled
            // row by row and are cleared with Rows.Clear; the other two have their DataSource
            // unbound.
            ClearSuggestions();
            dataGvTaobao.Rows.Clear();
            dataGVbaidu.Rows.Clear();
            this.dataGVSouGou.DataSource = null;
            this.dataGVSOso.DataSource = null;

       }


        private void btnCancle_Click(object sender, EventArgs e)
        {
            // The button label doubles as run state: the idle label means no crawl is running, so
            // there is nothing to cancel.
            if (btnExtract.Text == "提取关键词")
            {
                return;
            }

            // CancelAsync only sets CancellationPending. CrawlSoso stops at its next check, after
            // the current request finishes.
            backgroundWorker1.CancelAsync();  ////取消后台操作
            // The label is reset at once, even though the worker may still be finishing its
            // current request.
            btnExtract.Text = "提取关键词";

        }

        #region 服务引擎

 

        /// <summary>
        /// Deduplicates keywords, numbers them, ranks them a second way, and binds the result to
        /// dvYzs. YzsPxJl is a form field reset here and set again below.
        /// </summary>
        public void YzsDataBind(DataTable dt1)
        {
            YzsPxJl = 0;
            DataTable dt = new DataTable();
            dt.Columns.Add("Yzs_ID", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_GJC", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_SsTimes", Type.GetType("System.Int32"));
            dt.Columns.Add("Yzs_BBCounts", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_ZHL", Type.GetType("System.Double"));
            dt.Columns.Add("Yzs_ZTC", Type.GetType("System.Decimal"));
            dt.Columns.Add("Yzs_Jq", Type.GetType("System.Double"));

            // Sorting by Yzs_SsTimes descending before deduplicating means each keyword keeps the
            // row with its highest count. dt1 must have that column, and values are read by
            // position from columns 1 to 5.
            DataRow[] dtt1 = dt1.Select("1=1", "Yzs_SsTimes DESC");

            ArrayList aList = new ArrayList();

            int j = 1;

            for (int i = 0; i < dtt1.Length; i++)
            {
                if (!aList.Contains(dtt1[i][1].ToString()))
                {
                    aList.Add(dtt1[i][1].ToString());
                    DataRow dr = dt.NewRow();
                    // Yzs_ID is stored as text and runs 1, 2, 3 and so on in that descending-count
                    // order.
                    dr["Yzs_ID"] = j.ToString();
                    dr["Yzs_GJC"] = dtt1[i][1].ToString();
                    dr["Yzs_SsTimes"] = ConvertHelper.GetInteger(dtt1[i][2]);
                    dr["Yzs_BBCounts"] = ConvertHelper.GetString(dtt1[i][3]);
                    dr["Yzs_ZHL"] = ConvertHelper.GetDouble(dtt1[i][4]);
                    dr["Yzs_ZTC"] = ConvertHelper.GetDecimal(dtt1[i][5]);
                    dt.Rows.Add(dr);
                    j++;
                }
            }


            // dtOk maps each keyword's rank by Yzs_ZTC, descending, in JqXh to its Yzs_ID in
            // JqZtcXh.
            DataRow[] dttt = dt.Select("1=1", "Yzs_ZTC DESC");//有推词和没推词

            DataTable dtOk = new DataTable();
            dtOk.Columns.Add("JqXh", Type.GetType("System.Int32"));//格式转成序列号的排名
            dtOk.Columns.Add("JqZtcXh", Type.GetType("System.Int32"));//推词机器人排名
            for (int i = 0; i < dttt.Length; i++)
            {
                DataRow dr = dtOk.NewRow();
                dr["JqXh"] = i + 1;
                dr["JqZtcXh"] = ConvertHelper.GetInteger(dttt[i][0]);
                dtOk.Rows.Add(dr);
            }

            // Worked example: IDs 1, 2 and 3 with Yzs_ZTC of 0, 5 and 2 get ZTC ranks 3, 1 and 2.
            // ID 2 gets 1-2 = -1 and ID 3 gets 2-3 = -1. ID 1 has ZTC 0, so YzsPxJl becomes 3 and
            // its Yzs_Jq is 3-1 = 2.
            for (int i = 0; i < dt.Rows.Count; i++)//原表
            {
                string ss = ConvertHelper.GetString(dt.Rows[i]["Yzs_ID"]);
                for (int j2 = 0; j2 < dtOk.Rows.Count; j2++)//序列号转机器人排名表
                {
                    // IDs are matched as strings, the text Yzs_ID against the integer JqZtcXh
                    // converted back to text.
                    if (ss == ConvertHelper.GetString(dtOk.Rows[j2]["JqZtcXh"]))
                    {
                        if (dt.Rows[i]["Yzs_ZTC"].ToString() == "0")
                        {
                            // YzsPxJl is fixed by the first zero-ZTC row in ID order. Every later
                            // zero-ZTC row is measured against that same rank, not its own.
                            if (YzsPxJl == 0)
                            {
                                YzsPxJl = ConvertHelper.GetInteger(dtOk.Rows[j2]["JqXh"]);
                            }
                            dt.Rows[i]["Yzs_Jq"] = ConvertHelper.GetDouble(YzsPxJl - ConvertHelper.GetInteger(dt.Rows[i]["Yzs_ID"]));
                        }
                        else
                        {
                            dt.Rows[i]["Yzs_Jq"] = ConvertHelper.GetDouble(ConvertHelper.GetInteger(dtOk.Rows[j2]["JqXh"]) - ConvertHelper.GetInteger(dt.Rows[i]["Yzs_ID"]));
                        }
                    }
                }
            }
            dvYzs.DataSource = dt;
        }

        public void YzsEnd()
        {
            // With btnCount at 0 beforehand, each call brings it to 1, restores the idle label,
            // and sets it back to 0.
            btnCount++;
            if (btnCount == 1)
            {
                this.btnYzsCx.Text = "查  询";
                btnCount = 0;
            }
        }
 

        private void btnYzsCx_Click(object sender, EventArgs e)
        {
            if (txtYzsGjc.Text.Trim() == "")
            {
                return;
            }

            // bool.ToString gives "True" or "False", and that string is the argument passed to
            // YzsTaoci.
            string tfState = ckTandF.Checked.ToString();
            // QjGjc keeps the query keyword in a field where the worker thread can reach it.
            QjGjc = txtYzsGjc.Text.Trim();

            string turl = "http://subway.simba.taobao.com/home.htm?";
            string tmurl = "http://mofang.taobao.com/p/";
            string tmurlhs = "http://mofang.taobao.com/s/";

            // The check passes if loginweb shows the first address or loginMfWeb shows either of
            // the other two. Otherwise the user is sent to tab 0 and nothing starts.
            if (loginweb.Url.ToString().IndexOf(turl) < 0 && (loginMfWeb.Url.ToString().IndexOf(tmurl) < 0 && loginMfWeb.Url.ToString().IndexOf(tmurlhs) < 0))
            {
                MessageBox.Show("请先登录!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                tbGjcSX.SelectedIndex = 0;
                setChecked(1);
                return;
            }

            // Only the idle label starts a query. A click while the label reads otherwise does
            // nothing in this handler.
            if (btnYzsCx.Text == "查  询")
            {
                btnYzsCx.Text = "停 止";

                try
                {
                    // yzs_Data is set to the result grid before the worker starts.
                    yzs_Data = dvYzs;

                    // The thread starts only when one of the three browsers is on either of the
                    // two mofang addresses. A login that passed only through loginweb fails here
                    // and gets the idle label back.
                    if (loginMfWeb.Url.ToString().IndexOf(tmurl) != -1 || loginMfWeb.Url.ToString().IndexOf(tmurlhs) != -1 ||
                    webBrowser1.Url.ToString().IndexOf(tmurl) != -1 || webBrowser1.Url.ToString().IndexOf(tmurlhs) != -1 ||
                    webBrowser2.Url.ToString().IndexOf(tmurl) != -1 || webBrowser2.Url.ToString().IndexOf(tmurlhs) != -1)
                    {
                        // A background thread does not keep the process alive after the form
                        // closes.
                        Thread th1 = new Thread(new ParameterizedThreadStart(YzsTaoci));
                        th1.IsBackground = true;
                        th1.Start(tfState);
                    }
                    else
                    { btnYzsCx.Text = "查  询"; }

                }

                catch
                {
                }

            }
        }


        #endregion
    }
}
