/*
 * Windows Forms screen that fetches Taobao keyword statistics for a typed keyword, shows them in
 * the dtTaoCi grid and can save that grid as a CSV file. btnCx_Click starts TaoCiThread on a
 * background thread. The thread builds a date-ranged query URL from ComTaoci and MfDLType and
 * downloads it with webBrowser1's cookies. It then cuts the response text into rows by fixed
 * separators and character offsets. Results return to the UI thread through Invoke, first to
 * TaoCiDataBind and then to CompleteTaoCiThread. The caption of btnCx doubles as the "query
 * running" flag, and btnDc_Click exports whatever the grid holds.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Web;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using YingLuo.Common;

namespace GoodsSystem
{
    public partial class Form1 : skinLibrary.skinBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Selects the path segment of the query URL in TaoCiThread: "p" and "s" each produce a
        /// URL, and any other value leaves the path empty.
        /// </summary>
        public string MfDLType = "p";
        public string QjCid = "";
        /// <summary>
        /// Rank shared by rows whose Goods_ZTC reads "0"; TaoCiDataBind resets it to 0 on every
        /// bind and sets it from the first such row it matches.
        /// </summary>
        public int TcPxJl = 0;
        public int PxJl = 0;
        public DataGridView ybdtZTC = null;
        public Form1 SourceForm = null;
        public int MfPxJl = 0;
        private ArrayList list1 = new ArrayList();
        private ArrayList list2 = new ArrayList();
        private ArrayList list3 = new ArrayList();
        private ArrayList list4 = new ArrayList();
        private ArrayList listTotal = new ArrayList();
        private ArrayList listImport = new ArrayList();
        private ArrayList strkey = new ArrayList();
        /// <summary>
        /// Gets its "content" and "url" string columns in Form1_Load, not here.
        /// </summary>
        private DataTable dtKeyUrl = new DataTable();
        public DataGridView yzs_Data = null;
        public string QjGjc = "";
        public int btnCount = 0;
        public int YzsMfXh = 0;
        public int YzsPxJl = 0;

        #region 窗体初始化
        public Form1()
        {
            // InitializeComponent must run first, because every line below dereferences controls
            // it creates.
            InitializeComponent();
            paTaoCi.Visible = true;
            paWeb.Visible = true;
            datagvResult.Columns[0].Width = 50;
            paZTC.Visible = true;

        }

        #endregion

        #region 窗体初始化事件
        /// <summary>
        /// Runs once when the form loads, after the constructor, so the grids and combo boxes
        /// already exist.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //程序启动时进行程序版本检测
            CheckUpdate();
            //忽略JavaScript错误
            webBrowser3.ScriptErrorsSuppressed = true;
            loginMfWeb.ScriptErrorsSuppressed = true;
            loginweb.ScriptErrorsSuppressed = true;
            webBrowser1.ScriptErrorsSuppressed = true;
            webBrowser2.ScriptErrorsSuppressed = true;
            lbBbTs.Visible = false;

            // Sets the default choices of the combo boxes; comboBox1 starts on its second entry,
            // and each index must exist in the designer's item list or an exception is thrown.
            comboBox2.SelectedIndex = 0;
            comboBox3.SelectedIndex = 0;
            comboBox4.SelectedIndex = 0;
            comboBox5.SelectedIndex = 0;
            comboBox1.SelectedIndex = 1;
            cbMoFang.SelectedIndex = 0;
            taobaoCk.Checked = true;
            // The columns are added here only, so loading the form a second time on the same
            // instance would add duplicate column names and throw.
            dtKeyUrl.Columns.Add("content", typeof(String));
            dtKeyUrl.Columns.Add("url", typeof(String));

            // The three search-engine grids share the Taobao grid's double-click handler, and
            // three grids share the Baidu grid's row painting, so a change to either handler
            // affects all of them.
            dataGVbaidu.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(dataGvTaobao_CellMouseDoubleClick);
            dataGVSOso.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(dataGvTaobao_CellMouseDoubleClick);
            dataGVSouGou.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(dataGvTaobao_CellMouseDoubleClick);
            dataGvTaobao.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGVbaidu_RowPostPaint);
            dataGVSouGou.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGVbaidu_RowPostPaint);
            dataGVSOso.RowPostPaint += new DataGridViewRowPostPaintEventHandler(dataGVbaidu_RowPostPaint);
            dataGvTaobao.Columns[0].Width = 200;
            dataGVSouGou.Columns[0].Width = 200;
            dataGVSOso.Columns[0].Width = 200;
            dataGVbaidu.Columns[0].Width = 200;
            tbGjcSX.SelectedIndex = 0;
            setChecked(1);
            //初始化表格头颜色
            dtZTC.Columns[4].HeaderCell.Style.ForeColor = System.Drawing.Color.Blue;
            dvMofang.Columns[10].HeaderCell.Style.ForeColor = System.Drawing.Color.Blue;
            dvMofang.Columns[8].HeaderCell.Style.ForeColor = System.Drawing.Color.Red;
            dtTaoCi.Columns[9].HeaderCell.Style.ForeColor = System.Drawing.Color.Red;
            dvMofang.Columns[9].HeaderCell.Style.ForeColor = System.Drawing.Color.Red;
            dtTaoCi.Columns[10].HeaderCell.Style.ForeColor = System.Drawing.Color.Red;

            dtTaoCi.Columns[11].HeaderCell.Style.ForeColor = System.Drawing.Color.Blue;
            // Starts timer1 only after all the set-up above, so its handler sees a fully
            // initialised form.
            timer1.Start();
        }
        #endregion

        #region  url解码
        /// <summary>
        /// Returns the decoded text; a non-null encoding skips detection and is used as given.
        /// </summary>
        public static string MyUrlDeCode(string str, Encoding encoding)
        {
            // With no encoding given, it detects one by round trip. If decoding as UTF-8 and
            // encoding again reproduces the input, letter case aside, the input is taken as UTF-8;
            // otherwise GB2312 is assumed. For example, "%E4%B8%AD" survives the round trip, while
            // a pair such as "%D6%D0" is invalid UTF-8 and does not.
            if (encoding == null)
            {
                Encoding utf8 = Encoding.UTF8;
                // The input is upper-cased before decoding, and the comparison below ignores case,
                // so hex digits written in either case still match after the round trip.
                string temp1 = HttpUtility.UrlDecode(str.ToUpper(), utf8);
                string temp2 = HttpUtility.UrlEncode(temp1, utf8).ToUpper();
                if (string.Equals(str, temp2, StringComparison.OrdinalIgnoreCase))
                    encoding = Encoding.UTF8;
                else
                    encoding = Encoding.GetEncoding("gb2312");
            }
            return HttpUtility.UrlDecode(str, encoding);
        }
        #endregion

        #region 淘词相关功能
        private void TaoCiOnError(string msg)
        {
        }
        //线程完成时的记录
        private void CompleteTaoCiThread()
        {
            // Called only through Invoke from TaoCiThread, so it always runs on the UI thread.
            TaoCi_Run_Complete();
        }

        public void TaoCi_Run_Complete()
        {
            // Restoring this exact caption re-enables starting a query, because btnCx_Click
            // compares the caption with "停 止" to decide whether a thread is already running.
            btnCx.Text = "查  询";
        }
        //绑定数据
        /// <summary>
        /// Ranks every row by Goods_ZTC, highest first, and stores in Goods_Jq the rank minus the
        /// row's Goods_ID. This is how far the ad-price order moves a row from its listed position.
        /// For example, a row with Goods_ID 4 that has the highest ad price gets 1 - 4 = -3. It
        /// sets DataSource, so it must run on the UI thread; TaoCiThread reaches it through Invoke.
        /// </summary>
        private void TaoCiDataBind(DataTable dt)
        {
            TcPxJl = 0;
            // The "1=1" filter selects all rows; drs holds the rows in descending ad-price order,
            // and its position gives each row's rank.
            DataRow[] drs = dt.Select("1=1", "Goods_ZTC DESC");
            DataTable dtZtc = new DataTable();
            dtZtc.Columns.Add("JqXh", typeof(Int32));
            dtZtc.Columns.Add("JqZtcXh", typeof(Int32));
            for (int i = 0; i < drs.Length; i++)
            {
                DataRow dr = dtZtc.NewRow();
                dr["JqXh"] = i + 1;
                // Column 0 is Goods_ID, so JqZtcXh records which row holds rank i + 1, e.g. the
                // row with the highest Goods_ZTC gets JqXh 1.
                dr["JqZtcXh"] = ConvertHelper.GetInteger(drs[i][0]);
                dtZtc.Rows.Add(dr);
            }
            // For each row, a linear scan finds its rank entry by comparing IDs as strings, which
            // costs O(n²) for n rows.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string id = ConvertHelper.GetString(dt.Rows[i]["Goods_ID"]);
                for (int k = 0; k < dtZtc.Rows.Count; k++)
                { 
                if (id == ConvertHelper.GetString(dtZtc.Rows[k]["JqZtcXh"]))
                {
                    // All rows whose Goods_ZTC text is "0" reuse the rank of the first one met in
                    // table order. For example, if that rank is 5, a zero row with Goods_ID 7 gets
                    // 5 - 7 = -2.
                    if (dt.Rows[i]["Goods_ZTC"].ToString() == "0")
                    {
                        if (TcPxJl == 0)
                        {
                            TcPxJl = ConvertHelper.GetInteger(dtZtc.Rows[k]["JqXh"]);
                        }
                        dt.Rows[i]["Goods_Jq"] = ConvertHelper.GetDouble(TcPxJl - ConvertHelper.GetInteger(dt.Rows[i]["Goods_ID"]));
                    }
                    else
                    {
                dt.Rows[i]["Goods_Jq"] = ConvertHelper.GetDouble(ConvertHelper.GetInteger(dtZtc.Rows[k]["JqXh"]) - ConvertHelper.GetInteger(dt.Rows[i]["Goods_ID"]));
                    }
                }
                }
            }
            // Binding replaces the grid's previous DataSource with this table.
            dtTaoCi.DataSource = dt;
        }

        private void btnCx_Click(object sender, EventArgs e)
        {
            string txtgjc = txtGjc.Text.Trim();
            string times = ComTaoci.Text.Trim();
            // An empty keyword starts nothing and gives no message.
            if (txtgjc == "")
            { }
            else
            {
                // While the caption reads "停 止" a thread is running, and a further click does
                // nothing; the caption goes back only when TaoCiThread invokes
                // CompleteTaoCiThread.
                if (btnCx.Text != "停 止")
                {
                    btnCx.Text = "停 止";
                    try
                    {
                        Thread thread = new Thread(new ParameterizedThreadStart(TaoCiThread));
                        thread.IsBackground = true;
                        // Passes the ComTaoci text as the thread argument; background threads do
                        // not keep the process alive when the form closes.
                        thread.Start(times);
                    }
                    catch { }
                }
                else
                { }
            }
        }

        private void TaoCiThread(object times)
        {
            // Reads the keyword again, on the UI thread, rather than receiving it from
            // btnCx_Click.
            string txtgjc = (string)Invoke(new Func<string>(() => txtGjc.Text.Trim()));
            // An empty caption or "昨天" queries yesterday alone, with r1, r2 and f0 all set to that
            // date; "最近7天" spans seven days back to yesterday. Any other text leaves path empty.
            string su = "";
            string path = "";
            if (ConvertHelper.GetString(times) == "" || ConvertHelper.GetString(times) == "昨天")
            {
                su = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                if (MfDLType == "p")
                {
                    path = "http://mofang.taobao.com/p/proxy/query/1022/r1:" + su + "/r2:" + su + "/f0:" + su + "/tfix:200/tid:1/dfix:1/query:" + txtgjc + "?27648-254597-375314";
                }
                if (MfDLType == "s")
                {
                    path = "http://mofang.taobao.com/s/proxy/query/1022/r1:" + su + "/r2:" + su + "/f0:" + su + "/tfix:200/tid:1/dfix:1/query:" + txtgjc + "?27648-254597-375314";
                }
            }
            if (ConvertHelper.GetString(times) == "最近7天")
            {
                string r1 = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-7));
                string r2 = ConvertHelper.GetShortDateString(DateTime.Now.AddDays(-1));
                if (MfDLType == "p")
                {
                    path = "http://mofang.taobao.com/p/proxy/query/1022/r1:" + r1 + "/r2:" + r2 + "/f0:" + r2 + "/tfix:200/tid:1/dfix:1/query:" + txtgjc + "?27648-254597-375314";
                }
                if (MfDLType == "s")
                {
                    path = "http://mofang.taobao.com/s/proxy/query/1022/r1:" + r1 + "/r2:" + r2 + "/f0:" + r2 + "/tfix:200/tid:1/dfix:1/query:" + txtgjc + "?27648-254597-375314";
                }
            }
            string temhtml = "";

            try
            {
                // Sends webBrowser1's session cookies, so the request carries whatever login that
                // embedded browser holds.
                string strcookies = FullWebBrowserCookie.GetCookieInternal(webBrowser1,true);
                temhtml = ClassLibrary.HtmlHelper.GetHtml(path, true, strcookies);
                // An empty response is reported to the user, but execution continues, and parsing
                // an empty string yields an empty table that is still bound.
                if (temhtml == "")
                {
                    MessageBox.Show("一次性订购半年标准版的用户才能使用淘词功能，请确认您的帐号订购的是半年标准版或者专业版!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch
            {
                // MessageBox.Show from this worker thread blocks it until the user closes the box;
                // temhtml stays empty in that case.
                MessageBox.Show("页面与软件帐号不能同时登录!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            #region 操作List

            try
            {
                // Splitting on ",{" gives one segment per record; vals[0] also carries the text
                // before the first record, which is why it is cut at offset 8 instead of 5 below.
                string[] vals = temhtml.Split(new string[] { ",{" }, StringSplitOptions.None);
                DataTable dt = new DataTable();
                dt.Columns.Add("Goods_ID", typeof(String));
                dt.Columns.Add("Goods_GJC", typeof(String));
                dt.Columns.Add("Goods_SsTimes", typeof(Int32));
                dt.Columns.Add("Goods_ZB", typeof(Double));
                dt.Columns.Add("Goods_DjTimes", typeof(Int32));
                dt.Columns.Add("Goods_SCDJTimes", typeof(Double));
                dt.Columns.Add("Goods_SSPeoples", typeof(Int32));
                dt.Columns.Add("Goods_DJL", typeof(Double));
                dt.Columns.Add("Goods_BBCounts", typeof(Int32));
                dt.Columns.Add("Goods_ZHL", typeof(Double));
                dt.Columns.Add("Goods_ZTC", typeof(Decimal));
                dt.Columns.Add("Goods_Jq", typeof(Double));

                // The loop starts at 1, and vals[0] is parsed during the first pass, so a response
                // with no ",{" produces no rows at all.
                for (int i = 1; i < vals.Length; i++)
                {
                    DataRow dr = dt.NewRow();
                    if (i - 1 == 0)
                    {
                        DataRow dr1 = dt.NewRow();

                        string val = vals[0];
                        // Each record is split on ,\" into fields, and every field keeps its
                        // label, which the fixed Substring offsets cut off. Field 7 is never read.
                        string[] str = System.Text.RegularExpressions.Regex.Split(val, ",\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        // The keyword comes with a quote at each end; the two Substring calls
                        // below strip one character from each side.
                        string Goods_GJC = ConvertHelper.GetString(str[0].Substring(8));
                        int Goods_SSTimes = ConvertHelper.GetInteger(str[1].Substring(4));
                        int Goods_SSPeoples = ConvertHelper.GetInteger(str[2].Substring(4));
                        string Goods_ZB = ConvertHelper.GetString(str[3].Substring(4));
                        int Goods_DjTimes = ConvertHelper.GetInteger(str[4].Substring(4));
                        string Goods_SCDJTimes = ConvertHelper.GetString(str[5].Substring(4));
                        string Goods_DJL = ConvertHelper.GetString(str[6].Substring(4));
                        string Goods_BBCounts = ConvertHelper.GetString(str[8].Substring(6));
                        string Goods_ZHL = ConvertHelper.GetString(str[9].Substring(4));
                        string Goods_ZTC = ConvertHelper.GetString(str[10].Substring(4));

                        dr1["Goods_ID"] = 1;
                        Goods_GJC = Goods_GJC.Substring(1);
                        Goods_GJC = Goods_GJC.Substring(0, Goods_GJC.Length - 1);
                        dr1["Goods_GJC"] = Goods_GJC;
                        // The value parsed from field 2 is stored in Goods_SsTimes and the one
                        // from field 1 in Goods_SSPeoples.
                        dr1["Goods_SsTimes"] = Goods_SSPeoples;
                        // The share, click ratio, click rate and conversion values arrive as
                        // fractions and are shown as percentages, e.g. 0.1234 becomes 12.34.
                        dr1["Goods_ZB"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_ZB) * 100),2);
                        int Total_Searchtimes = Goods_SSTimes + Goods_SSPeoples;
                        dr1["Goods_DjTimes"] = Goods_DjTimes;
                        dr1["Goods_SCDJTimes"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_SCDJTimes)  * 100), 2);
                        dr1["Goods_SSPeoples"] = Goods_SSTimes;
                        dr1["Goods_DJL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_DJL) * 100), 2);
                        // The last two characters after the count are dropped before it is
                        // converted to an integer.
                        Goods_BBCounts = Goods_BBCounts.Substring(0, Goods_BBCounts.Length - 2);
                        dr1["Goods_BBCounts"] = ConvertHelper.GetInteger(Goods_BBCounts);
                        dr1["Goods_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_ZHL) * 100), 2);
                        Goods_ZTC = Goods_ZTC.Substring(0, Goods_ZTC.Length - 1);
                        dr1["Goods_ZTC"] = Math.Round(ConvertHelper.GetDecimal(Goods_ZTC), 2);
                        dt.Rows.Add(dr1);
                    }
                 // Records after the first get Goods_ID i + 1, continuing from the first record's
                 // ID of 1.
                 string[] values = System.Text.RegularExpressions.Regex.Split(vals[i], ",\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    // The final record also carries the closing characters of the whole response,
                    // so its ad price has three trailing characters cut instead of one.
                    if (i == vals.Length - 1)
                    {
                        string Goods_GJC = ConvertHelper.GetString(values[0].Substring(5));
                        int Goods_SSTimes = ConvertHelper.GetInteger(values[1].Substring(4));
                        int Goods_SSPeoples = ConvertHelper.GetInteger(values[2].Substring(4));
                        string Goods_ZB = ConvertHelper.GetString(values[3].Substring(4));
                        int Goods_DjTimes = ConvertHelper.GetInteger(values[4].Substring(4));
                        string Goods_SCDJTimes = ConvertHelper.GetString(values[5].Substring(4));
                        string Goods_DJL = ConvertHelper.GetString(values[6].Substring(4));
                        string Goods_BBCounts = ConvertHelper.GetString(values[8].Substring(6));
                        string Goods_ZHL = ConvertHelper.GetString(values[9].Substring(4));
                        string Goods_ZTC = ConvertHelper.GetString(values[10].Substring(4));

                        dr["Goods_ID"] = (i + 1).ToString();
                        Goods_GJC = Goods_GJC.Substring(1);
                        Goods_GJC = Goods_GJC.Substring(0, Goods_GJC.Length - 1);
                        dr["Goods_GJC"] = Goods_GJC;
                        dr["Goods_SsTimes"] = Goods_SSPeoples;
                        dr["Goods_ZB"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_ZB) * 100), 2);
                        int Total_Searchtimes = Goods_SSTimes + Goods_SSPeoples;
                        dr["Goods_DjTimes"] = Goods_DjTimes;
                        dr["Goods_SCDJTimes"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_SCDJTimes) * 100), 2);
                        dr["Goods_SSPeoples"] = Goods_SSTimes;
                        dr["Goods_DJL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_DJL) * 100), 2);
                        Goods_BBCounts = Goods_BBCounts.Substring(0, Goods_BBCounts.Length - 2);
                        dr["Goods_BBCounts"] = ConvertHelper.GetInteger(Goods_BBCounts);
                        dr["Goods_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_ZHL) * 100), 2);
                      
                        Goods_ZTC = Goods_ZTC.Substring(0, Goods_ZTC.Length - 3);
                        dr["Goods_ZTC"] = Math.Round(ConvertHelper.GetDecimal(Goods_ZTC), 2);
                    
                     }
                    else
                    {
                        string Goods_GJC = ConvertHelper.GetString(values[0].Substring(5));
                        int Goods_SSTimes = ConvertHelper.GetInteger(values[1].Substring(4));
                        int Goods_SSPeoples = ConvertHelper.GetInteger(values[2].Substring(4));
                        string Goods_ZB = ConvertHelper.GetString(values[3].Substring(4));
                        int Goods_DjTimes = ConvertHelper.GetInteger(values[4].Substring(4));
                        string Goods_SCDJTimes = ConvertHelper.GetString(values[5].Substring(4));
                        string Goods_DJL = ConvertHelper.GetString(values[6].Substring(4));
                        string Goods_BBCounts = ConvertHelper.GetString(values[8].Substring(6));
                        string Goods_ZHL = ConvertHelper.GetString(values[9].Substring(4));
                        string Goods_ZTC = ConvertHelper.GetString(values[10].Substring(4));

                        dr["Goods_ID"] = (i + 1).ToString();
                        Goods_GJC = Goods_GJC.Substring(1);
                        Goods_GJC = Goods_GJC.Substring(0, Goods_GJC.Length - 1);
                        dr["Goods_GJC"] = Goods_GJC;
                        dr["Goods_SsTimes"] = Goods_SSPeoples;
                        dr["Goods_ZB"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_ZB) * 100), 2);
                        int Total_Searchtimes = Goods_SSTimes + Goods_SSPeoples;
                        dr["Goods_DjTimes"] = Goods_DjTimes;
                        dr["Goods_SCDJTimes"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_SCDJTimes) * 100), 2);
                        dr["Goods_SSPeoples"] = Goods_SSTimes;
                        dr["Goods_DJL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_DJL) * 100), 2);
                        Goods_BBCounts = Goods_BBCounts.Substring(0, Goods_BBCounts.Length - 2);
                        dr["Goods_BBCounts"] = ConvertHelper.GetInteger(Goods_BBCounts);
                        dr["Goods_ZHL"] = Math.Round(ConvertHelper.GetDouble(ConvertHelper.GetDouble(Goods_ZHL) * 100), 2);
                        Goods_ZTC = Goods_ZTC.Substring(0, Goods_ZTC.Length - 1);
                        dr["Goods_ZTC"] =Math.Round(ConvertHelper.GetDecimal(Goods_ZTC),2);
                    }
                    dt.Rows.Add(dr);
                }
                
                // On this worker thread InvokeRequired is true, so the table is bound and then the
                // button caption is restored, in that order, both on the UI thread.
                if (this.InvokeRequired)
                {
                    try
                    {
                        MySetTaoCiData taoci = new MySetTaoCiData(TaoCiDataBind);
                        object[] taolist = new object[] { dt }; 
                        // An exception thrown inside TaoCiDataBind comes back through Invoke and
                        // is swallowed here, so CompleteTaoCiThread still runs.
                        this.Invoke(taoci, taolist);
                    }
                    catch { }
                }
                if (this.InvokeRequired)
                {
                    this.Invoke(new DelegateTaoCiCompleteThread(CompleteTaoCiThread));
                }
            }
            catch
            {
                // Any parse failure, such as a record with fewer than 11 fields, skips binding and
                // only restores the button caption, leaving the previous results in the grid.
                if (this.InvokeRequired)
                {
                    this.Invoke(new DelegateTaoCiCompleteThread(CompleteTaoCiThread));
                }
            }
            #endregion
        }
        // <summary>
        ///发送Http请求，获取其Http响应文本,传入URL 返回htm
        /// </summary>
        /// <param name="url">http请求的URL</param>
        /// <returns>响应文本</returns>
        private string getHtml(string Url)
        {
            // Throws on network errors or after the 1500 ms timeout; the body is decoded with the
            // system's ANSI code page.
            string htmlstr = "";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "GET";
            request.KeepAlive = false;
            request.Timeout = 1500;
            request.Headers.Set("Pragma", "no-cache");
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            Stream myResponseStream = response.GetResponseStream();  //GetResponseStream方法取回服务器“發回”的资料
            StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.Default);   //StreamReader是一個用于讀取字符的StreamReader类  
            htmlstr = myStreamReader.ReadToEnd();    //用于讀取流指定字符的方法
            myStreamReader.Close();
            myResponseStream.Close();
            response.Close();
            return htmlstr;
        }


        #region   添加cookie
        public static string GetHtml(string url, bool AddCookies, string cookies)
        {
            string htmlCode = "";
            // An empty or null URL returns "" without sending a request.
            if (!string.IsNullOrEmpty(url))
            {
                // This sets the connection limit for every request in the process, not just this
                // one.
                ServicePointManager.DefaultConnectionLimit = 100;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.KeepAlive = false;
                request.Timeout = 30 * 1000;
                request.Headers.Set("Pragma", "no-cache");
                if (AddCookies)
                {

                    // The whole "cookie:..." string is added as one header line; a null cookies
                    // string throws when AddCookies is true.
                    request.Headers.Add("cookie:" + cookies.Trim());
                }

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                // The response is always read as UTF-8, whatever charset the server declares.
                Encoding encoding = Encoding.GetEncoding("UTF-8");
                StreamReader mySr = new StreamReader(stream, encoding);
                htmlCode = mySr.ReadToEnd();
                response.Close();
            }

            return htmlCode;
        }

        #endregion


        #region 获取coookie
        public string Cookie()
        {
            // Returns null before any page has loaded in webBrowser1.
            if (webBrowser1.Url == null) return null;
            string domain = webBrowser1.Url.Host;
            // Reads the whole cookie index file of the Windows user's Cookies folder and searches
            // it as text to find the file holding cookies for the current host.
            FileStream fs = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.Cookies) + "\\index.dat", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            byte[] buffer = new byte[(int)fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
            fs.Dispose();

            string s = Encoding.Default.GetString(buffer);
            int p = 0;
            p = s.IndexOf("@" + domain, p);
            if (p == -1)
                p = s.IndexOf("@" + domain.Substring(domain.IndexOf('.') + 1));
            if (p == -1) return webBrowser1.Document.Cookie;
            // The file name is built by scanning around the match: back to '@' for the ".txt"
            // name, then back to ':' for the part before '@', joined as "<part>@<name>.txt".
            int p2 = s.IndexOf(".txt", p + 1);
            p = s.LastIndexOf('@', p2);
            string txt = s.Substring(p + 1, p2 - p + 3).TrimStart('?');
            p = s.LastIndexOf(":", p) + 1;
            p2 = s.IndexOf('@', p);
            s = string.Format("{0}@{1}", s.Substring(p, p2 - p), txt);//要找的文件名

            Dictionary<string, string> list = new Dictionary<string, string>();
            StringBuilder Result = new StringBuilder();
            s = File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.Cookies) + "\\" + s, Encoding.Default);
            // Starting at -2 makes the first pass begin at 0. Each record is a name line followed
            // by a value line, and later passes skip the two-character "*\n" that ends the
            // previous record.
            p = -2;
            do
            {
                p = p + 2;
                p2 = s.IndexOf('\n', p);
                if (p2 == -1)
                    break;
                string key = s.Substring(p, p2 - p);
                p = p2 + 1;
                p2 = s.IndexOf('\n', p);
                // When the file holds a name more than once, the first value is kept.
                if (!list.ContainsKey(key)) list.Add(key, s.Substring(p, p2 - p));
                if ((p = s.IndexOf("*\n", p)) <= -1) break;
            } while (true);
            if (webBrowser1.Document.Cookie != null && webBrowser1.Document.Cookie.Length > 0)//获取webbrowser的cookies
            {
                string[] keys = webBrowser1.Document.Cookie.Split(';');
                for (int i = 0; i < keys.Length; i++)
                {
                    string item = keys[i];
                    p = item.IndexOf('=');
                    if (p == -1) continue;
                    s = item.Substring(0, p).TrimStart();
                    // Cookies from the live document override file values with the same name, so
                    // the result favours the current session.
                    if (list.ContainsKey(s)) list[s] = item.Substring(p + 1); else list.Add(s, item.Substring(p + 1));
                }
            }

            foreach (string item in list.Keys)
            {
                // The result is "name=value" pairs joined by ';' with no spaces, in dictionary
                // order.
                if (Result.Length > 0) Result.Append(';');
                Result.Append(item);
                Result.Append('=');
                Result.Append(list[item]);
            }
            return Result.ToString();
        }
        #endregion
        #endregion


        #region 导出结果

        private void dtTaoCi_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // RowIndex -1 is the column header row, which has no "Change" cell.
            if (e.RowIndex == -1)
            { return; }
            DataGridView dgv = (DataGridView)sender;
            // Sets the "Change" cell to the string "True"; the grid must have a column named
            // "Change" or this throws.
            dgv.Rows[e.RowIndex].Cells["Change"].Value = "True";
        }

        private void btnDc_Click(object sender, EventArgs e)
        {

            // A grid with only one row counts as empty and nothing is written.
            if (dtTaoCi.Rows.Count == 1)
            {
                MessageBox.Show("筛选结果为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                sd.Filter = "(*.csv)|*.csv";
                if (sd.ShowDialog() == DialogResult.OK)
                {
                    string selectPath = sd.FileName;
                    // FileMode.Create overwrites an existing file at the chosen path.
                    FileStream fs = File.Open(selectPath, FileMode.Create);
                    // The file is written in the system's ANSI code page, not UTF-8.
                    StreamWriter sw = new StreamWriter(fs, Encoding.Default);
                    string csv = "序列,关键词,搜索次数,占比(%),点击次数,商城点击比(%),搜索人数,点击率(%),当前宝贝数,转化率,直通车\r\n";
                    // The whole file is built in one string before writing. Each row writes cells
                    // 1 through 11 in grid order.
                    for (int i = 0; i < dtTaoCi.Rows.Count; i++)
                    {
                        // Rows whose keyword cell is empty are skipped, which also leaves out a
                        // blank entry row.
                        if (dtTaoCi.Rows[i].Cells[1].Value != null)
                        {
                            // Cell values are written without quotes, so a value containing a
                            // comma would spill into the next column.
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[1].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[2].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[3].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[4].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[5].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[6].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[7].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[8].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[9].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[10].Value) + ",";
                            csv = csv + PELDEREN.PubData.getString(dtTaoCi.Rows[i].Cells[11].Value);
                            csv += "\r\n";
                        }
                    }
                    sw.Write(csv);
                    sw.Close();
                    sw.Dispose();

                    fs.Close();
                    fs.Dispose();
                    MessageBox.Show("数据已经成功导出!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Any error from the dialog, the file or the writing is shown as its message text,
                // and no export message follows.
                MessageBox.Show(ex.Message, "错误提示");
            }

        }
        #endregion


    }
}
