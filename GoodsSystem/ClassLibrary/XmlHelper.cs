using System.Xml;

namespace ClassLibrary
{
    public static class XmlHelper
    {
        /// <summary>
        /// 取第一个名为 nodeName 的节点的文本，没有该节点时返回 ""
        /// </summary>
        public static string GetXmlNodeValue(XmlDocument doc, string nodeName)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(nodeName);
            return nodes.Count > 0 ? nodes[0].InnerText : "";
        }
    }
}
