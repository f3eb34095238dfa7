using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PELDEREN;
using Telerik.WinControls.UI;
using YingLuo.Common;

namespace RalleMex
{
    /// <summary>
    /// 启动设定、数据魔方登录页面与直通车提取
    /// </summary>
    public partial class Form1 : RadForm
    {
        #region 窗体初始化事件

        private void Form1_Load(object sender, EventArgs e)
        {
            // 未进魔方页面前按专业版
            MfDLType = "p";
            comboBox2.SelectedIndex = 0;
            comboBox3.SelectedIndex = 0;
            comboBox4.SelectedIndex = 0;
            comboBox5.SelectedIndex = 0;
            comboBox1.SelectedIndex = 1;
            cbMoFang.SelectedIndex = 0;
            taobaoCk.Checked = true;
            dtKeyUrl.Columns.Add("content", typeof(String));
            dtKeyUrl.Columns.Add("url", typeof(String));
        }

        #endregion

        #region 数据魔方登录

        /// <summary>
        /// 选择数据魔方版本
        /// </summary>
        private void btnMfBb_Click(object sender, EventArgs e)
        {
            loginMfWeb.Navigate(((RadButton)sender).Text == "数据魔方标准版" ? "http://mofang.taobao.com/s" : "http://mofang.taobao.com/p");
        }

        /// <summary>
        /// loginMfWeb、webBrowser1、webBrowser2 进了魔方（/s/ 标准版，/p/ 专业版）：记下版本与页面里的类目 cid，
        /// 直通车登录页转到直通车首页，一级类目取自用户的魔方类目
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            WebBrowser web = (WebBrowser)sender;
            string strURL = web.Url.ToString();
            if (strURL.IndexOf("http://mofang.taobao.com/p/") > -1)
            {
                MfDLType = "p";
            }
            else if (strURL.IndexOf("http://mofang.taobao.com/s/") > -1)
            {
                MfDLType = "s";
            }
            else
            {
                return;
            }

            // 页面里 cid: '50010', cname 取出 50010；没有这段字的页（如登录页、类目接口的回答）到此为止
            string strHTML = web.Document.Body.InnerHtml;
            int cidAt = strHTML.IndexOf("cid");
            int cnameAt = strHTML.IndexOf("cname");
            if (cidAt < 0 || cnameAt - cidAt - 3 < 0) return;
            string Cid = strHTML.Substring(cidAt + 3, cnameAt - cidAt - 3).Trim();
            if (Cid.Length < 3 || Cid.IndexOf('\'', 3) < 0) return;
            Cid = Cid.Substring(3);
            PubData.MFCID = Cid.Substring(0, Cid.IndexOf('\''));
            loginweb.Navigate("http://subway.simba.taobao.com/home.htm?sign_account=YOUR_SIGN_ACCOUNT&sign_subuser=1&sign_master=1");

            /**************抓取一级类目标题*****************/
            string strCookie = FullWebBrowserCookie.GetCookieInternal(web.Url, true);
            string strResult = GetHtml(MfDLType == "p" ? "http://mofang.taobao.com/p/metauser/get?0.14266199129633605" : "http://mofang.taobao.com/s/metauser/get?0.31781207444146276", true, strCookie);
            // [{"level2":"..","level1":"16"},...]：每个 "level1":" 之后到 "},{" 是一个类目 id（最后一段不读）
            string[] strArray = strResult.Split(new string[] { "\"level1\":\"" }, StringSplitOptions.None);
            ArrayList arrCategory = new ArrayList();
            for (int j = 1; j < strArray.Length - 1; j++)
            {
                int end = strArray[j].IndexOf("\"},{\"");
                if (end > 0 && !arrCategory.Contains(strArray[j].Substring(0, end)))
                {
                    arrCategory.Add(strArray[j].Substring(0, end));
                }
            }
            if (web.ReadyState == WebBrowserReadyState.Complete)
            {
                if (arrCategory.Count > 0)
                {
                    fLmBind(arrCategory);
                }
                else
                {
                    fLmBind();
                }
            }
        }

        #endregion

        #region 直通车提取

        public void Ztc_Run_Complete()
        {
            btnZTC_TQ.Text = "查  询";
        }

        /// <summary>
        /// 取 rtbZTC 每个非空行的相关词与出价：token 与推广计划 id 取自直通车首页（loginweb）
        /// </summary>
        private void btnZTC_TQ_Click(object sender, EventArgs e)
        {
            if (btnZTC_TQ.Text != "停 止")
            {
                btnZTC_TQ.Text = "停 止";
                ArrayList keys = new ArrayList();
                try
                {
                    for (int i = 0; i < rtbZTC.Lines.Length; i++)
                    {
                        if (rtbZTC.Lines[i].Trim() != "")
                        {
                            keys.Add(rtbZTC.Lines[i]);
                        }
                    }
                    string html = loginweb.Document.Body.InnerHtml;
                    PubData.TaobaoCampId = Cut(html, "name=\"campIds\" value='", "'", "<SPAN id=status_", " ");
                    PubData.TaobaoToken = Cut(html, "__token='", "'", "/home.htm?token=", "&");
                    // 工作线程不碰控件：直通车首页的地址（取 cookie 之处）也在这里取
                    Thread t = new Thread(RunThread);
                    t.IsBackground = true;
                    t.Start(new ThreadArgs { Input = keys, Context = loginweb.Url });
                }
                catch
                {
                    // 直通车首页还没打开
                    Ztc_Run_Complete();
                }
            }
        }

