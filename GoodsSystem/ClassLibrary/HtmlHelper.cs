namespace ClassLibrary
{
    public static class HtmlHelper
    {
        public static string GetHtml(string url, bool AddCookies, string cookies)
        {
            return GoodsSystem.Form1.GetHtml(url, AddCookies, cookies);
        }
    }
}
