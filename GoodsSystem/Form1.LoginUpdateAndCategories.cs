using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using skinLibrary;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;
using System.IO;
using System.Threading;
using ClassLibrary;

namespace GoodsSystem
{
    public partial class Form1 : skinBaseForm
    {
        internal sealed class NativeMethods {
            public enum InternetFlags : int {

                INTERNET_COOKIE_HTTPONLY = 0x2000,
                INTERNET_COOKIE_THIRD_PARTY = 0x00020000,
                INTERNET_FLAG_RESTRICTED_ZONE = 0x00000010
            }

            public enum ErrorFlags : int {
                ERROR_INSUFFICIENT_BUFFER = 122,
                ERROR_INVALID_PARAMETER = 87,
                ERROR_NO_MORE_ITEMS = 259
            }

            [SecurityCritical]
            [SuppressUnmanagedCodeSecurity]
            [DllImport("wininet.dll", EntryPoint = "InternetGetCookieExW", CharSet = CharSet.Unicode, SetLastError = true, 
                ExactSpelling = true)]
            internal static extern bool InternetGetCookieEx(
                [In] string Url,
                [In] string cookieName,
                [Out] StringBuilder cookieData,
                [In, Out] ref uint pchCookieData,
                uint flags,
                IntPtr reserved);
        }

        public partial class FullWebBrowserCookie {
            /// <summary>
            /// The cookies of the page shown in browser. Its address is read on the thread that
            /// owns the browser, so the query workers may call this.
            /// </summary>
            public static string GetCookieInternal(WebBrowser browser, bool throwIfNoCookie){
                return GetCookieInternal((Uri)browser.Invoke(new Func<Uri>(() => browser.Url)), throwIfNoCookie);
            }

            [SecurityCritical]
            public static string GetCookieInternal(Uri uri, bool throwIfNoCookie){
                uint datasize = 0;

                string url = UriToString(uri);

                Form1.NativeMethods.InternetFlags internetFlags 
                  = Form1.NativeMethods.InternetFlags.INTERNET_COOKIE_HTTPONLY;

                if (!Form1.NativeMethods.InternetGetCookieEx(url, null, null, 
                       ref datasize, (uint)internetFlags, 
                       IntPtr.Zero)) {
                } else {
                    datasize++;
                    StringBuilder cookieData = new StringBuilder((int)datasize);

                    if (Form1.NativeMethods.InternetGetCookieEx(url, null, cookieData, ref datasize, 
                        (uint)internetFlags, 
                                 IntPtr.Zero)) {
                        DemandWebPermission(uri);
                        return cookieData.ToString();
                    }
                }

                int errorCode = Marshal.GetLastWin32Error();
                if (throwIfNoCookie || (errorCode != (int)Form1.NativeMethods.ErrorFlags.ERROR_NO_MORE_ITEMS)) {
                    throw new Win32Exception(errorCode);
                } else {
                    return null;
                }
            }
        }