        /// <summary>
        /// html 里 begin 之后到 end 之前的文字；没有 begin 时改用 begin2 与 end2，都没有时为空
        /// </summary>
        private static string Cut(string html, string begin, string end, string begin2, string end2)
        {
            int i1 = html.IndexOf(begin);
            if (i1 < 0)
            {
                i1 = html.IndexOf(begin2);
                if (i1 < 0)
                {
                    return "";
                }
                begin = begin2;
                end = end2;
            }
            string s = html.Substring(i1 + begin.Length);
            int i2 = s.IndexOf(end);
            return i2 > -1 ? s.Substring(0, i2) : s;
        }

        public void RunThread(object obj)
        {
            ThreadArgs arg = (ThreadArgs)obj;
            DataTable dtJQ = new DataTable();
            dtJQ.Columns.Add("ZtcXh", Type.GetType("System.String"));
            dtJQ.Columns.Add("ZtcXGC", Type.GetType("System.String"));
            dtJQ.Columns.Add("ZtcSSL", Type.GetType("System.Int32"));
            dtJQ.Columns.Add("ZTCSc", Type.GetType("System.Double"));
            dtJQ.Columns.Add("ZtcJq", Type.GetType("System.Double"));
            foreach (string key in (ArrayList)arg.Input)
            {
                try
                {
                    WebAgent.HttpWebAgent httpWebAgent = new WebAgent.HttpWebAgent();
                    httpWebAgent.Method = "POST";
                    httpWebAgent.Cookie = FullWebBrowserCookie.GetCookieInternal((Uri)arg.Context, true);
                    httpWebAgent.Url = "http://subway.simba.taobao.com/bidword/recommendRelative.htm?token=" + PubData.TaobaoToken + "&campaignId=" + PubData.TaobaoCampId;
                    httpWebAgent.PostData = "query.queryType=1&query.catId=0&query.title=0&query.catId=0&query.catId=0&query.adGroupProperties=&pageInfo.orderBy=3&query.keyWord=" + PubData.UrlToHex(key) + "&query.adGroupTitle=";
                    string pageSource = Encoding.UTF8.GetString(httpWebAgent.UploadData());
                    // [["相关词","搜索量","平均出价"],...]
                    string[] records = pageSource.Replace("[[", "").Replace("]]", "").Split(new string[] { "],[" }, StringSplitOptions.None);
                    for (int i = 0; i < records.Length; i++)
                    {
                        string[] fields = records[i].Replace("\"", "").Split(',');
                        DataRow dr = dtJQ.NewRow();
                        dr["ZtcXh"] = (i + 1).ToString();
                        dr["ZtcXGC"] = fields[0];
                        dr["ZtcSSL"] = ConvertHelper.GetInteger(fields[1]);
                        dr["ZTCSc"] = ConvertHelper.GetDouble(fields[2]);
                        dtJQ.Rows.Add(dr);
                    }
                    // 绑定的是副本：下一个词的行还要加进 dtJQ
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MySetTaoCiData(SetData), dtJQ.Copy());
                    }
                }
                catch
                {
                }
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MySetEnd(Ztc_Run_Complete));
            }
        }

        /// <summary>
        /// 序列按搜索量从高到低重编，逐鹿推荐指数 = 市场平均价名次 − 序列（平均价为 0 的行共用第一个这样的行的名次）
        /// </summary>
        private void SetData(DataTable dt)
        {
            DataRow[] drs = dt.Select("1=1", "ZtcSSL DESC");
            for (int i = 0; i < drs.Length; i++)
            {
                drs[i]["ZtcXh"] = (i + 1).ToString();
            }
            DataRow[] drs1 = dt.Select("1=1", "ZTCSc DESC");
            int PxJl = 0;
            for (int j = 0; j < drs1.Length; j++)
            {
                if (drs1[j]["ZTCSc"].ToString() == "0" && PxJl == 0)
                {
                    PxJl = j + 1;
                }
                int jq = drs1[j]["ZTCSc"].ToString() == "0" ? PxJl : j + 1;
                drs1[j]["ZtcJq"] = ConvertHelper.GetDouble(jq - ConvertHelper.GetInteger(drs1[j]["ZtcXh"]));
            }
            dtZTC.DataSource = dt;
            SetGridViewColor();
        }

        #endregion
    }
}
