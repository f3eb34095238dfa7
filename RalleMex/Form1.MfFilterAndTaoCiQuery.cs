using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Telerik.WinControls.UI;
using YingLuo.Common;
using System.Net;
using System.Data;
using System.Threading;
namespace RalleMex
{
    public partial class Form1 : Telerik.WinControls.UI.RadForm
    {


        #region 魔方查询

        /// <summary>
        /// 添加改变魔方关键词稀缺程度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSxMf_Click(object sender, EventArgs e)
        {
            // This maps the chosen measure to a grid column index; any other text keeps column 0.
            int xuhao = 0;
            string combobox = comboBox3.Text;
            if (combobox == "搜索量")
            {
                xuhao = 3;
            }
            if (combobox == "直通车")
            {
                xuhao = 9;
            }

            if (combobox == "转化率")
            {
                xuhao = 8;
            }
            double Zxz = 0;
            double ZDz = 0;
            double JdJto = -1;
            if (txt3.Text.Trim() != "")
            {
               Zxz = ConvertHelper.GetDouble(txt3.Text.Trim());
            }
            if (txt4.Text.Trim() != "")
            {
               ZDz = ConvertHelper.GetDouble(txt4.Text.Trim());
            }
            // A minimum above the maximum switches to an open-ended filter. For example, a minimum
            // of 50 with the maximum left empty (0) keeps every value of 50 or more.
            if (Zxz > ZDz)
            {
                JdJto = Zxz;
            }

            DataTable newDt = new DataTable();
            newDt.Columns.Add("Mf_ID", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_GJC", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_SsRs", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_SsCs", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_DjTimes", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_SCDJTimes", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_Djl", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_Cjs", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_ZHL", Type.GetType("System.String"));
            newDt.Columns.Add("Mf_ZTC", Type.GetType("System.String"));
            // Only Mf_Jq is numeric, so only it sorts by value; the other columns sort as text.
            newDt.Columns.Add("Mf_Jq", Type.GetType("System.Double"));

            if (JdJto >= 0)
            {
                int xuhaojianshu = 0;
                for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                {
                    // "%" is stripped so percentage cells compare as plain numbers, so "3.25%"
                    // becomes 3.25.
                    double Ssl = ConvertHelper.GetDouble(dvMofang.Rows[i].Cells[xuhao].Value.ToString().Replace("%", ""));
                    if (Ssl >= JdJto)
                    {
                        xuhaojianshu = xuhaojianshu + 1;
                        DataRow newRow = newDt.NewRow();
                        // Ids are renumbered from 1 over the kept rows only.
                        newRow["Mf_ID"] = xuhaojianshu.ToString();
                        newRow["Mf_GJC"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfGjc"].Value);
                        newRow["Mf_SsRs"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfRs"].Value);
                        newRow["Mf_SsCs"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScs"].Value);
                        newRow["Mf_DjTimes"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjcs"].Value);
                        newRow["Mf_SCDJTimes"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScdj"].Value);
                        newRow["Mf_Djl"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjl"].Value);
                        newRow["Mf_Cjs"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfCj"].Value);
                        newRow["Mf_ZHL"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZhl"].Value);
                        newRow["Mf_ZTC"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZtc"].Value);
                        newRow["Mf_Jq"] = ConvertHelper.GetDouble(dvMofang.Rows[i].Cells["Mf_Jq"].Value);
                        newDt.Rows.Add(newRow);
                    }
                }
            }
            else
            {
                int xuhaojianshu = 0;
                for (int i = 0; i < dvMofang.Rows.Count - 1; i++)
                {
                    double Ssl = ConvertHelper.GetDouble(dvMofang.Rows[i].Cells[xuhao].Value.ToString().Replace("%", ""));
                    // Both bounds are inclusive. With both boxes empty, only rows whose value is 0
                    // are kept.
                    if ((Ssl >= Zxz) && (Ssl <= ZDz))
                    {
                        xuhaojianshu = xuhaojianshu + 1;
                        DataRow newRow = newDt.NewRow();
                        newRow["Mf_ID"] = xuhaojianshu.ToString();
                        newRow["Mf_GJC"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfGjc"].Value);
                        newRow["Mf_SsRs"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfRs"].Value);
                        newRow["Mf_SsCs"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScs"].Value);
                        newRow["Mf_DjTimes"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjcs"].Value);
                        newRow["Mf_SCDJTimes"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfScdj"].Value);
                        newRow["Mf_Djl"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfDjl"].Value);
                        newRow["Mf_Cjs"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfCj"].Value);
                        newRow["Mf_ZHL"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZhl"].Value);
                        newRow["Mf_ZTC"] = ConvertHelper.GetString(dvMofang.Rows[i].Cells["mfZtc"].Value);
                        newRow["Mf_Jq"] = ConvertHelper.GetDouble(dvMofang.Rows[i].Cells["Mf_Jq"].Value);
                        newDt.Rows.Add(newRow);
                    }
                }             
            }

            // Rebinding replaces the grid's rows, so the next filter runs over this result and
            // filters stack until new data is loaded.
            dvMofang.DataSource = newDt;
        }

        /// <summary>
        /// Both checkbox events set every row's mfQx cell to the text "True" or "False", matching
        /// the checkbox.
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

            if (ckMfQx.Checked == false)
            {
                for (int i = 0; i < dvMofang.Rows.Count; i++)
                {
                    dvMofang.Rows[i].Cells["mfQx"].Value = "False";
                }
            }

        }

        private void ckMfQx_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            if (ckMfQx.Checked == true)
            {
                for (int i = 0; i < dvMofang.Rows.Count; i++)
                {
                    dvMofang.Rows[i].Cells["mfQx"].Value = "True";
                }
            }

            if (ckMfQx.Checked == false)
            {
                for (int i = 0; i < dvMofang.Rows.Count; i++)
                {
                    dvMofang.Rows[i].Cells["mfQx"].Value = "False";
                }
            }   
        }

        private void comboBox3_TextChanged(object sender, EventArgs e)
        {
            // The bounds are cleared when the measure changes, since they were typed for the
            // previous column.
            txt3.Text = "";
            txt4.Text = "";
        }

        private void btnMfQk_Click(object sender, EventArgs e)
        {
            dvMofang.DataSource = null;
        }

        #endregion
        /// <summary>
        /// 魔方搜索词排行着色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dvMofang_CellFormatting(object sender, CellFormattingEventArgs e)
        {
            // Column index 10 is shown in red. Every cell gets the same font on each formatting
            // pass.
            if (e.CellElement.ColumnIndex.ToString() == "10")
            {
                e.CellElement.ForeColor = System.Drawing.Color.Red;
            }

            e.CellElement.Font = cellFont;
        }

        private void TaoCiOnError(string msg)
        {
        }

        private delegate void DelegateTaoCiCompleteThread();
        /// <summary>
        /// 完成淘词查询委托事件
        /// </summary>
        private void CompleteTaoCiThread()
        {
            TaoCi_Run_Complete();
        }

        public void TaoCi_Run_Complete()
        {
            btnCx.Text = "查  询";
        }


        private delegate void MySetTaoCiData(DataTable dt);
        private void TaoCiDataBind(DataTable dt)
        {
            // This ranks all keywords by bid, highest first. rows[i][0] is Goods_ID, so JqXh is
            // the bid rank (1 = highest) and JqZtcXh is the keyword's position in the response.
            TcPxJl = 0;
            DataRow[] rows = dt.Select("1=1", "Goods_ZTC DESC");
            DataTable dtJqZtc = new DataTable();
            dtJqZtc.Columns.Add("JqXh", Type.GetType("System.Int32"));
            dtJqZtc.Columns.Add("JqZtcXh", Type.GetType("System.Int32"));
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow newRow = dtJqZtc.NewRow();
                newRow["JqXh"] = i + 1;
                newRow["JqZtcXh"] = ConvertHelper.GetInteger(rows[i][0]);
                dtJqZtc.Rows.Add(newRow);
            }
            // Goods_Jq is the bid rank minus the response position. For example, the 5th keyword
            // with the 2nd highest bid gets 2 - 5 = -3. Both ids are compared as strings. Each row
            // scans the whole rank table, so the cost grows with the square of the row count.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                string jqZtcXh = ConvertHelper.GetString(dt.Rows[j]["Goods_ID"]);

                for (int k = 0; k < dtJqZtc.Rows.Count; k++)
                {
                    if (jqZtcXh == ConvertHelper.GetString(dtJqZtc.Rows[k]["JqZtcXh"]))
                    {
                        if (dt.Rows[j]["Goods_ZTC"].ToString() == "0")
                        {
                            if (TcPxJl == 0)
                            {
                                TcPxJl = ConvertHelper.GetInteger(dtJqZtc.Rows[k]["JqXh"]);
                            }
                            dt.Rows[j]["Goods_Jq"] = ConvertHelper.GetDouble(TcPxJl - ConvertHelper.GetInteger(dt.Rows[j]["Goods_ID"]));
                        }
                        else
                        {
                            dt.Rows[j]["Goods_Jq"] = ConvertHelper.GetDouble(ConvertHelper.GetInteger(dtJqZtc.Rows[k]["JqXh"]) - ConvertHelper.GetInteger(dt.Rows[j]["Goods_ID"]));
                        }
                        
                      
                    }
                }
            }

            // This binds the grid, so it must run on the UI thread; TaoCiThread reaches it through
            // Invoke.
            dtTaoCi.DataSource = dt;
            SetGridViewColor();
        }

        #region 浏览器淘词

        private void btnCx_Click(object sender, EventArgs e)
        {
            string juzi = txtGjc.Text.Trim();
            string time = ComTaoci.Text.Trim();

            if (juzi == "")
            {

            }
            else
            {
                // The button text doubles as the running flag. While it reads "停 止" a query is in
                // progress and further clicks do nothing; TaoCi_Run_Complete sets it back.
                if (btnCx.Text != "停 止")
                {
                    btnCx.Text = "停 止";
               
                    try
                    {
                        Thread threadTaoCi = new Thread(TaoCiThread);
                        threadTaoCi.IsBackground = true;
                        // Only the time range text is passed in; the keyword is read again inside
                        // the thread.
                        threadTaoCi.Start(time);
                    }
                     catch
                     {

                     }


                }
                else
                {
                }
            }
        }


        private void TaoCiThread(object times)
        {
            // The keyword box belongs to the UI thread, so it is read there.
            string juzi = (string)Invoke(new Func<string>(() => txtGjc.Text.Trim()));
            string cjrq = "";
            string url = "";

            // An empty or "昨天" choice queries yesterday alone. "最近7天" spans from seven days ago to
            // yesterday. Any other text, or an MfDLType other than "p" or "s", leaves url empty.
            if (ConvertHelper.GetString(times) == "" || ConvertHelper.GetString(times) == "昨天")
            {
                cjrq = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                if (MfDLType == "p")
                {
                    // The keyword is concatenated into the path as typed, without escaping.
                    url = "http://mofang.taobao.com/p/proxy/query/1128/r1:" + cjrq + "/r2:" + cjrq + "/f0:" + cjrq + "/tfix:200/tid:1/dfix:1/query:" + juzi + "?31278-254597-376153";
                }
                if (MfDLType == "s")
                {
                    url = "http://mofang.taobao.com/s/proxy/query/1128/r1:" + cjrq + "/r2:" + cjrq + "/f0:" + cjrq + "/tfix:200/tid:1/dfix:1/query:" + juzi + "?31278-254597-376153";
                }
            }
            if (ConvertHelper.GetString(times) == "最近7天")
            {
                string star = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                string end1 = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                if (MfDLType == "p")
                {
                    url = "http://mofang.taobao.com/p/proxy/query/1128/r1:" + star + "/r2:" + end1 + "/f0:" + end1 + "/tfix:200/tid:1/dfix:1/query:" + juzi + "?31278-254597-376153";
                }
                if (MfDLType == "s")
                {
                    url = "http://mofang.taobao.com/s/proxy/query/1128/r1:" + star + "/r2:" + end1 + "/f0:" + end1 + "/tfix:200/tid:1/dfix:1/query:" + juzi + "?31278-254597-376153";
                }
            }
            string strHtml = "";
            try
            {
                // This takes the cookies of the page currently loaded in webBrowser1, so the request
                // runs under the browser's logged-in session. The address is read on the UI thread.
                string cookies = Form1.FullWebBrowserCookie.GetCookieInternal(webBrowser1, true);
                strHtml = GetMfHtml(url, cookies, Encoding.UTF8);
                // An empty body is read as the account's edition lacking access to this query.
                if (strHtml == "")
                {
                    MessageBox.Show("一次性订购半年标准版的用户才能使用淘词功能，请确认您的帐号订购的是半年标准版或者专业版!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch
            {
                MessageBox.Show("页面与软件帐号不能同时登录!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Parsing runs even after a failed request. With strHtml empty, the split yields one
            // element, so an empty table is still bound and the button resets.
            try
            {

                string[] sArray = strHtml.Split(new string[] { ",{" }, StringSplitOptions.None);
                DataTable dt = new DataTable();
                dt.Columns.Add("Goods_ID", Type.GetType("System.String"));
                dt.Columns.Add("Goods_GJC", Type.GetType("System.String"));        //关键词
                dt.Columns.Add("Goods_SsTimes", Type.GetType("System.Int32"));      //搜索次数
                dt.Columns.Add("Goods_ZB", Type.GetType("System.String"));          //占比
                dt.Columns.Add("Goods_DjTimes", Type.GetType("System.Int32"));      //点击次数
                dt.Columns.Add("Goods_SCDJTimes", Type.GetType("System.String"));   //市场点击
                dt.Columns.Add("Goods_SSPeoples", Type.GetType("System.Int32"));    //搜索人数
                dt.Columns.Add("Goods_DJL", Type.GetType("System.String"));         //点击率
                dt.Columns.Add("Goods_BBCounts", Type.GetType("System.Int32"));     //宝贝数
                dt.Columns.Add("Goods_ZHL", Type.GetType("System.String"));         //转化率
                dt.Columns.Add("Goods_ZTC", Type.GetType("System.Decimal"));        //直通车
                dt.Columns.Add("Goods_Jq", Type.GetType("System.Double"));
                // Records are split on ",{", so sArray[0] holds the first record and sArray[i] the
                // (i+1)th. Goods_ID is the 1-based position in response order, which TaoCiDataBind
                // later compares with the bid rank.
                for (int i = 1; i < sArray.Length; i++)
                {
                    DataRow newRow = dt.NewRow();
                    // The first record is added here, just before the second, so rows stay in
                    // response order. Rows are only built when the response holds at least two
                    // records.
                    if (i - 1 == 0)
                    {
                        DataRow newRow1 = dt.NewRow();
                        // Fields are split on `,"` and each value is cut at a fixed offset past
                        // its key. Field order and key lengths must therefore stay as the service
                        // sends them. a[7] is not read.
                        string[] a1 = Regex.Split(sArray[0], ",\"", RegexOptions.IgnoreCase);
                        // The first chunk still carries the text before the first record, so its
                        // keyword starts at offset 8 instead of 5.
                        string guanjianc = ConvertHelper.GetString(a1[0].Substring(8));
                        int sspeoples = ConvertHelper.GetInteger(a1[1].Substring(4));
                        int sstimes = ConvertHelper.GetInteger(a1[2].Substring(4));
                        string zb = ConvertHelper.GetString(a1[3].Substring(4));
                        int djtimes = ConvertHelper.GetInteger(a1[4].Substring(4));
                        string alldjtimes = ConvertHelper.GetString(a1[5].Substring(4));
                        string djl = ConvertHelper.GetString(a1[6].Substring(4));
                        string bbc = ConvertHelper.GetString(a1[8].Substring(6));
                        string zhl = ConvertHelper.GetString(a1[9].Substring(4));
                        string longp = ConvertHelper.GetString(a1[10].Substring(4));
                        newRow1["Goods_ID"] = 1;
                        guanjianc = guanjianc.Substring(1);
                        guanjianc = guanjianc.Substring(0, guanjianc.Length - 1);
                        newRow1["Goods_GJC"] = guanjianc;
                        newRow1["Goods_SsTimes"] = sstimes;
                        // Ratios arrive as fractions and are shown as rounded percentages, so
                        // 0.03456 becomes "3.46%".
                        newRow1["Goods_ZB"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(zb) * 100), 2) + "%";
                        newRow1["Goods_DjTimes"] = djtimes;
                        newRow1["Goods_SCDJTimes"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(alldjtimes) * 100), 2) + "%";
                        newRow1["Goods_SSPeoples"] = sspeoples;
                        newRow1["Goods_DJL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(djl) * 100), 2) + "%";
                        // The item count is followed by two trailing characters, which are dropped
                        // before parsing.
                        bbc = bbc.Substring(0, bbc.Length - 2);
                        newRow1["Goods_BBCounts"] = ConvertHelper.GetInteger(bbc);
                        newRow1["Goods_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(zhl) * 100), 2) + "%";
                        // The bid value ends with one closing character in every record except the
                        // last.
                        longp = longp.Substring(0, longp.Length - 1);
                        // This is kept as a rounded Decimal so the "Goods_ZTC DESC" sort in
                        // TaoCiDataBind is numeric, not textual.
                        newRow1["Goods_ZTC"] = Math.Round(ConvertHelper.GetDecimal(longp), 2);
                        dt.Rows.Add(newRow1);
                    }

                    string[] a = Regex.Split(sArray[i], ",\"", RegexOptions.IgnoreCase);

                    if (i == sArray.Length - 1)
                    {

                        string guanjianc = ConvertHelper.GetString(a[0].Substring(5));
                        int sspeoples = ConvertHelper.GetInteger(a[1].Substring(4));
                        int sstimes = ConvertHelper.GetInteger(a[2].Substring(4));
                        string zb = ConvertHelper.GetString(a[3].Substring(4));
                        int djtimes = ConvertHelper.GetInteger(a[4].Substring(4));
                        string alldjtimes = ConvertHelper.GetString(a[5].Substring(4));
                        string djl = ConvertHelper.GetString(a[6].Substring(4));
                        string bbc = ConvertHelper.GetString(a[8].Substring(6));
                        string zhl = ConvertHelper.GetString(a[9].Substring(4));
                        string longp = ConvertHelper.GetString(a[10].Substring(4));
                        newRow["Goods_ID"] = (i + 1).ToString();
                        guanjianc = guanjianc.Substring(1);
                        guanjianc = guanjianc.Substring(0, guanjianc.Length - 1);
                        newRow["Goods_GJC"] = guanjianc;
                        newRow["Goods_SsTimes"] = sstimes;
                        newRow["Goods_ZB"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(zb) * 100), 2) + "%";
                        newRow["Goods_DjTimes"] = djtimes;
                        newRow["Goods_SCDJTimes"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(alldjtimes) * 100), 2) + "%";
                        newRow["Goods_SSPeoples"] = sspeoples;
                        newRow["Goods_DJL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(djl) * 100), 2) + "%";
                        bbc = bbc.Substring(0, bbc.Length - 2);
                        newRow["Goods_BBCounts"] = ConvertHelper.GetInteger(bbc);
                        newRow["Goods_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(zhl) * 100), 2) + "%";
                        // The last record also carries the characters that close the whole
                        // response, so three are dropped instead of one.
                        longp = longp.Substring(0, longp.Length - 3);
                        newRow["Goods_ZTC"] = Math.Round(ConvertHelper.GetDecimal(longp), 2);
                    }
                    else
                    {
                        string guanjianc = ConvertHelper.GetString(a[0].Substring(5));
                        int sspeoples = ConvertHelper.GetInteger(a[1].Substring(4));
                        int sstimes = ConvertHelper.GetInteger(a[2].Substring(4));
                        string zb = ConvertHelper.GetString(a[3].Substring(4));
                        int djtimes = ConvertHelper.GetInteger(a[4].Substring(4));
                        string alldjtimes = ConvertHelper.GetString(a[5].Substring(4));
                        string djl = ConvertHelper.GetString(a[6].Substring(4));
                        string bbc = ConvertHelper.GetString(a[8].Substring(6));
                        string zhl = ConvertHelper.GetString(a[9].Substring(4));
                        string longp = ConvertHelper.GetString(a[10].Substring(4));
                        newRow["Goods_ID"] = (i + 1).ToString();
                        guanjianc = guanjianc.Substring(1);
                        guanjianc = guanjianc.Substring(0, guanjianc.Length - 1);
                        newRow["Goods_GJC"] = guanjianc;
                        newRow["Goods_SsTimes"] = sstimes;
                        newRow["Goods_ZB"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(zb) * 100), 2) + "%";
                        newRow["Goods_DjTimes"] = djtimes;
                        newRow["Goods_SCDJTimes"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(alldjtimes) * 100), 2) + "%";
                        newRow["Goods_SSPeoples"] = sspeoples;
                        newRow["Goods_DJL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(djl) * 100), 2) + "%";
                        bbc = bbc.Substring(0, bbc.Length - 2);
                        newRow["Goods_BBCounts"] = ConvertHelper.GetInteger(bbc);
                        newRow["Goods_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(zhl) * 100), 2) + "%";
                        longp = longp.Substring(0, longp.Length - 1);
                        newRow["Goods_ZTC"] = Math.Round(ConvertHelper.GetDecimal(longp), 2);
                    }

                    dt.Rows.Add(newRow);
                }
                // The worker is a background thread, so InvokeRequired is true here. Binding is
                // queued before the completion call, so the button resets only after the grid is
                // filled. A failure while binding is swallowed, and the button still resets.
                if (this.InvokeRequired)
                {
                    try
                    {
                        Invoke(new MySetTaoCiData(TaoCiDataBind), dt);
                    }
                    catch
                    {

                    }
                }
                if (this.InvokeRequired)
                {
                    Invoke(new DelegateTaoCiCompleteThread(CompleteTaoCiThread));
                }
            }
            catch (Exception eor)
            {
                MessageBox.Show(eor.ToString());
                Invoke(new DelegateTaoCiCompleteThread(CompleteTaoCiThread));
            }

        }

        #endregion

        private string getHtml(string Url)
        {
            string strHtml = "";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "GET";
            request.KeepAlive = false;
            // This uses a 1.5 second timeout. The body is decoded with the system's default ANSI
            // code page, unlike GetHtml, which uses UTF-8.
            request.Timeout = 1500;
            request.Headers.Set("Pragma", "no-cache");
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream stream = response.GetResponseStream();
            StreamReader reader = new StreamReader(stream, Encoding.Default);
            try
            {
                strHtml = reader.ReadToEnd();
            }
            finally
            {
                reader.Close();
                stream.Close();
                response.Close();
            }
            return strHtml;
        }

        /// <summary>
        /// An empty or null url returns "" without a request. Each call sets the process-wide
        /// connection limit to 100, and requests time out after 30 seconds.
        /// </summary>
        public static string GetHtml(string url, bool AddCookies, string cookies)
        {
            string strHtml = "";
            if (!string.IsNullOrEmpty(url))
            {
                ServicePointManager.DefaultConnectionLimit = 100;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.KeepAlive = false;
                request.Timeout = 30000;
                request.Headers.Set("Pragma", "no-cache");
                if (AddCookies)
                {
                    // The raw cookie string is added as a header line, not through a
                    // CookieContainer.
                    request.Headers.Add("cookie:" + cookies.Trim());
                }
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                Encoding encoding = Encoding.GetEncoding("UTF-8");
                StreamReader reader = new StreamReader(stream, encoding);
                try
                {
                    strHtml = reader.ReadToEnd();
                }
                finally
                {
                    // Closing the response also closes its stream, when the read fails too.
                    response.Close();
                }
            }
            return strHtml;
        }

        public int TcPxJl = 0;
        public string MfDLType;

        private void dtTaoCi_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Index -1 is the header row, which has no "Change" cell to set.
            if (e.RowIndex == -1)
            {
                return;
            }
            DataGridView datagrid = (DataGridView)sender;
            // This marks the double-clicked row by setting its "Change" cell to "True".
            datagrid.Rows[e.RowIndex].Cells["Change"].Value = "True";
        }
    }
}