        #region | 登录直通车 监听全局登录状态 |
        private void loginweb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            String urlstr = "http://subway.simba.taobao.com/home.htm?";
            String curRL = loginweb.Url.ToString();
            if (curRL.IndexOf(urlstr) > -1)
            {
                System.Windows.Forms.HtmlDocument htmlDoc = loginweb.Document;
                String html = htmlDoc.Body.InnerHtml.ToString();
                String needStr1 = "BPENV.nick";
                String needStr2 = "BPENV.imgprefix";
                int i = html.IndexOf(needStr1);
                int i2 = html.IndexOf(needStr2);
                int curLength = i2 - (i + 12);

                string[] Custinfo = new string[0];
                try
                {
                    String sub = html.Substring(i + 12, curLength).Trim();
                    int k = sub.IndexOf('"');
                    sub = sub.Substring(0, k);

                    GoodsSystem.localWebService.Service lSer = new GoodsSystem.localWebService.Service();
                    Custinfo = lSer.GetCustInfo(sub);
                }
                catch { }
                if (Custinfo.Length > 0)
                {
                    int type = YingLuo.Common.ConvertHelper.GetInteger(Custinfo[6]);
                    if (type == 1)
                    {
                        ////测试类型
                        DateTime tryTime = YingLuo.Common.ConvertHelper.GetDateTime(Custinfo[4]);
                        DateTime errTime = YingLuo.Common.ConvertHelper.GetDateTime(Custinfo[2]);
                        if (tryTime > DateTime.Now && errTime == tryTime)
                        {
                            paZTC.Visible = false;
                            lbCustInfo.Text = "用户名：" + YingLuo.Common.ConvertHelper.GetString(Custinfo[0]) + "-注册日期：" + YingLuo.Common.ConvertHelper.GetString(Custinfo[1]) + "-免费使用到：" + YingLuo.Common.ConvertHelper.GetString(Custinfo[4]);
                            lbDlzt.Text = "已登录";
                        }
                        else
                        {
                            if (errTime > DateTime.Now)
                            {
                                paZTC.Visible = false;
                                lbCustInfo.Text = "用户名：" + YingLuo.Common.ConvertHelper.GetString(Custinfo[0]) + "-注册日期：" + YingLuo.Common.ConvertHelper.GetString(Custinfo[1]) + "-到期时间：" + YingLuo.Common.ConvertHelper.GetString(Custinfo[2]);
                                lbDlzt.Text = "已登录";
                            }
                            else
                            {
                                MessageBox.Show("您的帐号授权已到期，请联系企业QQ 12345678 找客服购买授权！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                paZTC.Visible = true;
                                loginMfWeb.Navigate("http://mofang.taobao.com/s");
                                loginweb.Navigate("https://login.taobao.com/member/login.jhtml?redirectURL=http%3A%2F%2Fmember1.taobao.com%2Fmember%2Fyahoo_subway_entry.htm%3Fsign_subuser%3D1");
                                Application.Exit();
                                lbCustInfo.Text = "您的帐号授权已到期，请联系企业QQ 12345678 找客服购买授权！";
                                lbDlzt.Text = "未登录";
                            }
                        }
                    }
                    else if (type == 2)
                    {
                        MessageBox.Show("您的帐号已被暂停使用，请及时与我们客服联系 企业QQ 12345678", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        paZTC.Visible = true;
                        loginMfWeb.Navigate("http://mofang.taobao.com/s");
                        loginweb.Navigate("https://login.taobao.com/member/login.jhtml?redirectURL=http%3A%2F%2Fmember1.taobao.com%2Fmember%2Fyahoo_subway_entry.htm%3Fsign_subuser%3D1");
                        Application.Exit();
                        lbCustInfo.Text = "您的帐号已被暂停使用，请及时与我们客服联系 企业QQ 12345678";
                        lbDlzt.Text = "未登录";
                    }
                    else
                    {
                        MessageBox.Show("您的帐号不存在");
                        paZTC.Visible = true;
                        loginMfWeb.Navigate("http://mofang.taobao.com/s");
                        loginweb.Navigate("https://login.taobao.com/member/login.jhtml?redirectURL=http%3A%2F%2Fmember1.taobao.com%2Fmember%2Fyahoo_subway_entry.htm%3Fsign_subuser%3D1");
                        Application.Exit();
                        lbCustInfo.Text = "您的帐号不存在";
                        lbDlzt.Text = "未登录";
                    }
                }
                else
                {
                    MessageBox.Show("您的账户信息无法获取，请检查您的网络...");
                    paZTC.Visible = true;
                    loginMfWeb.Navigate("http://mofang.taobao.com/s");
                    loginweb.Navigate("https://login.taobao.com/member/login.jhtml?redirectURL=http%3A%2F%2Fmember1.taobao.com%2Fmember%2Fyahoo_subway_entry.htm%3Fsign_subuser%3D1");
                    Application.Exit();
                    lbCustInfo.Text = "您的账户信息无法获取，请检查您的网络";
                    lbDlzt.Text = "未登录";
                }
            }
        }
        #endregion

        private void webBrowser1_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
        }

        /// <summary>
        /// 三级类目请求按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sib8_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 7;
            setChecked(8);
        }

