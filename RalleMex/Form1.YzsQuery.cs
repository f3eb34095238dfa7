using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.Data;

using Telerik.WinControls.UI;
using YingLuo.Common;

using System.Windows.Forms;

namespace RalleMex
{
    public partial class Form1 : RadForm
    {
        /// <summary>
        /// 指数管理绑定
        /// </summary>
        /// <param name="dt1"></param>
        public void YzsDataBind(DataTable dt1)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("Yzs_ID", Type.GetType("System.Int32"));
            dt.Columns.Add("Yzs_GJC", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_SsTimes", Type.GetType("System.Int32"));
            dt.Columns.Add("Yzs_BBCounts", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_ZHL", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_ZTC", Type.GetType("System.Decimal"));
            dt.Columns.Add("Yzs_Jq", Type.GetType("System.Double"));


            // Rows are taken in descending search-count order, so when a keyword appears more than
            // once (for instance from several "+" parts) the occurrence with the highest count is
            // kept. The keyword comparison is exact and case-sensitive.
            DataRow[] Yzsdr = dt1.Select("1=1", "Yzs_SsTimes DESC");
            ArrayList seen = new ArrayList();

            int Yzsi = 1;
            for (int Yzsj = 0; Yzsj < Yzsdr.Length; Yzsj++)
            {
                //判断列表中是否包括分类名
                if (!seen.Contains(Yzsdr[Yzsj][1].ToString()))
                {
                    seen.Add(Yzsdr[Yzsj][1].ToString());

                    DataRow dr = dt.NewRow();
                    // Yzs_ID is reassigned as the search-count rank, 1 for the highest, and the
                    // incoming column 0 is ignored. Columns are read by position: 1 keyword, 2
                    // search count, 3 product count, 4 conversion rate, 5 price.
                    dr["Yzs_ID"] = Yzsi.ToString();
                    dr["Yzs_GJC"] = Yzsdr[Yzsj][1].ToString();
                    dr["Yzs_SsTimes"] = ConvertHelper.GetInteger(Yzsdr[Yzsj][2]);
                    dr["Yzs_BBCounts"] = ConvertHelper.GetString(Yzsdr[Yzsj][3]);
                    dr["Yzs_ZHL"] = ConvertHelper.GetString(Yzsdr[Yzsj][4]);
                    dr["Yzs_ZTC"] = ConvertHelper.GetDecimal(Yzsdr[Yzsj][5]);
                    dt.Rows.Add(dr);

                    Yzsi++;
                }

            }

            // dt1b maps each price rank (JqXh, 1 for the highest price) to the search rank of the
            // row holding that price (JqZtcXh).
            YzsPxJl = 0;
            DataRow[] Yzsdr1 = dt.Select("1=1", "Yzs_ZTC DESC");

            DataTable dt1b = new DataTable();
            dt1b.Columns.Add("JqXh", Type.GetType("System.Int32"));
            dt1b.Columns.Add("JqZtcXh", Type.GetType("System.Int32"));

            for (int k = 0; k < Yzsdr1.Length; k++)
            {
                DataRow dr = dt1b.NewRow();
                dr["JqXh"] = k + 1;
                dr["JqZtcXh"] = ConvertHelper.GetInteger(Yzsdr1[k][0]);
                dt1b.Rows.Add(dr);
            }

            // Yzs_Jq is price rank minus search rank. For example, A (search 500, price 1.20), B
            // (300, 2.50) and C (100, 0.80) get search ranks 1, 2, 3 and price ranks 2, 1, 3, so
            // Yzs_Jq is 1, -1 and 0. A positive value means the keyword ranks lower by price than
            // by search.
            for (int a1 = 0; a1 < dt.Rows.Count; a1++)
            {
                string Yzs_ID = ConvertHelper.GetString(dt.Rows[a1]["Yzs_ID"]);

                for (int a2 = 0; a2 < dt1b.Rows.Count; a2++)
                {
                    if (Yzs_ID == ConvertHelper.GetString(dt1b.Rows[a2]["JqZtcXh"]))
                    {
                        if (dt.Rows[a1]["Yzs_ZTC"].ToString() == "0")
                        {
                            if (YzsPxJl == 0)
                            {
                                YzsPxJl = ConvertHelper.GetInteger(dt1b.Rows[a2]["JqXh"]);
                            }
                            dt.Rows[a1]["Yzs_Jq"] = ConvertHelper.GetDouble((YzsPxJl - ConvertHelper.GetInteger(dt.Rows[a1]["Yzs_ID"])));
                        }
                        else
                        {
                            dt.Rows[a1]["Yzs_Jq"] = ConvertHelper.GetDouble((ConvertHelper.GetInteger(dt1b.Rows[a2]["JqXh"]) - ConvertHelper.GetInteger(dt.Rows[a1]["Yzs_ID"])));
                        }
                    }
                }
            }

            dvYzs.DataSource = dt;
            SetGridViewColor();
        }

