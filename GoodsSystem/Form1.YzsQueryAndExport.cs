/*
 * Collects keyword statistics from web endpoints, then shows them or exports them. YzsTaoci builds
 * a seven-column table and fetches one text response per keyword, using the cookies of
 * webBrowser1's session. It cuts each response into records by fixed field positions and character
 * counts. When asked, it lets YzsMf append category rows, numbered after its own through the
 * shared counter YzsMfXh, and then passes the table to YzsDataBind and YzsEnd on the UI thread.
 * YzsZtc posts the keyword box text to another endpoint and hands each reply piece to GetZtc on
 * the UI thread, while btnYzsDC_Click writes the dvYzs grid to a CSV file the user picks.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using YingLuo.Common;

namespace GoodsSystem
{
    public partial class Form1 : skinLibrary.skinBaseForm
    {
        /// <summary>
        /// Meant to run off the UI thread. The table and the end call reach the form through Invoke
        /// only when InvokeRequired is true, so a call made on the UI thread builds the table but
        /// neither shows it nor calls YzsEnd. Fetch and parse errors for a keyword are swallowed,
        /// so a failed keyword still leads to the UI calls, possibly with an empty table.
        /// </summary>
        public void YzsTaoci(object cktf)
        {
            DataTable dt = new DataTable();
            // Yzs_SsTimes is Int32, Yzs_ZHL is a Double percentage and Yzs_ZTC is a Decimal.
            // Yzs_BBCounts stays text because it is copied as cut from the response.
            dt.Columns.Add(new DataColumn("Yzs_ID", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Yzs_GJC", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Yzs_SsTimes", Type.GetType("System.Int32")));
            dt.Columns.Add(new DataColumn("Yzs_BBCounts", Type.GetType("System.String")));
            dt.Columns.Add(new DataColumn("Yzs_ZHL", Type.GetType("System.Double")));
            dt.Columns.Add(new DataColumn("Yzs_ZTC", Type.GetType("System.Decimal")));
            dt.Columns.Add(new DataColumn("Yzs_Jq", Type.GetType("System.Double")));

            string gjc = QjGjc;
            string[] gjcArray = null;
            // IndexOf greater than zero means a '+' at position 0 does not count. "a+b" is queried
            // as the two keywords "a" and "b", but "+a" goes out as one keyword with the plus
            // kept.
            if (gjc.IndexOf("+") > 0)
            {
                gjcArray = gjc.Split('+');
            }
            if (gjcArray != null)
            {
                // Each keyword is fetched and parsed on its own, and row IDs start again at 1 for
                // every keyword. Two keywords with three records each give IDs 1, 2, 3, 1, 2, 3 in
                // the same table.
                for (int k = 0; k < gjcArray.Length; k++)
                {
                    // Yesterday's short date fills the r1, r2 and f0 parts of the address alike.
                    string dqrq = YingLuo.Common.ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                    string ckurl = "";
                    // MfDLType picks the "p" or the "s" address; any other value leaves ckurl
                    // empty.
                    if (MfDLType == "p")
                    {
                        ckurl = "http://mofang.taobao.com/p/proxy/query/1022/r1:" + dqrq + "/r2:" + dqrq + "/f0:" + dqrq + "/tfix:200/tid:1/dfix:1/query:" + gjcArray[k] + "?27648-254597-375314";
                    }
                    if (MfDLType == "s")
                    {
                        ckurl = "http://mofang.taobao.com/s/proxy/query/1022/r1:" + dqrq + "/r2:" + dqrq + "/f0:" + dqrq + "/tfix:200/tid:1/dfix:1/query:" + gjcArray[k] + "?27648-254597-375314";
                    }
                    // Stays empty when the fetch throws. An empty response splits into one piece,
                    // which the loop below never reads.
                    string mfhtml = "";
                    try
                    {
                        // The request reuses the cookies of webBrowser1's current page, so the data
                        // comes from whatever session is signed in there. The page's address is
                        // read on the UI thread, and a page without cookies fails like a fetch.
                        string wzCookie = FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                        mfhtml = ClassLibrary.HtmlHelper.GetHtml(ckurl, true, wzCookie);
                    }
                    catch
                    {
                    }
                    try
                    {
                        // Splitting on ",{" gives piece 0 as the response head plus the first
                        // record, and one piece per further record. The loop starts at 1 and reads
                        // piece 0 only on its first pass, so a response with no ",{" adds no rows
                        // at all.
                        string[] shuju2 = mfhtml.Split(new string[] { ",{" }, StringSplitOptions.None);
                        for (int q = 1; q < shuju2.Length; q++)
                        {

                            DataRow dr = dt.NewRow();
                            // True only on the first pass. Piece 0 is parsed into dr0 and added
                            // before dr, so the first record gets ID 1 and piece q gets ID q + 1.
                            if (q - 1 == 0)
                            {
                                DataRow dr0 = dt.NewRow();
                                // Each field's text has a fixed-length lead that the Substring
                                // offsets drop. That lead is 8 characters for field 0 of piece 0,
                                // 5 for field 0 of later pieces, 6 for field 8 and 4 for the
                                // others; field 7 is not read. Fewer than 11 fields, or a shorter
                                // field, makes indexing or Substring throw, which ends this
                                // response's parse through the catch below.
                                string[] ssz = System.Text.RegularExpressions.Regex.Split(shuju2[0], ",\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                                string mySearchWord = YingLuo.Common.ConvertHelper.GetString(ssz[0].Substring(8));
                                int mySearchIdentity = YingLuo.Common.ConvertHelper.GetInteger(ssz[1].Substring(4));
                                int ssTimes = YingLuo.Common.ConvertHelper.GetInteger(ssz[2].Substring(4));
                                string MyGjcPrice = YingLuo.Common.ConvertHelper.GetString(ssz[3].Substring(4));
                                int hjcjbs = YingLuo.Common.ConvertHelper.GetInteger(ssz[4].Substring(4));
                                string zsZjbs = YingLuo.Common.ConvertHelper.GetString(ssz[5].Substring(4));
                                string sqz = YingLuo.Common.ConvertHelper.GetString(ssz[6].Substring(4));
                                string bbData = YingLuo.Common.ConvertHelper.GetString(ssz[8].Substring(6));
                                string bcjrl = YingLuo.Common.ConvertHelper.GetString(ssz[9].Substring(4));
                                string ZTC = YingLuo.Common.ConvertHelper.GetString(ssz[10].Substring(4));
                                dr0["Yzs_ID"] = 1;
                               
                                // Drops the first and the last character of the keyword text, so a
                                // value "shoes" with its two quotes becomes shoes.
                                mySearchWord = mySearchWord.Substring(1);
                                mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                                dr0["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(mySearchWord);
                                dr0["Yzs_SsTimes"] = ssTimes;
                                // Two trailing characters are cut from the product count before it
                                // is stored as text.
                                bbData = bbData.Substring(0, bbData.Length - 2);
                                dr0["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(bbData);
                                // The rate is scaled to a percentage and rounded to two places, so
                                // 0.05347 becomes 5.35.
                                dr0["Yzs_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(bcjrl) * 100), 2);
                                // One trailing character is cut from the cost before parsing. For
                                // example, 1.236 followed by one extra character gives 1.236,
                                // stored rounded as 1.24.
                                ZTC = ZTC.Substring(0, ZTC.Length - 1);
                                dr0["Yzs_ZTC"] = Math.Round(YingLuo.Common.ConvertHelper.GetDecimal(ZTC), 2);
                                dt.Rows.Add(dr0);
                            }
                            string[] str = System.Text.RegularExpressions.Regex.Split(shuju2[q], ",\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            // YzsMfXh ends as the last piece index, one less than the last ID;
                            // YzsMf reads it to number its rows. With several keywords it keeps
                            // the value from the last keyword parsed.
                            YzsMfXh = q;
                            // The last piece differs only in the cost trim: three characters are
                            // cut there instead of one.
                            if (q == shuju2.Length - 1)
                            {
                                string mySearchWord = YingLuo.Common.ConvertHelper.GetString(str[0].Substring(5));
                                int mySearchIdentity = YingLuo.Common.ConvertHelper.GetInteger(str[1].Substring(4));
                                int ssTimes = YingLuo.Common.ConvertHelper.GetInteger(str[2].Substring(4));
                                string MyGjcPrice = YingLuo.Common.ConvertHelper.GetString(str[3].Substring(4));
                                int hjcjbs = YingLuo.Common.ConvertHelper.GetInteger(str[4].Substring(4));
                                string zsZjbs = YingLuo.Common.ConvertHelper.GetString(str[5].Substring(4));
                                string sqz = YingLuo.Common.ConvertHelper.GetString(str[6].Substring(4));
                                string bbData = YingLuo.Common.ConvertHelper.GetString(str[8].Substring(6));
                                string bcjrl = YingLuo.Common.ConvertHelper.GetString(str[9].Substring(4));
                                string ZTC = YingLuo.Common.ConvertHelper.GetString(str[10].Substring(4));
                                // The ID is stored as text, (q + 1).ToString(), so piece 2 gets
                                // "3".
                                dr["Yzs_ID"] = (q + 1).ToString();
                                
                                mySearchWord = mySearchWord.Substring(1);
                                mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                                dr["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(mySearchWord);
                                dr["Yzs_SsTimes"] = ssTimes;
                                bbData = bbData.Substring(0, bbData.Length - 2);
                                dr["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(bbData);
                                dr["Yzs_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(bcjrl) * 100), 2);
                                ZTC = ZTC.Substring(0, ZTC.Length - 3);
                                dr["Yzs_ZTC"] = Math.Round(YingLuo.Common.ConvertHelper.GetDecimal(ZTC), 2);
                            }
                            else
                            {
                                string mySearchWord = YingLuo.Common.ConvertHelper.GetString(str[0].Substring(5));
                                int mySearchIdentity = YingLuo.Common.ConvertHelper.GetInteger(str[1].Substring(4));
                                int ssTimes = YingLuo.Common.ConvertHelper.GetInteger(str[2].Substring(4));
                                string MyGjcPrice = YingLuo.Common.ConvertHelper.GetString(str[3].Substring(4));
                                int hjcjbs = YingLuo.Common.ConvertHelper.GetInteger(str[4].Substring(4));
                                string zsZjbs = YingLuo.Common.ConvertHelper.GetString(str[5].Substring(4));
                                string sqz = YingLuo.Common.ConvertHelper.GetString(str[6].Substring(4));
                                string bbData = YingLuo.Common.ConvertHelper.GetString(str[8].Substring(6));
                                string bcjrl = YingLuo.Common.ConvertHelper.GetString(str[9].Substring(4));
                                string ZTC = YingLuo.Common.ConvertHelper.GetString(str[10].Substring(4));
                                dr["Yzs_ID"] = (q + 1).ToString();
                                
                                mySearchWord = mySearchWord.Substring(1);
                                mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                                dr["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(mySearchWord);
                                dr["Yzs_SsTimes"] = ssTimes;
                                bbData = bbData.Substring(0, bbData.Length - 2);
                                dr["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(bbData);
                                dr["Yzs_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(bcjrl) * 100), 2);
                                ZTC = ZTC.Substring(0, ZTC.Length - 1);
                                dr["Yzs_ZTC"] = Math.Round(YingLuo.Common.ConvertHelper.GetDecimal(ZTC), 2);
                            }
                            // dr is filled in either branch and added after dr0, so the table
                            // keeps the pieces' order.
                            dt.Rows.Add(dr);                           
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // The same fetch and parse as the per-keyword loop above, sending the whole
                // keyword text as one query.
                string dqrq = YingLuo.Common.ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                string ckurl = "";
                if (MfDLType == "p")
                {
                    ckurl = "http://mofang.taobao.com/p/proxy/query/1022/r1:" + dqrq + "/r2:" + dqrq + "/f0:" + dqrq + "/tfix:200/tid:1/dfix:1/query:" + gjc + "?27648-254597-375314";
                }
                if (MfDLType == "s")
                {
                    ckurl = "http://mofang.taobao.com/s/proxy/query/1022/r1:" + dqrq + "/r2:" + dqrq + "/f0:" + dqrq + "/tfix:200/tid:1/dfix:1/query:" + gjc + "?27648-254597-375314";
                }
                string mfhtml = "";
                try
                {
                    string wzCookie = FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                    mfhtml = ClassLibrary.HtmlHelper.GetHtml(ckurl, true, wzCookie);
                }
                catch
                {
                }
                // Any exception here stops parsing this response and keeps the rows added before
                // it.
                try
                {
                    string[] shuju2 = mfhtml.Split(new string[] { ",{" }, StringSplitOptions.None);


                    for (int q = 1; q < shuju2.Length; q++)
                    {

                        // On the first pass two rows are created: dr0 for piece 0 and dr for piece
                        // 1.
                        DataRow dr = dt.NewRow();
                        if (q - 1 == 0)
                        {
                            DataRow dr0 = dt.NewRow();
                            string[] ssz = System.Text.RegularExpressions.Regex.Split(shuju2[0], ",\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                            string mySearchWord = YingLuo.Common.ConvertHelper.GetString(ssz[0].Substring(8));
                            int mySearchIdentity = YingLuo.Common.ConvertHelper.GetInteger(ssz[1].Substring(4));
                            int ssTimes = YingLuo.Common.ConvertHelper.GetInteger(ssz[2].Substring(4));
                            string MyGjcPrice = YingLuo.Common.ConvertHelper.GetString(ssz[3].Substring(4));
                            int hjcjbs = YingLuo.Common.ConvertHelper.GetInteger(ssz[4].Substring(4));
                            string zsZjbs = YingLuo.Common.ConvertHelper.GetString(ssz[5].Substring(4));
                            string sqz = YingLuo.Common.ConvertHelper.GetString(ssz[6].Substring(4));
                            string bbData = YingLuo.Common.ConvertHelper.GetString(ssz[8].Substring(6));
                            string bcjrl = YingLuo.Common.ConvertHelper.GetString(ssz[9].Substring(4));
                            string ZTC = YingLuo.Common.ConvertHelper.GetString(ssz[10].Substring(4));
                            dr0["Yzs_ID"] = 1;
                            
                            mySearchWord = mySearchWord.Substring(1);
                            mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                            dr0["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(mySearchWord);
                            dr0["Yzs_SsTimes"] = ssTimes;
                            bbData = bbData.Substring(0, bbData.Length - 2);
                            dr0["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(bbData);
                            dr0["Yzs_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(bcjrl) * 100), 2);
                            ZTC = ZTC.Substring(0, ZTC.Length - 1);
                            dr0["Yzs_ZTC"] = Math.Round(YingLuo.Common.ConvertHelper.GetDecimal(ZTC), 2);
                            dt.Rows.Add(dr0);
                        }
                        string[] str = System.Text.RegularExpressions.Regex.Split(shuju2[q], ",\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        // Set on every pass, so after the loop YzsMfXh equals the index of the
                        // last piece.
                        YzsMfXh = q;
                        // As in the loop above, only the last piece trims three characters from
                        // the cost instead of one.
                        if (q == shuju2.Length - 1)
                        {
                            string mySearchWord = YingLuo.Common.ConvertHelper.GetString(str[0].Substring(5));
                            int mySearchIdentity = YingLuo.Common.ConvertHelper.GetInteger(str[1].Substring(4));
                            int ssTimes = YingLuo.Common.ConvertHelper.GetInteger(str[2].Substring(4));
                            string MyGjcPrice = YingLuo.Common.ConvertHelper.GetString(str[3].Substring(4));
                            int hjcjbs = YingLuo.Common.ConvertHelper.GetInteger(str[4].Substring(4));
                            string zsZjbs = YingLuo.Common.ConvertHelper.GetString(str[5].Substring(4));
                            string sqz = YingLuo.Common.ConvertHelper.GetString(str[6].Substring(4));
                            string bbData = YingLuo.Common.ConvertHelper.GetString(str[8].Substring(6));
                            string bcjrl = YingLuo.Common.ConvertHelper.GetString(str[9].Substring(4));
                            string ZTC = YingLuo.Common.ConvertHelper.GetString(str[10].Substring(4));
                            dr["Yzs_ID"] = (q + 1).ToString();
                            
                            mySearchWord = mySearchWord.Substring(1);
                            mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                            dr["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(mySearchWord);
                            dr["Yzs_SsTimes"] = ssTimes;
                            bbData = bbData.Substring(0, bbData.Length - 2);
                            dr["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(bbData);
                            dr["Yzs_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(bcjrl) * 100), 2);
                            ZTC = ZTC.Substring(0, ZTC.Length - 3);
                            dr["Yzs_ZTC"] = Math.Round(YingLuo.Common.ConvertHelper.GetDecimal(ZTC), 2);
                        }
                        else
                        {
                            string mySearchWord = YingLuo.Common.ConvertHelper.GetString(str[0].Substring(5));
                            int mySearchIdentity = YingLuo.Common.ConvertHelper.GetInteger(str[1].Substring(4));
                            int ssTimes = YingLuo.Common.ConvertHelper.GetInteger(str[2].Substring(4));
                            string MyGjcPrice = YingLuo.Common.ConvertHelper.GetString(str[3].Substring(4));
                            int hjcjbs = YingLuo.Common.ConvertHelper.GetInteger(str[4].Substring(4));
                            string zsZjbs = YingLuo.Common.ConvertHelper.GetString(str[5].Substring(4));
                            string sqz = YingLuo.Common.ConvertHelper.GetString(str[6].Substring(4));
                            string bbData = YingLuo.Common.ConvertHelper.GetString(str[8].Substring(6));
                            string bcjrl = YingLuo.Common.ConvertHelper.GetString(str[9].Substring(4));
                            string ZTC = YingLuo.Common.ConvertHelper.GetString(str[10].Substring(4));
                            dr["Yzs_ID"] = (q + 1).ToString();
                            
                            mySearchWord = mySearchWord.Substring(1);
                            mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                            dr["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(mySearchWord);
                            dr["Yzs_SsTimes"] = ssTimes;
                            bbData = bbData.Substring(0, bbData.Length - 2);
                            dr["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(bbData);
                            dr["Yzs_ZHL"] = Math.Round(YingLuo.Common.ConvertHelper.GetDouble(YingLuo.Common.ConvertHelper.GetDouble(bcjrl) * 100), 2);
                            ZTC = ZTC.Substring(0, ZTC.Length - 1);
                            dr["Yzs_ZTC"] = Math.Round(YingLuo.Common.ConvertHelper.GetDecimal(ZTC), 2);
                        }
                        // Rows are appended in piece order, each after the first-record row dr0.
                        dt.Rows.Add(dr);
                    }

                }
                catch
                {
                }
            }
            // cktf is compared by its ToString text, so a boxed true adds the YzsMf rows and
            // false, or any other object, does not.
            if (cktf.ToString() == "True")
            {
                // Runs before the table is handed to the UI, so its rows appear in the same bind;
                // it numbers them from the YzsMfXh value set above.
                YzsMf(dt);
            }
            // An Invoke failure is swallowed here, and YzsEnd is still attempted below.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MyYzsTaoCiData(YzsDataBind), dt);
                }
                catch
                {
                }
            }
            if (this.InvokeRequired)
            {
                // Invoke waits for YzsDataBind to return, so YzsEnd runs after the bind on the UI
                // thread.
                this.Invoke(new MySetEnd(YzsEnd));
            }
        }

        /// <summary>
        /// Posts the keyword from txtYzsGjc and adds one grid row per reply piece through GetZtc.
        /// Rows and the YzsEnd call reach the form only when this runs off the UI thread, since
        /// both go through Invoke guarded by InvokeRequired.
        /// </summary>
        public void YzsZtc()
        {
            string reply = "";
            string gjc = "";
            // The box text is trimmed before being converted and sent.
            gjc = YingLuo.Common.ConvertHelper.GetString(txtYzsGjc.Text.Trim());
            // The token and campaign ID come from PELDEREN.PubData and must be set before this
            // call. The cookie comes from loginweb, not webBrowser1.
            string ckurl = "http://subway.simba.taobao.com/bidword/recommendRelative.htm?token=" + PELDEREN.PubData.TaobaoToken + "&campaignId=" + PELDEREN.PubData.TaobaoCampId;
            // The keyword is passed through PELDEREN.PubData.UrlToHex before it goes into the form
            // body.
            gjc = PELDEREN.PubData.UrlToHex(gjc);
            WebAgent.HttpWebAgent httpwa = new WebAgent.HttpWebAgent();
            httpwa.Method = "POST";
            httpwa.Cookie = FullWebBrowserCookie.GetCookieInternal(loginweb.Url, true);
            httpwa.Url = ckurl;
            string sjs = "";
            // The body is a form-encoded string of fixed fields plus the keyword; only
            // query.keyWord changes between calls.
            sjs = sjs + "query.queryType=1";
            sjs = sjs + "&query.catId=0";
            sjs = sjs + "&query.title=0";
            sjs = sjs + "&query.catId=0";
            sjs = sjs + "&query.catId=0";
            sjs = sjs + "&query.adGroupProperties=";
            sjs = sjs + "&pageInfo.orderBy=3";
            sjs = sjs + "&query.keyWord=" + gjc;
            sjs = sjs + "&query.adGroupTitle=";
            httpwa.PostData = sjs;
            byte[] bytes = null;
            // A failed upload leaves bytes null and reply empty, so no rows are added.
            try
            {
                bytes = httpwa.UploadData();
            }
            catch
            {
            }
            if (bytes != null)
            {
                // The reply bytes are decoded as UTF-8.
                reply = Encoding.UTF8.GetString(bytes);
            }
            if (reply != "")
            {

                // Removing every "[[" and "]]" and splitting on "],[" turns [["a","1"],["b","2"]]
                // into the pieces "a","1" and "b","2". Each piece then goes to GetZtc.
                reply = reply.Replace("[[", "");
                reply = reply.Replace("]]", "");
                string[] arr = reply.Split(new string[] { "],[" }, StringSplitOptions.None);
                for (int qw = 0; qw < arr.Length; qw++)
                {
                    string tmp = arr[qw];
                    if(this.InvokeRequired)
                    {
                        // Each piece is added by a separate Invoke, which waits for GetZtc, so
                        // rows appear in reply order.
                        this.Invoke(new MySetGetZtc(GetZtc),tmp);
                    }
                }
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MySetEnd(YzsEnd));
            }
        }

        /// <summary>
        /// Adds one grid row from a piece like "shoes","0.85". Quotes are removed, and the first
        /// two comma-separated values fill cells 1 and 2. Cell 0 takes the new zero-based row
        /// index. A piece with fewer than two comma-separated values, such as an empty reply's
        /// "[]", adds no row.
        /// </summary>
        public void GetZtc(string tmp)
        {
            tmp = tmp.Replace("\"", "");
            string[] tmparr = tmp.Split(new string[] { "," }, StringSplitOptions.None);
            if (tmparr.Length < 2) return;
            // The grid is not cleared here, so a second reply keeps numbering after the rows
            // already in yzs_Data.
            int rIndex = yzs_Data.Rows.Add();
            yzs_Data.Rows[rIndex].Cells[0].Value = rIndex.ToString();
            yzs_Data.Rows[rIndex].Cells[1].Value = tmparr[0];
            yzs_Data.Rows[rIndex].Cells[2].Value = tmparr[1];
        }

        #region Yzs魔方处理
        /// <summary>
        /// Appends rows for the category in PELDEREN.PubData.MFCID to yzsDt. Fetch and parse
        /// failures are swallowed, leaving the rows added so far.
        /// </summary>
        public void YzsMf(DataTable yzsDt)
        {
            string sjd = "昨天";
            if (sjd == "" || sjd == null)
            {
                return;
            }
            string ckurl = "";
            if (sjd == "昨天")
            {
                // Yesterday's date fills r1, r2 and f0, and the category comes from
                // PELDEREN.PubData.MFCID, which must be set before the call.
                string dqrq = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                if (MfDLType == "p")
                {
                    ckurl = "http://mofang.taobao.com/p/proxy/query/880/cid:" + PELDEREN.PubData.MFCID + "/r1:" + dqrq + "/r2:" + dqrq + "/f0:" + dqrq + "/tfix:200/tid:1/dfix:1/limit:?9533-254597-373446";
                }
                if (MfDLType == "s")
                {
                    ckurl = "http://mofang.taobao.com/s/proxy/query/880/cid:" + PELDEREN.PubData.MFCID + "/r1:" + dqrq + "/r2:" + dqrq + "/f0:" + dqrq + "/tfix:200/tid:1/dfix:1/limit:?9533-254597-373446";
                }
            }
            if (sjd == "最近7天")
            {
                string dqrq = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                string dqrq2 = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                if (MfDLType == "p")
                {
                    ckurl = "http://mofang.taobao.com/p/proxy/query/880/cid:" + PELDEREN.PubData.MFCID + "/r1:" + dqrq + "/r2:" + dqrq2 + "/f0:" + dqrq2 + "/tfix:0/tid:7/dfix:7/limit:?9533-254597-373446";
                }
                if (MfDLType == "s")
                {
                    ckurl = "http://mofang.taobao.com/s/proxy/query/880/cid:" + PELDEREN.PubData.MFCID + "/r1:" + dqrq + "/r2:" + dqrq2 + "/f0:" + dqrq2 + "/tfix:0/tid:7/dfix:7/limit:?9533-254597-373446";
                }
            }
            string mfhtml = "";
            try
            {
                // Uses webBrowser1's cookies, like YzsTaoci. A failed fetch leaves mfhtml empty,
                // which splits into one piece and adds nothing.
                string wzCookie = FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                mfhtml = ClassLibrary.HtmlHelper.GetHtml(ckurl, true, wzCookie);
            }
            catch
            {
            }
            try
            {
                // Splitting on every '{' makes piece 0 the text before the first record, which is
                // skipped. Each later piece holds one record.
                string[] shuju2 = mfhtml.Split('{');
                for (int q = 1; q < shuju2.Length; q++)
                {
                    // The fields have fixed-length leads that Substring drops: 6 characters for
                    // the keyword and 5 for fields 1 to 7. Fields past index 7 are not read.
                    string[] str = System.Text.RegularExpressions.Regex.Split(shuju2[q], ",\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    DataRow dr = yzsDt.NewRow();
                    // Only the cost trim differs between the branches. The last piece also carries
                    // the response's closing characters, so three characters are cut there instead
                    // of two.
                    if (q == shuju2.Length - 1)
                    {
                        string mySearchWord = ConvertHelper.GetString(str[0].Substring(6));
                        int mp4pv = ConvertHelper.GetInteger(str[1].Substring(5));
                        int mp4click = ConvertHelper.GetInteger(str[2].Substring(5));
                        int mp4directTrade = ConvertHelper.GetInteger(str[3].Substring(5));
                        int mp4indirectTrade = ConvertHelper.GetInteger(str[4].Substring(5));
                        int mp4favItems = ConvertHelper.GetInteger(str[5].Substring(5));
                        int mp4favShops = ConvertHelper.GetInteger(str[6].Substring(5));
                        string costs = ConvertHelper.GetString(str[7].Substring(5));
                        // YzsTaoci's last row has ID YzsMfXh + 1, the index it reached plus one,
                        // so these rows follow its rows.
                        dr["Yzs_ID"] = (YzsMfXh + 1 + q).ToString();
                        
                        mySearchWord = mySearchWord.Substring(1);
                        mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                        dr["Yzs_GJC"] = ConvertHelper.GetString(mySearchWord);
                        dr["Yzs_SsTimes"] = ConvertHelper.GetInteger(mp4pv);
                        dr["Yzs_BBCounts"] = "";
                        // The rate is saved items plus saved shops over views, as a percentage.
                        // With 3 and 2 over 200 views this gives 2.5; zero views give 0 instead of
                        // dividing by zero.
                        dr["Yzs_ZHL"] = mp4pv == 0 ? 0 : Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(mp4favItems + mp4favShops) / ConvertHelper.GetDouble(mp4pv) * 100), 2);
                        costs = costs.Substring(0, costs.Length - 3);
                        // The cost is stored without rounding, unlike the costs in YzsTaoci.
                        dr["Yzs_ZTC"] = ConvertHelper.GetDecimal(costs);
                    }
                    else
                    {
                        string mySearchWord = ConvertHelper.GetString(str[0].Substring(6));
                        int mp4pv = ConvertHelper.GetInteger(str[1].Substring(5));
                        int mp4click = ConvertHelper.GetInteger(str[2].Substring(5));
                        int mp4directTrade = ConvertHelper.GetInteger(str[3].Substring(5));
                        int mp4indirectTrade = ConvertHelper.GetInteger(str[4].Substring(5));
                        int mp4favItems = ConvertHelper.GetInteger(str[5].Substring(5));
                        int mp4favShops = ConvertHelper.GetInteger(str[6].Substring(5));
                        string costs = ConvertHelper.GetString(str[7].Substring(5));
                        // For example, with YzsMfXh at 4 (IDs 1 to 5 above), pieces 1, 2 and 3 get
                        // IDs 6, 7 and 8.
                        dr["Yzs_ID"] = (YzsMfXh + 1 + q).ToString();
                        
                        mySearchWord = mySearchWord.Substring(1);
                        mySearchWord = mySearchWord.Substring(0, mySearchWord.Length - 1);
                        dr["Yzs_GJC"] = ConvertHelper.GetString(mySearchWord);
                        dr["Yzs_SsTimes"] = ConvertHelper.GetInteger(mp4pv);
                        dr["Yzs_BBCounts"] = "";
                        dr["Yzs_ZHL"] = mp4pv == 0 ? 0 : Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(mp4favItems + mp4favShops) / ConvertHelper.GetDouble(mp4pv) * 100), 2);
                        // Non-final pieces cut two trailing characters from the cost before
                        // parsing it.
                        costs = costs.Substring(0, costs.Length - 2);
                        dr["Yzs_ZTC"] = ConvertHelper.GetDecimal(costs);
                    }
                    // A throw on any piece ends the loop through the catch below, and the rows
                    // already appended to yzsDt stay.
                    yzsDt.Rows.Add(dr);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Yzs数据导出
        /// <summary>
        /// Double-clicking any data cell stores the text "True" in that row's yzsQx cell. RowIndex
        /// -1 is the column header row, which is ignored.
        /// </summary>
        private void dvYzs_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            { return; }
            else
            {
                DataGridView dv = (DataGridView)sender;
                dv.Rows[e.RowIndex].Cells["yzsQx"].Value = "True";
            }
        }

        private void btnYzsDC_Click(object sender, EventArgs e)
        {
            // A count of one is treated as an empty result: the notice is shown and no file dialog
            // opens.
            if (dvYzs.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                try
                {
                    // Only .csv files are listed. FileMode.Create below creates the chosen file or
                    // overwrites it.
                    sd.Filter = "(*.csv)|*.csv";
                    if (sd.ShowDialog() == DialogResult.OK)
                    {
                        string fileName = sd.FileName;
                        System.IO.FileStream file = System.IO.File.Open(fileName, System.IO.FileMode.Create);
                        System.IO.StreamWriter sw = new System.IO.StreamWriter(file, Encoding.Default);
                        // Each data line ends with a comma before CRLF, so every line has one
                        // empty field after the six named in the header.
                        string str = "序列,关键词,搜索量,宝贝数量,转化率(%),直通车\r\n";
                        // Cells are read by position 1 to 6, so the grid's column order must match
                        // the header. Rows whose cell 1 is null, such as the new-row placeholder,
                        // are skipped.
                        for (int i = 0; i < dvYzs.Rows.Count; i++)
                        {
                            if (dvYzs.Rows[i].Cells[1].Value != null)
                            {
                                // Cell 0 is not exported; the first column written comes from cell
                                // 1.
                                str = str + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[1].Value) + ",";//序列
                                str = str + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[2].Value) + ",";//关键词
                                str = str + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[3].Value) + ",";//搜索量
                                str = str + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[4].Value) + ",";//宝贝数量
                                str = str + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[5].Value) + ",";//转化率(%)
                                str = str + PELDEREN.PubData.getString(dvYzs.Rows[i].Cells[6].Value) + ",";//直通车
                                str = str + "\r\n";
                            }
                        }
                        // The whole file is built in one string and written once, after all rows
                        // are read.
                        sw.Write(str);
                        sw.Close();
                        sw.Dispose();
                        file.Close();
                        file.Dispose();
                        MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    }
                }
                catch (Exception sz)
                {
                    // Any exception from the dialog, the file open or the write is shown as a
                    // message box instead of being passed to the caller.
                    MessageBox.Show(sz.Message, "错误提示");
                }
            }
        }
        #endregion

    }
}
