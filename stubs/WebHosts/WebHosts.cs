// Stand-in for the web hosts GoodsSystem and RalleMex talk to: the keyword suggestion services
// (suggest.taobao.com, s.taobao.com, suggestion.baidu.com, w.sugg.sogou.com, www.soso.com), the data
// cube mofang.taobao.com, the ad system subway.simba.taobao.com, the sign-in hosts login.taobao.com and
// member1.taobao.com, the open API gw.api.taobao.com (taobao.itemcats.get) and the program's SOAP
// services on ws.goodssystem.local (Update.asmx, and Service.asmx, whose licence check always refuses).
// One small HTTP/1.1 server on 127.0.0.1, reached as an HTTP proxy (http_proxy); every reply is
// computed from the request, the word list words.txt and the program's category files.
// Start: mono WebHosts.exe <port> [categoryDir]
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebHosts
{
    class Request
    {
        public string Method, Host, Path, Query = "", Body = "";
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Url { get { return "http://" + Host + Path + (Query == "" ? "" : "?" + Query); } }

        // A parameter of the query string or of a form body, decoded (UTF-8).
        public string Param(string name)
        {
            foreach (string pair in (Query + "&" + Body).Split('&'))
                if (pair.StartsWith(name + "="))
                    return Uri.UnescapeDataString(pair.Substring(name.Length + 1));
            return null;
        }

        public string Cookie(string name)
        {
            string all;
            if (!Headers.TryGetValue("Cookie", out all)) return null;
            foreach (string c in all.Split(';'))
                if (c.Trim().StartsWith(name + "="))
                    return Uri.UnescapeDataString(c.Trim().Substring(name.Length + 1));
            return null;
        }
    }

    class Reply
    {
        public int Status;
        public string Body, Type;
        public List<string> Headers = new List<string>();

        public Reply(string body, string type = "text/html; charset=utf-8", int status = 200)
        {
            Body = body; Type = type; Status = status;
        }

        public static Reply Redirect(string location)
        {
            var r = new Reply("<html><body><a href=\"" + location + "\">moved</a></body></html>", "text/html; charset=utf-8", 302);
            r.Headers.Add("Location: " + location);
            return r;
        }
    }

    // Figures of one keyword, fixed for a word and scaled by the days of the period asked for.
    class Stat
    {
        public string Word;
        public long Pv, Uv, Clicks, MallClicks, Items, Deals, ZtcDeals;
        public double MallRatio, Ctr, Cvr, Price, Share;

        public Stat(string word, int days)
        {
            uint h = Program.Hash(word);
            Word = word;
            Pv = (300 + h % 30000) * days;
            Uv = Pv * (45 + h / 7 % 40) / 100;
            Clicks = Pv * (30 + h / 11 % 50) / 100;
            MallRatio = (20 + h / 13 % 60) / 100.0;
            MallClicks = (long)(Clicks * MallRatio);
            Ctr = Math.Round((double)Clicks / Pv, 4);
            Items = 1000 + h / 17 % 500000;
            Cvr = (1 + h / 19 % 80) / 1000.0;
            Deals = (long)(Clicks * Cvr);
            ZtcDeals = Deals * (h / 23 % 50) / 100;
            Price = (5 + h / 29 % 300) / 100.0;
        }
    }

    class Program
    {
        static string[] Words;
        static List<XElement> Cats = new List<XElement>();
        const string DefaultNick = "tbseller";

        static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Words = File.ReadAllLines(System.IO.Path.Combine(dir, "words.txt"), Encoding.UTF8).Select(w => w.Trim()).Where(w => w != "").Distinct().ToArray();
            string data = args.Length > 1 ? args[1] : null;
            for (var d = new DirectoryInfo(dir); data == null && d != null; d = d.Parent)
                if (File.Exists(System.IO.Path.Combine(d.FullName, "GoodsSystem", "data", "FLm.xml")))
                    data = System.IO.Path.Combine(d.FullName, "GoodsSystem", "data");
            foreach (string f in new[] { "FLm.xml", "SLm.xml", "TLm.xml" })
                if (data != null && File.Exists(System.IO.Path.Combine(data, f)))
                    Cats.AddRange(XDocument.Load(System.IO.Path.Combine(data, f)).Descendants("item_cat"));
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("WebHosts on 127.0.0.1:" + port + ", " + Words.Length + " words, " + Cats.Count + " categories from " + data);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static string ReadLine(Stream s)
        {
            var b = new List<byte>();
            int c;
            while ((c = s.ReadByte()) >= 0 && c != '\n') b.Add((byte)c);
            return c < 0 && b.Count == 0 ? null : Encoding.UTF8.GetString(b.ToArray()).TrimEnd('\r');
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream ns = client.GetStream();
                    var input = new BufferedStream(ns);
                    string line = ReadLine(input), h, v;
                    if (line == null) return;
                    string[] parts = line.Split(' ');
                    if (parts.Length < 2) return;
                    var r = new Request { Method = parts[0] };
                    while (!string.IsNullOrEmpty(h = ReadLine(input)))
                        if (h.IndexOf(':') > 0) r.Headers[h.Substring(0, h.IndexOf(':')).Trim()] = h.Substring(h.IndexOf(':') + 1).Trim();
                    Reply reply;
                    if (r.Headers.TryGetValue("Expect", out v) && v.ToLower() == "100-continue")
                        Write(ns, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                    if (r.Headers.TryGetValue("Content-Length", out v))
                    {
                        var body = new byte[int.Parse(v)];
                        for (int n = 0, got; n < body.Length; n += got)
                            if ((got = input.Read(body, n, body.Length - n)) <= 0) break;
                        r.Body = Encoding.UTF8.GetString(body);
                    }
                    string t = parts[1];
                    int p = t.IndexOf("://");
                    if (p > 0)
                    {
                        t = t.Substring(p + 3);
                        int s = t.IndexOf('/');
                        r.Host = s < 0 ? t : t.Substring(0, s);
                        t = s < 0 ? "/" : t.Substring(s);
                    }
                    else
                        r.Host = r.Headers.TryGetValue("Host", out v) ? v : "";
                    r.Host = r.Host.Split(':')[0].ToLower();
                    int q = t.IndexOf('?');
                    r.Path = q < 0 ? t : t.Substring(0, q);
                    r.Query = q < 0 ? "" : t.Substring(q + 1);
                    try { reply = Dispatch(r) ?? new Reply("No such page: " + r.Url, "text/plain", 404); }
                    catch (Exception ex) { reply = new Reply(ex.Message, "text/plain", 500); }
                    Console.WriteLine(r.Method + " " + r.Url + " -> " + reply.Status);
                    byte[] data = Encoding.UTF8.GetBytes(reply.Body);
                    var head = new StringBuilder("HTTP/1.1 " + reply.Status + " " + (reply.Status == 200 ? "OK" : reply.Status == 302 ? "Found" : reply.Status == 404 ? "Not Found" : "Internal Server Error") + "\r\n");
                    head.Append("Content-Type: " + reply.Type + "\r\n");
                    foreach (string x in reply.Headers) head.Append(x + "\r\n");
                    // HttpWebAgent finds the body end only by this exact "Content-Length: " header.
                    head.Append("Content-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
                    Write(ns, Encoding.UTF8.GetBytes(head.ToString()).Concat(data).ToArray());
                }
                catch (IOException) { }
                catch (SocketException) { }
            }
        }

        static void Write(Stream s, byte[] b)
        {
            s.Write(b, 0, b.Length);
            s.Flush();
        }

        static Reply Dispatch(Request r)
        {
            string p = r.Path;
            switch (r.Host)
            {
                case "suggest.taobao.com":
                    if (p != "/sug") return null;
                    return new Reply((r.Param("callback") ?? "callback") + "({\"result\":[" + string.Join(",", Related(r.Param("q"), 10, false).Select(w => "[\"" + w + "\",\"" + new Stat(w, 1).Items + "\"]")) + "]})", "text/javascript; charset=utf-8");
                case "s.taobao.com":
                    if (p != "/search") return null;
                    string q = Clean(r.Param("q")), dds = string.Concat(Related(q, 9, false).Where(w => w != q).Select(w => "<dd><a href=\"http://s.taobao.com/search?q=" + Uri.EscapeDataString(w) + "\">" + w + "</a></dd>"));
                    return new Reply("<html><head><title>" + q + " - 淘宝搜索</title></head><body><div class=\"result\">" + q + "</div>"
                        + (dds == "" ? "" : "<dl class=\"related-search\"><dt>您是不是要找：</dt>" + dds + "</dl>") + "</body></html>");
                case "suggestion.baidu.com":
                    if (p != "/su") return null;
                    return new Reply((r.Param("cb") ?? "window.baidu.sug") + "({q:\"" + Clean(r.Param("wd")) + "\",p:false,s:[" + Quoted(Related(r.Param("wd"), 10, false)) + "]});", "text/javascript; charset=utf-8");
                case "w.sugg.sogou.com":
                    if (p != "/sugg/ajaj_json.jsp") return null;
                    return new Reply("window.sogou.sug([\"" + Clean(r.Param("key")) + "\",[" + Quoted(Related(r.Param("key"), 10, false)) + "]],-1);", "text/javascript; charset=utf-8");
                case "www.soso.com":
                    if (p != "/smart_web.q") return null;
                    // The query, then each word closed by 0, the words separated by a line "0".
                    var soso = Related(r.Param("w"), 10, false);
                    return new Reply(soso.Count == 0 ? "" : Clean(r.Param("w")) + "0" + string.Join("0\n0", soso) + "0\n", "text/plain; charset=utf-8");
                case "mofang.taobao.com":
                    return Mofang(r);
                case "subway.simba.taobao.com":
                    return Subway(r);
                case "login.taobao.com":
                    // Any sign-in URL signs in (as TPL_username if given) and goes on to redirectURL.
                    string nick = r.Param("TPL_username") ?? r.Cookie("_nk_") ?? DefaultNick;
                    Reply login = Reply.Redirect(r.Param("redirectURL") ?? "http://subway.simba.taobao.com/home.htm?sign_subuser=1");
                    login.Headers.Add("Set-Cookie: _nk_=" + Uri.EscapeDataString(nick) + "; Domain=.taobao.com; Path=/");
                    return login;
                case "member1.taobao.com":
                    return p == "/member/yahoo_subway_entry.htm" ? Reply.Redirect("http://subway.simba.taobao.com/home.htm?" + r.Query) : null;
                case "gw.api.taobao.com":
                    if (p != "/router/rest") return null;
                    var xml = new XElement("itemcats_get_response");
                    var kids = Cats.Where(c => (string)c.Element("parent_cid") == r.Param("parent_cid")).ToList();
                    if (r.Param("method") != "taobao.itemcats.get")
                        xml = new XElement("error_response", new XElement("code", 22), new XElement("msg", "Invalid method"));
                    else if (kids.Count > 0)
                        xml.Add(new XElement("item_cats", kids));
                    return new Reply("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xml.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
                case "ws.goodssystem.local":
                    return p.ToLower() == "/update.asmx" || p.ToLower() == "/service.asmx" ? Soap(r, p.ToLower() == "/update.asmx") : null;
            }
            return null;
        }

        static Reply Mofang(Request r)
        {
            string p = r.Path, nick = r.Cookie("_nk_");
            if (p == "/s" || p == "/p")
            {
                Reply go = Reply.Redirect("http://mofang.taobao.com" + p + "/");
                if (nick == null) go.Headers.Add("Set-Cookie: _nk_=" + DefaultNick + "; Domain=.taobao.com; Path=/");
                return go;
            }
            if (!p.StartsWith("/s/") && !p.StartsWith("/p/")) return null;
            int days = 1;
            DateTime d1, d2;
            if (DateTime.TryParse(Segment(p, "r1:"), out d1) && DateTime.TryParse(Segment(p, "r2:"), out d2))
                days = Math.Max(1, (int)(d2 - d1).TotalDays + 1);
            if (p.Contains("/proxy/query/1022/") || p.Contains("/proxy/query/1128/"))
            {
                // Keyword report: the keyword asked for, then the words next to it.
                string q = Clean(Uri.UnescapeDataString(p.Substring(p.IndexOf("/query:") + 7)));
                var stats = new[] { q }.Concat(Related(q, 10, true)).Where(w => w != "").Distinct().Take(10).Select(w => new Stat(w, days)).ToList();
                double total = stats.Sum(s => s.Pv);
                return new Reply("[[" + string.Join(",", stats.Select(s => "{\"kw\":\"" + s.Word + "\",\"uv\":" + s.Uv + ",\"pv\":" + s.Pv + ",\"zb\":" + Num(s.Pv / total)
                    + ",\"dj\":" + s.Clicks + ",\"sc\":" + Num(s.MallRatio) + ",\"ct\":" + Num(s.Ctr) + ",\"cj\":" + s.Deals + ",\"bbcn\":" + s.Items + ".0,\"zh\":" + Num(s.Cvr)
                    + ",\"pp\":" + s.Price.ToString("0.00", CultureInfo.InvariantCulture) + "}")) + "]]", "application/json; charset=utf-8");
            }
            if (p.Contains("/proxy/query/880/") || p.Contains("/proxy/query/1120/"))
            {
                // Category report: words naming the category or one of its subcategories first.
                string cid = Segment(p, "cid:");
                var names = Cats.Where(c => (string)c.Element("cid") == cid || (string)c.Element("parent_cid") == cid).SelectMany(c => ((string)c.Element("name")).Split('/')).ToList();
                var stats = Words.OrderBy(w => names.Any(n => w.Contains(n)) ? 0 : 1).ThenBy(w => Hash(cid + w)).Take(20).Select(w => new Stat(w, days)).ToList();
                return new Reply("[[" + string.Join(",", stats.Select(s => p.Contains("/880/")
                    ? "{\"kwd\":\"" + s.Word + "\",\"sss\":" + s.Pv + ",\"scd\":" + s.MallClicks + ",\"clk\":" + (s.Clicks - s.MallClicks) + ",\"ssr\":" + s.Uv + ",\"cjs\":" + (s.Deals - s.ZtcDeals)
                        + ",\"ztj\":" + s.ZtcDeals + ",\"ppc\":" + s.Price.ToString("0.00", CultureInfo.InvariantCulture) + "}"
                    : "{\"kw\":\"" + s.Word + "\",\"rs\":" + s.Uv + ",\"cs\":" + s.Pv + ",\"dj\":" + s.Clicks + ",\"sc\":" + Num(s.MallRatio) + ",\"cl\":" + Num(s.Ctr) + ",\"cj\":" + s.Deals
                        + ",\"zh\":" + Num(s.Cvr) + ",\"pp\":" + s.Price.ToString("0.00", CultureInfo.InvariantCulture) + "}")) + "]]", "application/json; charset=utf-8");
            }
            if (p.EndsWith("/metauser/get"))
            {
                // The user's categories: each top category with up to two of its subcategories.
                var rows = new List<string>();
                foreach (XElement top in Cats.Where(c => (string)c.Element("parent_cid") == "0"))
                {
                    string cid = (string)top.Element("cid");
                    var subs = Cats.Where(c => (string)c.Element("parent_cid") == cid).Select(c => (string)c.Element("cid")).Take(2).DefaultIfEmpty(cid);
                    rows.AddRange(subs.Select(s => "{\"level2\":\"" + s + "\",\"level1\":\"" + cid + "\"}"));
                }
                return new Reply("[" + string.Join(",", rows) + "]", "application/json; charset=utf-8");
            }
            // The landing page: the user's main category, picked by nick, in the page script.
            nick = nick ?? DefaultNick;
            var tops = Cats.Where(c => (string)c.Element("parent_cid") == "0").ToList();
            XElement main = tops.Count == 0 ? null : tops[(int)(Hash(nick) % tops.Count)];
            Reply page = new Reply("<html><head><title>数据魔方</title></head><body><script type=\"text/javascript\">var user = {cid: '" + (main == null ? "0" : (string)main.Element("cid"))
                + "', cname: '" + (main == null ? "" : ((string)main.Element("name")).Replace("'", "")) + "'};</script><div>" + Clean(nick) + "</div></body></html>");
            page.Headers.Add("Set-Cookie: mf_" + p[1] + "=" + Hash(nick + p[1]) + "; Path=/");
            return page;
        }

        static Reply Subway(Request r)
        {
            if (r.Path == "/home.htm")
            {
                string nick = r.Cookie("_nk_");
                if (nick == null)
                    return Reply.Redirect("https://login.taobao.com/member/login.jhtml?redirectURL=" + Uri.EscapeDataString(r.Url));
                nick = Clean(nick);
                Reply page = new Reply("<html><head><title>淘宝直通车</title></head><body><script type=\"text/javascript\">var BPENV = {};BPENV.nick=\"" + nick + "\";BPENV.imgprefix=\"/img/\";var __token='"
                    + Hash(nick).ToString("x8") + "';/* name=\"campIds\" value='" + (1000000 + Hash("camp" + nick) % 9000000) + "' */</script><div>" + nick + "</div></body></html>");
                page.Headers.Add("Set-Cookie: _tb_token_=" + Hash(nick).ToString("x8") + "; Path=/");
                return page;
            }
            if (r.Path != "/bidword/recommendRelative.htm") return null;
            // Words related to the posted keyword: word, searches, average price.
            var rows = Related(r.Param("query.keyWord"), 10, true).Select(w => new Stat(w, 1));
            return new Reply("[" + string.Join(",", rows.Select(s => "[\"" + s.Word + "\",\"" + s.Pv + "\",\"" + s.Price.ToString("0.00", CultureInfo.InvariantCulture) + "\"]")) + "]", "text/html;charset=UTF-8");
        }

        static Reply Soap(Request r, bool update)
        {
            XElement call;
            try { call = XDocument.Parse(r.Body).Root.Elements().First(e => e.Name.LocalName == "Body").Elements().First(); }
            catch (Exception) { return null; }
            string m = call.Name.LocalName, result = null;
            if (m == "GetVerNumer" && update) result = "<GetVerNumerResult>" + WebUtility.HtmlEncode(ConfigurationManager.AppSettings["VerNumer"] ?? "1.0.0") + "</GetVerNumerResult>";
            // The licence service knows no customer: it always answers an empty array.
            if (m == "GetCustInfo" && !update) result = "<GetCustInfoResult />";
            string env = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>";
            if (result == null)
                return new Reply(env + "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown method " + m + "</faultstring></soap:Fault></soap:Body></soap:Envelope>", "text/xml; charset=utf-8", 500);
            return new Reply(env + "<" + m + "Response xmlns=\"http://tempuri.org/\">" + result + "</" + m + "Response></soap:Body></soap:Envelope>", "text/xml; charset=utf-8");
        }

        // Words containing the query, those starting with it first; a query no word contains is
        // shortened from its end until one does. With pad, the other words follow in an order
        // fixed by the query, so that n words always come back.
        static List<string> Related(string q, int n, bool pad)
        {
            q = Clean(q);
            var list = new List<string>();
            for (string s = q; s.Length > 0 && list.Count == 0; s = s.Substring(0, s.Length - 1))
                list = Words.Where(w => w.Contains(s)).OrderBy(w => w.StartsWith(s) ? 0 : 1).ThenBy(w => w.Length).ThenBy(w => w, StringComparer.Ordinal).ToList();
            if (pad) list.AddRange(Words.Except(list).OrderBy(w => Hash(q + w)));
            return list.Take(n).ToList();
        }

        // Keeps out the characters that would break the replies' formats.
        static string Clean(string s)
        {
            return new string((s ?? "").Where(c => "\"'{}[],<>&\r\n".IndexOf(c) < 0).ToArray()).Trim();
        }

        static string Quoted(List<string> words)
        {
            return string.Join(",", words.Select(w => "\"" + w + "\""));
        }

        static string Num(double d)
        {
            return d.ToString("0.####", CultureInfo.InvariantCulture);
        }

        // The text of the path segment after key, e.g. "cid:" in ".../cid:16/r1:...".
        static string Segment(string path, string key)
        {
            int i = path.IndexOf("/" + key);
            return i < 0 ? "" : Uri.UnescapeDataString(path.Substring(i + key.Length + 1).Split('/')[0]);
        }

        // FNV-1a over the UTF-8 bytes: the same number for the same word on every run.
        public static uint Hash(string s)
        {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(s)) h = (h ^ b) * 16777619;
            return h;
        }
    }
}