        /// <summary>
        /// 指数管理查询 处理
        /// </summary>
        public void YzsEnd()
        {
            // btnCount goes back to 0 every time, so each call restores the button text. That text
            // is the flag btnYzsCx_Click checks before starting a query.
            btnCount++;
            if (btnCount == 1)
            {
                btnYzsCx.Text = "查 询";
                btnCount = 0;
            }
        }

        /// <summary>
        /// 指数管理查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnYzsCx_Click(object sender, EventArgs e)
        {
            string Cktf;
            // An empty or blank keyword starts nothing.
            if (txtYzsGjc.Text.Trim() == "")
            {
                return;
            }

            // The worker thread reads these fields rather than the controls, so they are captured
            // here on the UI thread before it starts.
            StrDrp = drpYjs.Text;
            Cktf = ckTandF.Checked.ToString();
            QjGjc = txtYzsGjc.Text.Trim();
            string s_subway, s_MfPUrl, s_MfSUrl;
            s_subway = "http://subway.simba.taobao.com/home.htm?";
            s_MfPUrl = "http://mofang.taobao.com/p/";
            s_MfSUrl = "http://mofang.taobao.com/s/";


            // Passing this check needs either loginweb on the first address or loginMfWeb on one
            // of the two statistics paths.
            if (loginweb.Url.ToString().IndexOf(s_subway) < 0 && (loginMfWeb.Url.ToString().IndexOf(s_MfPUrl) < 0 && loginMfWeb.Url.ToString().IndexOf(s_MfSUrl) < 0))
            {
                MessageBox.Show("请先登录!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // While the button reads "停 止", a click returns without further action.
            if (btnYzsCx.Text == "查 询")
            {

                try
                {

                    yzs_Data = dvYzs;

                    // The worker starts only if one of the three browsers is on a statistics path.
                    // Passing the login check through loginweb alone does not start it.
                    if (loginMfWeb.Url.ToString().IndexOf(s_MfPUrl) > -1 || loginMfWeb.Url.ToString().IndexOf(s_MfSUrl) > -1 || webBrowser1.Url.ToString().IndexOf(s_MfPUrl) > -1 || webBrowser1.Url.ToString().IndexOf(s_MfSUrl) > -1 ||
                        webBrowser2.Url.ToString().IndexOf(s_MfPUrl) > -1 || webBrowser2.Url.ToString().IndexOf(s_MfSUrl) > -1)
                    {

                        Thread Th1 = new Thread(YzsTaoci);
                        // A background thread does not keep the process alive after the form
                        // closes.
                        Th1.IsBackground = true;
                        btnYzsCx.Text = "停 止";
                        Th1.Start(Cktf);
                    }

                }
                catch (Exception ex)
                {

                }
            }
            else
            {
                return;
            }
        }


        /// <summary>
        /// 指数管理桃词线程
        /// </summary>
        public void YzsTaoci(Object cktf)
        {
            // Rows are built in the same column layout that YzsDataBind reads by position.
            DataTable dt = new DataTable();
            dt.Columns.Add("Yzs_ID", Type.GetType("System.Int32"));
            dt.Columns.Add("Yzs_GJC", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_SsTimes", Type.GetType("System.Int32"));
            dt.Columns.Add("Yzs_BBCounts", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_ZHL", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_ZTC", Type.GetType("System.Decimal"));
            dt.Columns.Add("Yzs_Jq", Type.GetType("System.Double"));

            string QjGjc1 = QjGjc;

            string[] QjGjczh = null;
            // A "+" separates several keywords, each fetched in its own request. A "+" at position
            // 0 is not treated as a separator, and the whole text is then sent as one keyword.
            // Empty pieces, as from "a++b", still produce a request.
            if (QjGjc1.IndexOf("+") > 0)
            {
                QjGjczh = QjGjc1.Split('+');
            }

            if (QjGjczh != null)
            {
                for (int a = 0; a < QjGjczh.Length; a++)
                {
                    string Duand = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                    string Urlq = "";
                    // "最近7天" asks for the seven days from today minus 7 through yesterday, so a
                    // run on the 10th covers the 3rd to the 9th. Any other choice asks for
                    // yesterday alone.
                    if (StrDrp == "最近7天")
                    {
                        string Duantime = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                        string DuantimeE = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                        // Only "p" and "s" build a URL. With any other MfDLType, Urlq stays empty,
                        // the request fails into the catch and no rows are added.
                        if (MfDLType == "p")
                        {
                            Urlq = "http://mofang.taobao.com/p/proxy/query/1128/r1:" + Duantime + "/r2:" + DuantimeE + "/f0:" + DuantimeE + "/tfix:200/tid:1/dfix:1/query:" + QjGjczh[a] + "?31278-254597-376153";
                        }
                        if (MfDLType == "s")
                        {
                            Urlq = "http://mofang.taobao.com/s/proxy/query/1128/r1:" + Duantime + "/r2:" + DuantimeE + "/f0:" + DuantimeE + "/tfix:200/tid:1/dfix:1/query:" + QjGjczh[a] + "?31278-254597-376153";
                        }
                    }
                    else
                    {
                        if (MfDLType == "p")
                        {
                            Urlq = "http://mofang.taobao.com/p/proxy/query/1128/r1:" + Duand + "/r2:" + Duand + "/f0:" + Duand + "/tfix:200/tid:1/dfix:1/query:" + QjGjczh[a] + "?31278-254597-376153";
                        }
                        if (MfDLType == "s")
                        {
                            Urlq = "http://mofang.taobao.com/s/proxy/query/1128/r1:" + Duand + "/r2:" + Duand + "/f0:" + Duand + "/tfix:200/tid:1/dfix:1/query:" + QjGjczh[a] + "?31278-254597-376153";
                        }
                    }

                    string b1 = "";
                    try
                    {
                        // The request reuses the session cookies of webBrowser1, so that browser has
                        // to be signed in to the statistics pages. Its address is read on the UI
                        // thread, and a page without cookies gives no rows for this keyword.
                        string Cookies = Form1.FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                        b1 = ClassLibrary.HtmlHelper.GetHtml(Urlq, true, Cookies);
                    }
                    catch
                    {

                    }

                    try
                    {
                        // The response is cut at each ",{". Segment 0 holds the queried keyword's
                        // own record and every later segment holds one related keyword. If the
                        // text has no ",{" at all, the loop body never runs and not even segment 0
                        // becomes a row, so an empty or failed response gives no rows for this
                        // keyword.
                        string[] stAll = b1.Split(new string[] { ",{" }, StringSplitOptions.None);
                        for (int i = 1; i < stAll.Length; i++)
                        {
                            DataRow dr = dt.NewRow();

                            // Segment 0 is parsed on the first pass only, so its row (Yzs_ID 1) is
                            // added before the row for segment 1 (Yzs_ID 2) and IDs follow
                            // response order.
                            if (i - 1 == 0)
                            {
                                DataRow dr1 = dt.NewRow();

                                // Fields are cut at each `,"` and read by position, and position 7
                                // is never read. If the field order or count in the response
                                // changes, every value shifts or the read throws.
                                string[] b0123 = Regex.Split(stAll[0], @",""", RegexOptions.IgnoreCase);
                                // Segment 0 has three more leading characters before its keyword
                                // field than later segments, hence 8 here and 5 below.
                                // Substring(4) drops a four-character field prefix, and the
                                // product-count field has a six-character one.
                                string MfGjc = ConvertHelper.GetString(b0123[0].Substring(8));
                                int YzsScTimes = ConvertHelper.GetInteger(b0123[1].Substring(4));
                                int YzsSsTimes = ConvertHelper.GetInteger(b0123[2].Substring(4));
                                string YzsTqM = ConvertHelper.GetString(b0123[3].Substring(4));
                                int YzsPxmTq = ConvertHelper.GetInteger(b0123[4].Substring(4));
                                string YzsJxl = ConvertHelper.GetString(b0123[5].Substring(4));
                                string YzsSsl = ConvertHelper.GetString(b0123[6].Substring(4));
                                string YzsBbc = ConvertHelper.GetString(b0123[8].Substring(6));
                                string YzsBbzhl = ConvertHelper.GetString(b0123[9].Substring(4));
                                string YzsBCptc = ConvertHelper.GetString(b0123[10].Substring(4));

                                dr1["Yzs_ID"] = 1;
                                // Drop the first and last character of the keyword field.
                                MfGjc = MfGjc.Substring(1);
                                MfGjc = MfGjc.Substring(0, MfGjc.Length - 1);
                                dr1["Yzs_GJC"] = MfGjc;
                                dr1["Yzs_SsTimes"] = YzsSsTimes;
                                // The product count keeps all but its last two characters.
                                YzsBbc = YzsBbc.Substring(0, YzsBbc.Length - 2);
                                dr1["Yzs_BBCounts"] = ConvertHelper.GetString(YzsBbc);
                                // The rate becomes percentage text rounded to two places, so
                                // 0.03456 becomes "3.46%".
                                dr1["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(YzsBbzhl) * 100), 2).ToString() + "%";
                                // The price carries one trailing character in every segment but
                                // the last, which carries three (see the branch below), so this
                                // trim depends on position.
                                YzsBCptc = YzsBCptc.Substring(0, YzsBCptc.Length - 1);
                                dr1["Yzs_ZTC"] = Math.Round(ConvertHelper.GetDecimal(YzsBCptc), 2);
                                dt.Rows.Add(dr1);
                            }

                            string[] aa3 = Regex.Split(stAll[i], @",""", RegexOptions.IgnoreCase);

                            // YzsMfXh ends up holding the index of the last segment reached.
                            YzsMfXh = i;

                            if (i == stAll.Length - 1)
                            {
                                string MfGjc = ConvertHelper.GetString(aa3[0].Substring(5));
                                int YzsScTimes = ConvertHelper.GetInteger(aa3[1].Substring(4));
                                int YzsSsTimes = ConvertHelper.GetInteger(aa3[2].Substring(4));
                                string YzsTqM = ConvertHelper.GetString(aa3[3].Substring(4));
                                int YzsPxmTq = ConvertHelper.GetInteger(aa3[4].Substring(4));
                                string YzsJxl = ConvertHelper.GetString(aa3[5].Substring(4));
                                string YzsSsl = ConvertHelper.GetString(aa3[6].Substring(4));
                                string YzsBbc = ConvertHelper.GetString(aa3[8].Substring(6));
                                string YzsBbzhl = ConvertHelper.GetString(aa3[9].Substring(4));
                                string YzsBCptc = ConvertHelper.GetString(aa3[10].Substring(4));

                                dr["Yzs_ID"] = i + 1;
                                MfGjc = MfGjc.Substring(1);
                                MfGjc = MfGjc.Substring(0, MfGjc.Length - 1);
                                dr["Yzs_GJC"] = MfGjc;
                                dr["Yzs_SsTimes"] = YzsSsTimes;
                                YzsBbc = YzsBbc.Substring(0, YzsBbc.Length - 2);
                                dr["Yzs_BBCounts"] = ConvertHelper.GetString(YzsBbc);
                                dr["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(YzsBbzhl) * 100), 2).ToString() + "%";
                                // The last segment ends the whole response, so three trailing
                                // characters are cut from the price instead of one. A remaining
                                // "0.876" then rounds to 0.88.
                                YzsBCptc = YzsBCptc.Substring(0, YzsBCptc.Length - 3);
                                dr["Yzs_ZTC"] = Math.Round(ConvertHelper.GetDecimal(YzsBCptc), 2);
                            }
                            else
                            {
                                string MfGjc = ConvertHelper.GetString(aa3[0].Substring(5));
                                int YzsScTimes = ConvertHelper.GetInteger(aa3[1].Substring(4));
                                int YzsSsTimes = ConvertHelper.GetInteger(aa3[2].Substring(4));
                                string YzsTqM = ConvertHelper.GetString(aa3[3].Substring(4));
                                int YzsPxmTq = ConvertHelper.GetInteger(aa3[4].Substring(4));
                                string YzsJxl = ConvertHelper.GetString(aa3[5].Substring(4));
                                string YzsSsl = ConvertHelper.GetString(aa3[6].Substring(4));
                                string YzsBbc = ConvertHelper.GetString(aa3[8].Substring(6));
                                string YzsBbzhl = ConvertHelper.GetString(aa3[9].Substring(4));
                                string YzsBCptc = ConvertHelper.GetString(aa3[10].Substring(4));

                                dr["Yzs_ID"] = i + 1;
                                MfGjc = MfGjc.Substring(1);
                                MfGjc = MfGjc.Substring(0, MfGjc.Length - 1);
                                dr["Yzs_GJC"] = MfGjc;
                                dr["Yzs_SsTimes"] = YzsSsTimes;
                                YzsBbc = YzsBbc.Substring(0, YzsBbc.Length - 2);
                                dr["Yzs_BBCounts"] = ConvertHelper.GetString(YzsBbc);
                                dr["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(YzsBbzhl) * 100), 2).ToString() + "%";
                                YzsBCptc = YzsBCptc.Substring(0, YzsBCptc.Length - 1);
                                dr["Yzs_ZTC"] = Math.Round(ConvertHelper.GetDecimal(YzsBCptc), 2);
                            }
                            // A row is added only after all its fields were read. A parse error in
                            // any segment ends the loop through the catch below, and rows already
                            // added for this keyword stay.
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
                string Duand = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                string Urlq = "";
                if (StrDrp == "最近7天")
                {
                    string Duantime = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                    string DuantimeE = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                    if (MfDLType == "p")
                    {
                        Urlq = "http://mofang.taobao.com/p/proxy/query/1128/r1:" + Duantime + "/r2:" + DuantimeE + "/f0:" + DuantimeE + "/tfix:200/tid:1/dfix:1/query:" + QjGjc1 + "?31278-254597-376153";
                    }
                    if (MfDLType == "s")
                    {
                        Urlq = "http://mofang.taobao.com/s/proxy/query/1128/r1:" + Duantime + "/r2:" + DuantimeE + "/f0:" + DuantimeE + "/tfix:200/tid:1/dfix:1/query:" + QjGjc1 + "?31278-254597-376153";
                    }
                }
                else
                {
                    if (MfDLType == "p")
                    {
                        Urlq = "http://mofang.taobao.com/p/proxy/query/1128/r1:" + Duand + "/r2:" + Duand + "/f0:" + Duand + "/tfix:200/tid:1/dfix:1/query:" + QjGjc1 + "?31278-254597-376153";
                    }
                    if (MfDLType == "s")
                    {
                        Urlq = "http://mofang.taobao.com/s/proxy/query/1128/r1:" + Duand + "/r2:" + Duand + "/f0:" + Duand + "/tfix:200/tid:1/dfix:1/query:" + QjGjc1 + "?31278-254597-376153";
                    }
                }
                string b1 = "";
                try
                {
                    string Cookies = Form1.FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                    b1 = GetMfHtml(Urlq, Cookies, Encoding.UTF8);
                }
                catch
                {
                }

                try
                {

                    string[] stAll = b1.Split(new string[] { ",{" }, StringSplitOptions.None);
                    for (int i = 1; i < stAll.Length; i++)
                    {
                        DataRow dr = dt.NewRow();

                        if (i - 1 == 0)
                        {
                            DataRow dr1 = dt.NewRow();

                            string[] b0123 = Regex.Split(stAll[0], @",""", RegexOptions.IgnoreCase);
                            string MfGjc = ConvertHelper.GetString(b0123[0].Substring(8));
                            int YzsScTimes = ConvertHelper.GetInteger(b0123[1].Substring(4));
                            int YzsSsTimes = ConvertHelper.GetInteger(b0123[2].Substring(4));
                            string YzsTqM = ConvertHelper.GetString(b0123[3].Substring(4));
                            int YzsPxmTq = ConvertHelper.GetInteger(b0123[4].Substring(4));
                            string YzsJxl = ConvertHelper.GetString(b0123[5].Substring(4));
                            string YzsSsl = ConvertHelper.GetString(b0123[6].Substring(4));
                            string YzsBbc = ConvertHelper.GetString(b0123[8].Substring(6));
                            string YzsBbzhl = ConvertHelper.GetString(b0123[9].Substring(4));
                            string YzsBCptc = ConvertHelper.GetString(b0123[10].Substring(4));

                            dr1["Yzs_ID"] = 1;
                            MfGjc = MfGjc.Substring(1);
                            MfGjc = MfGjc.Substring(0, MfGjc.Length - 1);
                            dr1["Yzs_GJC"] = MfGjc;
                            dr1["Yzs_SsTimes"] = YzsSsTimes;
                            YzsBbc = YzsBbc.Substring(0, YzsBbc.Length - 2);
                            dr1["Yzs_BBCounts"] = ConvertHelper.GetString(YzsBbc);
                            dr1["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(YzsBbzhl) * 100), 2).ToString() + "%";
                            YzsBCptc = YzsBCptc.Substring(0, YzsBCptc.Length - 1);
                            dr1["Yzs_ZTC"] = Math.Round(ConvertHelper.GetDecimal(YzsBCptc), 2);
                            dt.Rows.Add(dr1);
                        }

                        string[] aa3 = Regex.Split(stAll[i], @",""", RegexOptions.IgnoreCase);

                        YzsMfXh = i;

                        if (i == stAll.Length - 1)
                        {
                            string MfGjc = ConvertHelper.GetString(aa3[0].Substring(5));
                            int YzsScTimes = ConvertHelper.GetInteger(aa3[1].Substring(4));
                            int YzsSsTimes = ConvertHelper.GetInteger(aa3[2].Substring(4));
                            string YzsTqM = ConvertHelper.GetString(aa3[3].Substring(4));
                            int YzsPxmTq = ConvertHelper.GetInteger(aa3[4].Substring(4));
                            string YzsJxl = ConvertHelper.GetString(aa3[5].Substring(4));
                            string YzsSsl = ConvertHelper.GetString(aa3[6].Substring(4));
                            string YzsBbc = ConvertHelper.GetString(aa3[8].Substring(6));
                            string YzsBbzhl = ConvertHelper.GetString(aa3[9].Substring(4));
                            string YzsBCptc = ConvertHelper.GetString(aa3[10].Substring(4));

                            dr["Yzs_ID"] = i + 1;
                            MfGjc = MfGjc.Substring(1);
                            MfGjc = MfGjc.Substring(0, MfGjc.Length - 1);
                            dr["Yzs_GJC"] = MfGjc;
                            dr["Yzs_SsTimes"] = YzsSsTimes;
                            YzsBbc = YzsBbc.Substring(0, YzsBbc.Length - 2);
                            dr["Yzs_BBCounts"] = ConvertHelper.GetString(YzsBbc);
                            dr["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(YzsBbzhl) * 100), 2).ToString() + "%";
                            YzsBCptc = YzsBCptc.Substring(0, YzsBCptc.Length - 3);
                            dr["Yzs_ZTC"] = Math.Round(ConvertHelper.GetDecimal(YzsBCptc), 2);
                        }
                        else
                        {
                            string MfGjc = ConvertHelper.GetString(aa3[0].Substring(5));
                            int YzsScTimes = ConvertHelper.GetInteger(aa3[1].Substring(4));
                            int YzsSsTimes = ConvertHelper.GetInteger(aa3[2].Substring(4));
                            string YzsTqM = ConvertHelper.GetString(aa3[3].Substring(4));
                            int YzsPxmTq = ConvertHelper.GetInteger(aa3[4].Substring(4));
                            string YzsJxl = ConvertHelper.GetString(aa3[5].Substring(4));
                            string YzsSsl = ConvertHelper.GetString(aa3[6].Substring(4));
                            string YzsBbc = ConvertHelper.GetString(aa3[8].Substring(6));
                            string YzsBbzhl = ConvertHelper.GetString(aa3[9].Substring(4));
                            string YzsBCptc = ConvertHelper.GetString(aa3[10].Substring(4));

                            dr["Yzs_ID"] = i + 1;
                            MfGjc = MfGjc.Substring(1);
                            MfGjc = MfGjc.Substring(0, MfGjc.Length - 1);
                            dr["Yzs_GJC"] = MfGjc;
                            dr["Yzs_SsTimes"] = YzsSsTimes;
                            YzsBbc = YzsBbc.Substring(0, YzsBbc.Length - 2);
                            dr["Yzs_BBCounts"] = ConvertHelper.GetString(YzsBbc);
                            dr["Yzs_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(YzsBbzhl) * 100), 2).ToString() + "%";
                            YzsBCptc = YzsBCptc.Substring(0, YzsBCptc.Length - 1);
                            dr["Yzs_ZTC"] = Math.Round(ConvertHelper.GetDecimal(YzsBCptc), 2);
                        }
                        dt.Rows.Add(dr);
                    }

                }
                catch
                {

                }
            }


            // cktf is the checkbox state passed as bool.ToString text, so only "True" matches.
            // YzsMf runs on this worker thread, before the grid is bound.
            if (cktf.ToString() == "True")
            {
                YzsMf(dt);
            }

            // The grid and button belong to the UI thread, so binding and YzsEnd go through
            // Invoke. When this method runs on the UI thread itself, neither happens. A binding
            // failure is swallowed so the button is still reset.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new MyYzsTaoCiData(this.YzsDataBind), new object[] { dt });
                }
                catch
                {

                }

            }

            if (this.InvokeRequired)
            {
                this.Invoke(new MySetEnd(this.YzsEnd));
            }
        }

        public void YzsZtc()
        {
            #region 获取出价
            string strxmlZtc = "";
            string strZtcAll = "";
            string Yzs_GJC = ConvertHelper.GetString(txtYzsGjc.Text.Trim());
            // The request carries the token and campaign ID held in PubData, together with
            // loginweb's cookies.
            string URL1 = "http://subway.simba.taobao.com/bidword/recommendRelative.htm?token=" + PELDEREN.PubData.TaobaoToken + "&campaignId=" + PELDEREN.PubData.TaobaoCampId;
            // The keyword is converted with UrlToHex before it goes into the form body.
            Yzs_GJC = PELDEREN.PubData.UrlToHex(Yzs_GJC);

            WebAgent.HttpWebAgent wa = new WebAgent.HttpWebAgent();
            wa.Method = "POST";
            wa.Cookie = Form1.FullWebBrowserCookie.GetCookieInternal(loginweb.Url, true);
            wa.Url = URL1;
            string PostDataTaoci = "";
            PostDataTaoci += "query.queryType=1";
            PostDataTaoci += "&query.catId=0";
            PostDataTaoci += "&query.title=0";
            PostDataTaoci += "&query.catId=0";
            PostDataTaoci += "&query.catId=0";
            PostDataTaoci += "&query.adGroupProperties=";
            PostDataTaoci += "&pageInfo.orderBy=3";
            PostDataTaoci += "&query.keyWord=" + Yzs_GJC;
            PostDataTaoci += "&query.adGroupTitle=";
            wa.PostData = PostDataTaoci;
            byte[] response = null;
            try
            {
                response = wa.UploadData();
            }
            catch
            {
            }

            // A failed or empty response adds no rows, and YzsEnd still runs.
            if (response != null)
            {
                strZtcAll = Encoding.UTF8.GetString(response);
            }
            if (strZtcAll != "")
            {
                // Both bracket pairs are removed wherever they occur, and the rest is cut at
                // "],[", one piece per record. Each piece goes to GetZtc on the UI thread.
                strZtcAll = strZtcAll.Replace("[[", "");
                strZtcAll = strZtcAll.Replace("]]", "");
                for (int i = 0; i < strZtcAll.Split(new string[] { "],[" }, StringSplitOptions.None).Length; i++)
                {
                    strxmlZtc = strZtcAll.Split(new string[] { "],[" }, StringSplitOptions.None)[i];
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MySetGetZtc(this.GetZtc), new object[] { strxmlZtc });
                    }
                }
            }
            #endregion
            if (this.InvokeRequired)
            {
                this.Invoke(new MySetEnd(this.YzsEnd));
            }
        }

        /// <summary>
        /// 获取出价
        /// </summary>
        public void GetZtc(string tmp)
        {
            // All double quotes are dropped and the record is cut at commas. A record with fewer
            // than two fields, such as an empty reply's "[]", adds no row, and a comma inside a
            // field shifts the values. For example, "shoe","1.25" gives cells "shoe" and "1.25".
            tmp = tmp.Replace("\"", "");
            string[] hl1 = tmp.Split(new string[] { "," }, StringSplitOptions.None);
            if (hl1.Length < 2) return;

            // This writes to yzs_Data, which btnYzsCx_Click points at dvYzs, and must run on the
            // UI thread. Cell 0 gets the index Add returned.
            int dr = yzs_Data.Rows.Add();
            yzs_Data.Rows[dr].Cells[0].Value = dr.ToString();
            yzs_Data.Rows[dr].Cells[1].Value = hl1[0];
            yzs_Data.Rows[dr].Cells[2].Value = hl1[1];
        }
    }
}