        /// <summary>
        /// 四级类目请求按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sib9_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 8;
            setChecked(9);
        }
        #region | 五级类目 |
        private void sib10_MouseClick(object sender, MouseEventArgs e)
        {
            tbGjcSX.SelectedIndex = 9;
            setChecked(10);
        }
        #endregion

        #region | 监察程序是否需要更新 |
        public void ckCompleteThread()
        {
            Application.Exit();
            System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "ZcUpdate.exe"));
        }

        public void CkUpdateThread(object loadver)
        {
            String dqver = loadver.ToString();
            GoodsSystem.WebUpdate.Update webUpdate = new GoodsSystem.WebUpdate.Update();
            String updateVer = webUpdate.GetVerNumer().Trim();
            if (updateVer != "" && updateVer != dqver)
            {
                MessageBox.Show("已经发布最新版本，请更新", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (InvokeRequired)
                {
                    Invoke(new CkUpdateCompleteThread(ckCompleteThread));
                }
            }
        }

        private void CheckUpdate()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            String path = Application.StartupPath + "\\Versions.xml";
            doc.Load(path);

            String verNum = ClassLibrary.XmlHelper.GetXmlNodeValue(doc, "VerdionsNum");
            lbBbTxt.Text = verNum;
            Thread ckupdthread = new Thread(new ParameterizedThreadStart(CkUpdateThread));
            ckupdthread.IsBackground = true;
            ckupdthread.Start(verNum);
        }

        public void btnUpEndThread()
        {
            lbtnGx.Text = "检查更新";
        }

        public void btnCompleteThread()
        {
            lbBbTs.Visible = false;
            Application.Exit();
            System.Diagnostics.Process.Start(Path.Combine(Application.StartupPath, "ZcUpdate.exe"));
        }

        public void btnNoCompleteThread()
        {
            lbBbTs.Visible = true;
            lbBbTs.Text = "已是最新版本,无需更新";
        }

        public void btnUpdateThread(object loadver)
        {
            String dqver = loadver.ToString();
            GoodsSystem.WebUpdate.Update webUpdate = new GoodsSystem.WebUpdate.Update();
            String updateVer = webUpdate.GetVerNumer().Trim();
            if (!dqver.Equals(updateVer))
            {
                if (MessageBox.Show("有最新版本，是否更新？", "确认", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    if (InvokeRequired)
                    {
                        Invoke(new btnUpdateCompleteThread(btnCompleteThread));
                    }
                }
            }
            else
            {
                if (InvokeRequired)
                {
                    Invoke(new btnNoUpdateCompleteThread(btnNoCompleteThread));
                }
            }

            if (InvokeRequired)
            {
                Invoke(new btnUpdateEndThread(btnUpEndThread));
            }
        }
        #endregion

        private void lbtnGx_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (lbtnGx.Text != "检查中...")
            {
                lbtnGx.Text = "检查中...";
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    String path = Application.StartupPath + "\\Versions.xml";
                    doc.Load(path);

                    String verNum = ClassLibrary.XmlHelper.GetXmlNodeValue(doc, "VerdionsNum");
                    Thread ckupdthread = new Thread(new ParameterizedThreadStart(btnUpdateThread));
                    ckupdthread.IsBackground = true;
                    ckupdthread.Start(verNum);
                }
                catch { }
            }

        }
        #region | 关键词过滤 |
        private void skinButton1_Click(object sender, EventArgs e)
        {
            int yzsIndex = 0;
            String sldx = comboBox5.SelectedItem.ToString();

            switch (sldx)
            { 
                case "搜索量":
                    yzsIndex = 3;
                    break;
                case "转化率":
                    yzsIndex = 5;
                    break;
                case "直通车":
                    yzsIndex = 6;
                    break;
            }
            double lower = 0;
            double upper = 0;
            double lowerOnly = -1;
            if(txt7.Text.Trim()!=""){
                lower =  YingLuo.Common.ConvertHelper.GetDouble(txt7.Text.Trim());
            }
            if (txt8.Text.Trim() != "")
            {
                upper = YingLuo.Common.ConvertHelper.GetDouble(txt8.Text.Trim());
            }
            if (lower > upper)
            {
                lowerOnly = lower;
            }

            DataTable dt = new DataTable();
            dt.Columns.Add("Yzs_ID", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_GJC", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_SsTimes", Type.GetType("System.Int32"));
            dt.Columns.Add("Yzs_BBCounts", Type.GetType("System.String"));
            dt.Columns.Add("Yzs_ZHL", Type.GetType("System.Double"));
            dt.Columns.Add("Yzs_ZTC", Type.GetType("System.Decimal"));
            dt.Columns.Add("Yzs_Jq", Type.GetType("System.Double"));

            if (lowerOnly >= 0)
            {
                int k = 0;
                for (int i = 0; i < dvYzs.Rows.Count - 1; i++)
                {
                    double yzsDou =YingLuo.Common.ConvertHelper.GetDouble(dvYzs.Rows[i].Cells[yzsIndex].Value);
                    if (yzsDou >= lowerOnly)
                    {
                        k++;
                        DataRow newRow;
                        newRow = dt.NewRow();
                        newRow["Yzs_ID"] = k.ToString();
                        newRow["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsGjc"].Value);
                        newRow["Yzs_SsTimes"] = YingLuo.Common.ConvertHelper.GetInteger(dvYzs.Rows[i].Cells["yzsSsl"].Value);
                        newRow["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsBbsl"].Value);
                        newRow["Yzs_ZHL"] = YingLuo.Common.ConvertHelper.GetDouble(dvYzs.Rows[i].Cells["yzsZhl"].Value);
                        newRow["Yzs_ZTC"] = YingLuo.Common.ConvertHelper.GetDecimal(dvYzs.Rows[i].Cells["zysZtc"].Value);
                        newRow["Yzs_Jq"] = YingLuo.Common.ConvertHelper.GetDouble(dvYzs.Rows[i].Cells["yzsJq"].Value);
                        dt.Rows.Add(newRow);
                    }
                }
            }
            else
            {
                int k = 0;
                for (int i = 0; i < dvYzs.Rows.Count - 1; i++)
                {
                    double yzsDou =YingLuo.Common.ConvertHelper.GetDouble(dvYzs.Rows[i].Cells[yzsIndex].Value);
                    if (yzsDou >= lower && yzsDou <= upper)
                    {
                        k++;
                        DataRow newRow;
                        newRow = dt.NewRow();
                        newRow["Yzs_ID"] = k.ToString();
                        newRow["Yzs_GJC"] = YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsGjc"].Value);
                        newRow["Yzs_SsTimes"] = YingLuo.Common.ConvertHelper.GetInteger(dvYzs.Rows[i].Cells["yzsSsl"].Value);
                        newRow["Yzs_BBCounts"] = YingLuo.Common.ConvertHelper.GetString(dvYzs.Rows[i].Cells["yzsBbsl"].Value);
                        newRow["Yzs_ZHL"] = YingLuo.Common.ConvertHelper.GetDouble(dvYzs.Rows[i].Cells["yzsZhl"].Value);
                        newRow["Yzs_ZTC"] = YingLuo.Common.ConvertHelper.GetDecimal(dvYzs.Rows[i].Cells["zysZtc"].Value);
                        newRow["Yzs_Jq"] = YingLuo.Common.ConvertHelper.GetDouble(dvYzs.Rows[i].Cells["yzsJq"].Value);
                        dt.Rows.Add(newRow);
                    }
                }
            }
            dvYzs.DataSource = dt;
        }
        #endregion

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel ll = (LinkLabel)sender;
            System.Diagnostics.Process.Start("http://" + ll.Text);
        }

        private void skinImageButton2_MouseClick(object sender, MouseEventArgs e)
        {
            skinImageButton ir = (skinImageButton)sender;
            System.Diagnostics.Process.Start(ir.Tag.ToString());
        }

        private void comboBox2_DropDown(object sender, EventArgs e)
        {
            txt1.Text = "";
            txt2.Text = "";
        }
        private void comboBox3_DropDown(object sender, EventArgs e)
        {
            txt3.Text = "";
            txt4.Text = "";
        }

        private void comboBox4_DropDown(object sender, EventArgs e)
        {
            txt5.Text = "";
            txt6.Text = "";
        }

        private void comboBox5_DropDown(object sender, EventArgs e)
        {
            txt7.Text = "";
            txt8.Text = "";
        }

        #region | 鼠标移动 |
        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            downPoint = new Point(e.X, e.Y);
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Location = new Point((this.Location.X + e.X - downPoint.X),
                                       (this.Location.Y + e.Y - downPoint.Y));
            }

        }
        #endregion

        #region | 窗体最小化 |
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                notifyIcon1.Visible = true;
                this.Hide();
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
                notifyIcon1.Visible = true;
                this.Hide();
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            notifyIcon1.Visible = false;
            this.Show();
            WindowState = FormWindowState.Normal;
            this.Focus();
        }

        private void 打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            notifyIcon1.Visible = false;
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Focus();
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion

        /// <summary>
        /// 检测cookies是否失效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!this.paZTC.Visible)
            {
                MessageBox.Show("直通车登录信息已失效，建议重新登录！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.timer1.Stop();
                this.loginweb.Navigate("https://login.taobao.com/member/login.jhtml?redirectURL=http%3A%2F%2Fmember1.taobao.com%2Fmember%2Fyahoo_subway_entry.htm%3Fsign_subuser%3D1");
                this.paZTC.Visible = true;
                this.loginMfWeb.Visible = false;
                this.tbGjcSX.SelectedIndex = 0;
                this.setChecked(1);
            }
        }

        private void btnIn_Click(object sender, EventArgs e)
        {
            this.show.Visible = false;
        }

        private void paMofang_Paint(object sender, PaintEventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            //导入一级类目
            XmlDocument secondDoc = APIHelper.GetAllLm(0, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            XmlDocument firstDoc = new XmlDocument();
            firstDoc.XmlResolver = null;
            firstDoc.Load("FirstLm.xml");
            XmlNode firstRoot = firstDoc.SelectSingleNode("itemcats_get_response");
            XmlNode firstCatsRoot = firstRoot.SelectSingleNode("item_cats");
            XmlNode secondRoot = secondDoc.SelectSingleNode("itemcats_get_response");
            XmlNode secondCatsRoot = secondRoot.SelectSingleNode("item_cats");
            XmlNodeList secondChildList = secondCatsRoot.ChildNodes;
            for (int i = 0; i < secondChildList.Count; i++)
            {
                XmlNode secondChildNote = secondChildList.Item(i);
                XmlElement firstCatElm = firstDoc.CreateElement("item_cat");
                firstCatsRoot.AppendChild(firstCatElm);

                XmlElement cid = firstDoc.CreateElement("cid");
                cid.InnerText = secondChildNote.SelectSingleNode("cid").InnerText;
                firstCatElm.AppendChild(cid);

                XmlElement isParent = firstDoc.CreateElement("is_parent");
                isParent.InnerText = secondChildNote.SelectSingleNode("is_parent").InnerText;
                firstCatElm.AppendChild(isParent);

                XmlElement name = firstDoc.CreateElement("name");
                name.InnerText = secondChildNote.SelectSingleNode("name").InnerText;
                firstCatElm.AppendChild(name);

                XmlElement ParentCID = firstDoc.CreateElement("parent_cid");
                ParentCID.InnerText = secondChildNote.SelectSingleNode("parent_cid").InnerText;
                firstCatElm.AppendChild(ParentCID);

                //取子类目的所有子类目
                String isParentStr = secondChildNote.SelectSingleNode("is_parent").InnerText;
                if (isParentStr == "true")
                {
                    XmlDocument childChidDoc = APIHelper.GetAllLm(YingLuo.Common.ConvertHelper.GetInteger(secondChildNote.SelectSingleNode("cid").InnerText), "YOUR_APP_KEY", "YOUR_APP_SECRET");
                    XmlDocument threeLmDoc = new XmlDocument();
                    threeLmDoc.XmlResolver = null;
                    threeLmDoc.Load("SecondLm.xml");
                    XmlNode threeLmRoot = threeLmDoc.SelectSingleNode("itemcats_get_response");
                    XmlNode threeLmCatsRoot = threeLmRoot.SelectSingleNode("item_cats");
                    XmlNode childThreeRoot = childChidDoc.SelectSingleNode("itemcats_get_response");
                    XmlNode childCatsThreeRoot = childThreeRoot.SelectSingleNode("item_cats");
                    if (childCatsThreeRoot != null)
                    {
                        XmlNodeList childChildList = childCatsThreeRoot.ChildNodes;
                        for (int k = 0; k < childChildList.Count; k++)
                        {
                            XmlNode childChildNote = childChildList.Item(k);
                            XmlElement threeChildCatElm = threeLmDoc.CreateElement("item_cat");
                            threeLmCatsRoot.AppendChild(threeChildCatElm);

                            XmlElement SLMcid = threeLmDoc.CreateElement("cid");
                            SLMcid.InnerText = childChildNote.SelectSingleNode("cid").InnerText;
                            threeChildCatElm.AppendChild(SLMcid);

                            XmlElement SLMisParent = threeLmDoc.CreateElement("is_parent");
                            SLMisParent.InnerText = childChildNote.SelectSingleNode("is_parent").InnerText;
                            threeChildCatElm.AppendChild(SLMisParent);

                            XmlElement SLMname = threeLmDoc.CreateElement("name");
                            SLMname.InnerText = childChildNote.SelectSingleNode("name").InnerText;
                            threeChildCatElm.AppendChild(SLMname);

                            XmlElement SLMParentCID = threeLmDoc.CreateElement("parent_cid");
                            SLMParentCID.InnerText = childChildNote.SelectSingleNode("parent_cid").InnerText;
                            threeChildCatElm.AppendChild(SLMParentCID);
                        }
                    }
                    threeLmDoc.Save("SecondLm.xml");

                }
            }
            firstDoc.Save("FirstLm.xml");
        }

        #region | 加载二级类目 |
        private void button2_Click(object sender, EventArgs e)
        {
            XmlDocument sLmDoc = new XmlDocument();
            sLmDoc.XmlResolver = null;
            sLmDoc.Load("SecondLm1.xml");
            XmlNode sLmRoot = sLmDoc.SelectSingleNode("itemcats_get_response");
            XmlNode sLmItemCats = sLmRoot.SelectSingleNode("item_cats");

            XmlDocument DLmDoc = new XmlDocument();
            DLmDoc.XmlResolver = null;
            DLmDoc.Load("ThreeLm.xml");
            XmlNode DLmRoot = DLmDoc.SelectSingleNode("itemcats_get_response");
            XmlNode DLmItemCats = DLmRoot.SelectSingleNode("item_cats");

            XmlNodeList sLmNodeChildList = sLmItemCats.ChildNodes;
            for (int i = 0; i < sLmNodeChildList.Count; i++)
            {
                XmlNode sLmNode = sLmNodeChildList.Item(i);
                String isParentStr = sLmNode.SelectSingleNode("is_parent").InnerText;
                if (isParentStr == "true")
                {
                    XmlDocument sDoc = APIHelper.GetAllLm(YingLuo.Common.ConvertHelper.GetInteger(sLmNode.SelectSingleNode("cid").InnerText), "YOUR_APP_KEY", "YOUR_APP_SECRET");
                    XmlNode sRoot = sDoc.SelectSingleNode("itemcats_get_response");
                    if (sRoot != null)
                    {
                        XmlNode sItemCats = sRoot.SelectSingleNode("item_cats");
                        if (sItemCats != null)
                        {
                            XmlNodeList sLmList = sItemCats.ChildNodes;
                            for (int j = 0; j < sLmList.Count; j++)
                            {
                                XmlNode sNode = sLmList.Item(j);
                                XmlElement threeChildCatElm = DLmDoc.CreateElement("item_cat");
                                DLmItemCats.AppendChild(threeChildCatElm);

                                XmlElement SLMcid = DLmDoc.CreateElement("cid");
                                SLMcid.InnerText = sNode.SelectSingleNode("cid").InnerText;
                                threeChildCatElm.AppendChild(SLMcid);

                                XmlElement SLMisParent = DLmDoc.CreateElement("is_parent");
                                SLMisParent.InnerText = sNode.SelectSingleNode("is_parent").InnerText;
                                threeChildCatElm.AppendChild(SLMisParent);

                                XmlElement SLMname = DLmDoc.CreateElement("name");
                                SLMname.InnerText = sNode.SelectSingleNode("name").InnerText;
                                threeChildCatElm.AppendChild(SLMname);

                                XmlElement SLMParentCID = DLmDoc.CreateElement("parent_cid");
                                SLMParentCID.InnerText = sNode.SelectSingleNode("parent_cid").InnerText;
                                threeChildCatElm.AppendChild(SLMParentCID);
                            }
                        }
                    }
                }
            }
            DLmDoc.Save("ThreeLm.xml");
        }
        #endregion

        #region | 类目绑定三个ComboBox |
        public void fLmBind()
        {
            fLm.Items.Clear();
            String fID = PELDEREN.PubData.MFCID;
            XmlDocument fdoc = new XmlDocument();
            fdoc.XmlResolver = null;
            fdoc.Load("FLm.xml");
            XmlNode fRoot = fdoc.SelectSingleNode("itemcats_get_response");
            XmlNode fCatsRoot = fRoot.SelectSingleNode("item_cats");
            XmlNodeList fChildList = fCatsRoot.ChildNodes;
            for (int i = 0; i < fChildList.Count; i++)
            {
                XmlNode fChildNote = fChildList.Item(i);
                if (fID == fChildNote.SelectSingleNode("cid").InnerText)
                {
                    fLm.Items.Add(fChildNote.SelectSingleNode("name").InnerText + "-" + fChildNote.SelectSingleNode("cid").InnerText);
                }
            }
        }

        public void fLmBind(ArrayList list)
        {
            fLm.Items.Clear();
            String fID = PELDEREN.PubData.MFCID;
            XmlDocument fdoc = new XmlDocument();
            fdoc.XmlResolver = null;
            fdoc.Load("FLm.xml");
            XmlNode fRoot = fdoc.SelectSingleNode("itemcats_get_response");
            XmlNode fCatsRoot = fRoot.SelectSingleNode("item_cats");
            XmlNodeList fChildList = fCatsRoot.ChildNodes;
            for (int i = 0; i < fChildList.Count; i++)
            {
                XmlNode fChildNote = fChildList.Item(i);
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].ToString() == fChildNote.SelectSingleNode("cid").InnerText)
                    {
                        fLm.Items.Add(fChildNote.SelectSingleNode("name").InnerText + "-" + fChildNote.SelectSingleNode("cid").InnerText);
                    }
                }
            }
        }

        private void fLm_SelectedIndexChanged(object sender, EventArgs e)
        {
            String fc = fLm.SelectedItem.ToString();
            int fI = fc.IndexOf('-');
            fc = fc.Substring(fI + 1);
            sLmBind(fc);
        }

        public void sLmBind(String cid)
        {
            sLm.Items.Clear();
            tLm.Items.Clear();
            XmlDocument sdoc = new XmlDocument();
            sdoc.XmlResolver = null;
            sdoc.Load("SLm.xml");
            XmlNode sRoot = sdoc.SelectSingleNode("itemcats_get_response");
            XmlNode sitemCats = sRoot.SelectSingleNode("item_cats");
            XmlNodeList sChildList = sitemCats.ChildNodes;
            sLm.Items.Add("");
            for (int i = 0; i < sChildList.Count; i++)
            {
                XmlNode sNote = sChildList.Item(i);
                if (cid == sNote.SelectSingleNode("parent_cid").InnerText)
                {
                    sLm.Items.Add(sNote.SelectSingleNode("name").InnerText + "-" + sNote.SelectSingleNode("cid").InnerText);
                }
            }
        }

        private void sLm_SelectedIndexChanged(object sender, EventArgs e)
        {
            String fc = sLm.SelectedItem.ToString();
            int fI = fc.IndexOf('-');
            fc = fc.Substring(fI + 1);
            tLmBind(fc);
        }

        public void tLmBind(String cid)
        {
            tLm.Items.Clear();
            XmlDocument tdoc = new XmlDocument();
            tdoc.XmlResolver = null;
            tdoc.Load("TLm.xml");
            XmlNode tRoot = tdoc.SelectSingleNode("itemcats_get_response");
            XmlNode titemCats = tRoot.SelectSingleNode("item_cats");
            XmlNodeList tChildList = titemCats.ChildNodes;
            for (int i = 0; i < tChildList.Count; i++)
            {
                XmlNode tNote = tChildList.Item(i);
                if (cid == tNote.SelectSingleNode("parent_cid").InnerText)
                {
                    tLm.Items.Add(tNote.SelectSingleNode("name").InnerText + "-" + tNote.SelectSingleNode("cid").InnerText);
                }
            }
        }
        #endregion
    }
}
