namespace RalleMex.ClassLibrary
{
    public static class HtmlHelper
    {
        /// <summary>
        /// 交给本程序的 Form1.GetHtml
        /// </summary>
        public static string GetHtml(string url, bool AddCookies, string cookies)
        {
            return Form1.GetHtml(url, AddCookies, cookies);
        }
    }
}
