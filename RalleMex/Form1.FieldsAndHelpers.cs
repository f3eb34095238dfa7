extern alias GS;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Xml;
using Telerik.WinControls.UI;

namespace RalleMex
{
    public partial class Form1 : RadForm
    {
        public string QjCid = "";
        public int MfPxJl = 0;
        public int YzsPxJl = 0;
        public int YzsMfXh = 0;
        public int btnCount = 0;
        public string QjGjc = "";
        public string StrDrp = "";
        public RadGridView yzs_Data = null;
        private ArrayList list1 = new ArrayList();
        private ArrayList list2 = new ArrayList();
        private ArrayList list3 = new ArrayList();
        private ArrayList list4 = new ArrayList();
        private ArrayList listTotal = new ArrayList();
        private ArrayList listImport = new ArrayList();
        private ArrayList strkey = new ArrayList();
        private DataTable dtKeyUrl = new DataTable();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 取浏览器（WinINet）里某地址的全部 Cookie，用 GoodsSystem 的同一实现
        /// </summary>
        public class FullWebBrowserCookie : GS::GoodsSystem.Form1.FullWebBrowserCookie
        {
        }

        private class ThreadArgs
        {
            public object Input;
            public object Context;
        }

        private delegate void DelegateMfCompleteThread();
        private delegate void MySetMfData(DataTable dt);
        private delegate void MyYzsTaoCiData(DataTable dt);
        private delegate void MySetEnd();
        private delegate void MySetGetZtc(string tmp);

        /// <summary>
        /// 带 Cookie 取魔方查询结果：交给 GetHtml（GET），它按 UTF-8 读答复，各调用处传的也都是 UTF-8
        /// </summary>
        public string GetMfHtml(string url, string cookies, Encoding encoding)
        {
            return GetHtml(url, true, cookies);
        }

        /// <summary>
        /// 表头着色：直通车价蓝色，成交（宝贝数）与转化率红色
        /// </summary>
        public void SetGridViewColor()
        {
            dtZTC.Columns["ZTCSc"].HeaderCell.Style.ForeColor = Color.Blue;
            dvMofang.Columns["mfZtc"].HeaderCell.Style.ForeColor = Color.Blue;
            dvMofang.Columns["mfCj"].HeaderCell.Style.ForeColor = Color.Red;
            dvMofang.Columns["mfZhl"].HeaderCell.Style.ForeColor = Color.Red;
            dtTaoCi.Columns["ztc"].HeaderCell.Style.ForeColor = Color.Blue;
            dtTaoCi.Columns["dqbbs"].HeaderCell.Style.ForeColor = Color.Red;
            dtTaoCi.Columns["djll"].HeaderCell.Style.ForeColor = Color.Red;
            dvYzs.Columns["zysZtc"].HeaderCell.Style.ForeColor = Color.Blue;
            dvYzs.Columns["yzsBbsl"].HeaderCell.Style.ForeColor = Color.Red;
            dvYzs.Columns["yzsZhl"].HeaderCell.Style.ForeColor = Color.Red;
        }

        /// <summary>
        /// 初始化二级类目：SLm.xml 里父类目为 cid 的各类目，像 fLmBind 那样绑定（显示 lmName，值 lmID）。
        /// 首项空白，选它时按一级类目查询
        /// </summary>
        public void sLmBind(string cid)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load("SLm.xml");
            XmlNodeList xml = xmlDoc.SelectSingleNode("itemcats_get_response").SelectSingleNode("item_cats").ChildNodes;
            DataTable lmdt = new DataTable();
            lmdt.Columns.Add("lmName", typeof(string));
            lmdt.Columns.Add("lmID", typeof(string));
            lmdt.Rows.Add("", "");
            foreach (XmlNode xn2 in xml)
            {
                if (cid == xn2.SelectSingleNode("parent_cid").InnerText)
                {
                    lmdt.Rows.Add(xn2.SelectSingleNode("name").InnerText, xn2.SelectSingleNode("cid").InnerText);
                }
            }
            sLm.DataSource = lmdt;
            sLm.DisplayMember = "lmName";
            sLm.ValueMember = "lmID";
        }
    }
}
