using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Tests
{
    public class WebAgentTests
    {
        // 只接一个连接的 HTTP 服务：读到以 end 结尾的请求后写回 reply，hold 毫秒后关闭；call 向它的端口发请求，返回它收到的请求
        private static string Exchange(string end, string reply, System.Action<int> call, int hold = 200)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string request = null;
            var server = new Thread(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    var buf = new byte[4096];
                    var sb = new StringBuilder();
                    while (!sb.ToString().EndsWith(end))
                        sb.Append(Encoding.UTF8.GetString(buf, 0, stream.Read(buf, 0, buf.Length)));
                    request = sb.ToString();
                    byte[] data = Encoding.ASCII.GetBytes(reply);
                    stream.Write(data, 0, data.Length);
                    Thread.Sleep(hold);
                }
            });
            server.Start();
            call(((IPEndPoint)listener.LocalEndpoint).Port);
            server.Join();
            listener.Stop();
            return request;
        }

        // 向本机 port 发直通车取词那样的 POST，返回回复体
        private static string Post(int port, string data)
        {
            var agent = new WebAgent.HttpWebAgent { UseProxy = false, Method = "POST", Cookie = "c=1", PostData = data };
            agent.Url = "http://127.0.0.1:" + port + "/bidword/recommendRelative.htm?token=t";
            return Encoding.UTF8.GetString(agent.UploadData());
        }

        // 直通车取词靠它发 POST：回复体按 Content-Length 收完整，请求带 Cookie 与正文，Content-Length 是正文编码后的字节数；
        // 分块的回复一次读到、连接不关时，见到结束标记就返回（块长行留在回复体里）
        [Fact]
        public void PostReturnsTheBodyAndSendsCookieAndData()
        {
            string body = null;
            string request = Exchange("a=1", "HTTP/1.1 200 OK\r\nContent-Length: 12\r\n\r\n[[\"kw\",\"1\"]]", port => body = Post(port, "a=1"));
            Assert.Equal("[[\"kw\",\"1\"]]", body);
            Assert.StartsWith("POST /bidword/recommendRelative.htm?token=t HTTP/1.1", request);
            Assert.Contains("Cookie: c=1", request);
            Assert.Contains("\r\nContent-Length: 5\r\n", Exchange("a=中", "HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n", port => Post(port, "a=中")));
            var watch = Stopwatch.StartNew();
            Exchange("a=1", "HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\n\r\n4\r\nbody\r\n0\r\n\r\n", port => { body = Post(port, "a=1"); watch.Stop(); }, 3000);
            Assert.Equal("4\r\nbody\r\n0\r\n\r\n", body);
            Assert.InRange(watch.ElapsedMilliseconds, 0, 1500);
        }

        // GET：请求行带路径与查询串、Host 带端口，没有正文头；回复没有 Content-Length 时读到对方关闭；
        // Cookie 换成回复各 Set-Cookie 的"名=值"（没有属性的也算）；连不上时得到一个 0 字节
        [Fact]
        public void GetReadsToTheCloseAndTakesTheReplyCookies()
        {
            string body = null;
            int at = 0;
            var agent = new WebAgent.HttpWebAgent { UseProxy = false, Cookie = "c=1" };
            string request = Exchange("\r\n\r\n", "HTTP/1.1 200 OK\r\nSet-Cookie: a=1; path=/\r\nSet-Cookie: b=2\r\n\r\nbody", port =>
            {
                at = port;
                agent.Url = "http://127.0.0.1:" + port + "/sug?q=1";
                body = Encoding.UTF8.GetString(agent.UploadData());
            });
            Assert.Equal("body", body);
            Assert.StartsWith("GET /sug?q=1 HTTP/1.1\r\n", request);
            Assert.Contains("\r\nHost: 127.0.0.1:" + at + "\r\n", request);
            Assert.DoesNotContain("Content-", request);
            Assert.Equal("a=1; b=2", agent.Cookie);
            Assert.Equal(new byte[] { 0 }, new WebAgent.HttpWebAgent { UseProxy = false, Url = "http://127.0.0.1:" + at + "/" }.UploadData());
        }
    }
}
