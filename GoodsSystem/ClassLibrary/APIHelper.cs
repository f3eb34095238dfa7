using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;

namespace ClassLibrary
{
    public static class APIHelper
    {
        /// <summary>
        /// 调用淘宝开放平台 taobao.itemcats.get，取 parentCid 的子类目（cid,parent_cid,name,is_parent），返回 xml 文档
        /// </summary>
        public static XmlDocument GetAllLm(int parentCid, string appKey, string appSecret)
        {
            string[,] ps = {
                { "method", "taobao.itemcats.get" }, { "app_key", appKey }, { "parent_cid", parentCid.ToString() },
                { "fields", "cid,parent_cid,name,is_parent" }, { "format", "xml" }, { "v", "2.0" },
                { "timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "sign_method", "md5" } };
            // 签名：参数按名排序后 secret + 名值串 + secret 取 md5，大写十六进制
            SortedDictionary<string, string> sorted = new SortedDictionary<string, string>(StringComparer.Ordinal);
            StringBuilder url = new StringBuilder("http://gw.api.taobao.com/router/rest?");
            for (int i = 0; i < ps.GetLength(0); i++)
            {
                sorted.Add(ps[i, 0], ps[i, 1]);
                url.Append(ps[i, 0]).Append('=').Append(HttpUtility.UrlEncode(ps[i, 1], Encoding.UTF8)).Append('&');
            }
            StringBuilder sign = new StringBuilder(appSecret);
            foreach (KeyValuePair<string, string> p in sorted)
            {
                sign.Append(p.Key).Append(p.Value);
            }
            sign.Append(appSecret);
            byte[] md5 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(sign.ToString()));
            url.Append("sign=").Append(BitConverter.ToString(md5).Replace("-", ""));

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(HtmlHelper.GetHtml(url.ToString(), false, ""));
            return doc;
        }
    }
}
