/*
 * Sends one HTTP/1.1 request over a raw TCP socket and returns the response body. UploadData
 * starts UploadData_Thread on a new thread and polls the shared _complete flag. The worker builds
 * the header with CreateHeader, connects directly or through an IP-address proxy and sends the
 * request. It reads until Content-Length is reached, a chunked end marker is seen or the
 * connection closes, then strips the header, keeps the Set-Cookie values in Cookie and, with
 * UnZip, gunzips the body. A failed step gives a one-byte array holding zero.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.GZip;
using System.Threading;
namespace WebAgent
{
    public class HttpWebAgent
    {
        private const string SPACE = " ";
        private const string RN = "\r\n";
        private int _proxyport = 0;
        private string _proxyhost;
        private string _host;
        private string _webhost;
        private string _spath = "/";
        private int _port = 80;
        /// <summary>
        /// Set once a response has been read, so the next CreateHeader starts again from the
        /// default header instead of appending to the one already built. Setting Header clears it,
        /// so the caller's header is used as the base.
        /// </summary>
        private bool _headerflag = false;
        private bool _unzip = false;
        /// <summary>
        /// Written by the worker thread when it has finished or failed, and polled by UploadData
        /// every 10 ms.
        /// </summary>
        private bool _complete = false;
        /// <summary>
        /// Response body of the last request, or a single zero byte when it failed or timed out.
        /// </summary>
        private byte[] acceptbuffer;
        private bool _useproxy = false;
        /// <summary>
        /// 以GZIP方式获取数据
        /// </summary>
        public bool UnZip
        {
            // Write-only; when true, the body is gunzipped after it has been read.
            set
            {
                _unzip = value;
            }
        }
        private string _defaultheader = "Accept: image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*\r\nAccept-Language: zh-cn\r\nUser-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; Maxthon; .NET CLR 1.1.4322)";

        #region HttpWebAgent 的属性
        /// <summary>
        /// 代理IP地址
        /// </summary>
        public string ProxyHost
        {
            set
            {
                _proxyhost = value;
            }
        }
        /// <summary>
        /// 代理端口
        /// </summary>
        public int ProxyPort
        {
            set
            {
                _proxyport = value;
            }
        }
        /// <summary>
        /// 是否启用代理
        /// </summary>
        public bool UseProxy
        {
            set
            {
                _useproxy = value;
            }
        }
        /// <summary>
        /// Byte length of the response header including its blank line, which is where the body
        /// starts in the received bytes; it is 0 until that blank line is found.
        /// </summary>
        private int _ahl;
        /// <summary>
        /// 超时时间
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }
        private int _timeout;

        /// <summary>
        /// 默认编码
        /// </summary>
        public System.Text.Encoding Encod
        {
            get { return _encod; }
            set { _encod = value; }
        }
        /// <summary>
        /// 请求模式 GET/POST
        /// </summary>
        public string Method
        {
            get { return _method; }
            set { _method = value; }
        }
        private string _cookie;
        private string _method;

        private string _referer;
        /// <summary>
        /// 引用地址
        /// </summary>
        public string Referer
        {
            get { return _referer; }
            set { _referer = value; }
        }
        /// <summary>
        /// 仅在取数据后可以获取Cookie
        /// </summary>
        public string Cookie
        {
            get { return _cookie; }
            set { _cookie = value; }
        }
        private string _url;
        /// <summary>
        /// 访问地址
        /// </summary>
        public string Url
        {
            get { return _url; }
            set
            {
                _url = value;
            }
        }

        private string _postdata;
        /// <summary>
        /// POST时使用的数据
        /// </summary>
        public string PostData
        {
            get { return _postdata; }
            set { _postdata = value; }
        }

        private string _header;
        /// <summary>
        /// 访问头
        /// </summary>
        public string Header
        {
            get { return _header; }
            set
            {
                _headerflag = false;
                _header = value;
            }
        }

        private string _other;
        /// <summary>
        /// 其它HEADER模式
        /// </summary>
        public string Other
        {
            get { return _other; }
            set { _other = value; }
        }

        /// <summary>
        /// 返回的头部长度
        /// </summary>
        public int AcHeaderLength
        {
            get { return _ahl; }
        }
        private System.Text.Encoding _encod;
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public HttpWebAgent()
        {
            // Encoding.Default is the system ANSI code page on .NET Framework. The same encoding
            // turns the request into bytes, counts Content-Length, reads the response header for
            // cookies and decodes gunzipped text.
            _encod = System.Text.Encoding.Default;
            _timeout = 20000;
            _method = "GET";
            // The http_proxy setting (e.g. http://127.0.0.1:8080, the host an IP address) sends the
            // requests through that proxy, as HttpWebRequest does under Mono.
            Uri proxy;
            IPAddress proxyip;
            // Only an IP address is taken as the proxy host, because UploadData_Thread reads
            // _proxyhost with IPAddress.Parse and does no DNS lookup for it.
            if (Uri.TryCreate(Environment.GetEnvironmentVariable("http_proxy"), UriKind.Absolute, out proxy) && IPAddress.TryParse(proxy.Host, out proxyip))
            {
                _useproxy = true;
                _proxyhost = proxy.Host;
                _proxyport = proxy.Port;
            }
        }

        /// <summary>
        /// POST方式提交数据
        /// </summary>
        /// <param name="postData">提交的数据</param>
        /// <returns>返回的数据</returns>
        public byte[] UploadData(string postData)
        {
            // Stores the body and then sends it as UploadData() does; the body is only sent when
            // Method is "POST".
            _postdata = postData;
            return UploadData();
        }

        /// <summary>
        /// 创建头
        /// </summary>
        private void CreateHeader()
        {
            if (_headerflag)
            {
                _header = null;
            }
            if (_header == null)
            {
                _header = _defaultheader;
            }
            // Only POST gets the form content type and a Content-Length; GET sends the header as
            // built so far.
            if (_method == "POST")
            {
                int L = 0;
                // The body is sent encoded with _encod, so its length is counted in those bytes.
                if (_postdata != null) L = _encod.GetByteCount(_postdata);
                _header += "\r\nAccept-Encoding: gzip, deflate";
                _header += "\r\nContent-Type: application/x-www-form-urlencoded";
                _header += "\r\nContent-Length: " + L;
                _header += "\r\nCache-Control: no-cache";
            }
            if (_referer != null)
            {
                _header += "\r\nReferer: " + _referer;
            }
            if (_other != null)
            {
                _header += "\r\n" + _other;
            }
            _url = _url.Replace("http://", "");
            int rp = _url.IndexOf("/");
            if (rp == -1)
            {
                _webhost = _url;
                _spath = "/";
            }
            else
            {
                _webhost = _url.Substring(0, rp);
                _spath = _url.Substring(rp, _url.Length - rp);
            }
            int pp = _webhost.IndexOf(":");
            if (pp > -1)
            {
                _host = _webhost.Substring(0, pp);
                try
                {
                    // A port that is not a number, as in "host:x", falls back to 80, as does a
                    // host with no ':'.
                    _port = int.Parse(_webhost.Substring(pp + 1, _webhost.Length - pp - 1));
                }
                catch
                {
                    _port = 80;
                }
            }
            else
            {
                _host = _webhost;
                _port = 80;
            }

            // Host keeps the port as the URL wrote it.
            _header += "\r\nHost: " + _webhost;
            if (_cookie != null)
            {
                _header += "\r\nCookie: " + _cookie;
            }
            if (_useproxy)
                _header += "\r\nProxy-Connection: Keep-Alive";
            else
                _header += "\r\nConnection: Keep-Alive";
            // Each header line above begins with CRLF, so this ends the last line;
            // UploadData_Thread adds the second CRLF that closes the header block.
            _header += RN;
        }

        /// <summary>
        /// 设置数据写入状态
        /// </summary>
        /// <param name="obj">System.IAsyncResult 对象</param>
        private void myWriteCallBack(IAsyncResult obj)
        {
        }

        /// <summary>
        /// 上传数据
        /// </summary>
        private void UploadData_Thread()
        {
            // CreateHeader also fills _host, _port, _webhost and _spath, which the lines below
            // use.
            CreateHeader();
            byte[] sb = null, result = null;

            // Through a proxy, the request line needs the absolute URI, so the scheme and host (with
            // its port, if the URL gives one) are put in front of the path.
            if (_useproxy)
                _spath = "http://" + _webhost + _spath;
            // Example request line: "POST /a?b=1 HTTP/1.1\r\n", followed by the header lines.
            string ws = _method + " " + _spath + " HTTP/1.1\r\n";
            ws += _header;

            if (_method == "POST")
            {
                // A blank line, then the body with no trailing CRLF; the server reads exactly
                // Content-Length bytes of it.
                ws += RN + _postdata;
            }
            else
            {
                ws += RN;
            }

            result = _encod.GetBytes(ws);
            //
            //接收数据初始化参数
            //
            string head = "";             //HTTP返回头
            // -1 means no Content-Length was found, so the read ends only on the chunked end
            // marker, a closed connection or an error.
            int contentLength = -1;       //HTTP完整长度
            int intHeadLength = 0;        //HTTP返回头的长度
            bool isSuccess = false;       //是否接收完全
            int recvcount = 0;            //本次接收数大小
            int totalcount = 0;           //已接收总大小

            //定义socket接口
            Socket sockobj = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            IPEndPoint remoteEndPoint;
            if (_useproxy)
            {
                Console.WriteLine("User Proxy");
                // ProxyHost must hold an IP address here; a host name makes Parse throw.
                IPAddress proxyip = IPAddress.Parse(_proxyhost);
                remoteEndPoint = new IPEndPoint(proxyip, _proxyport);
            }
            else
            {
                IPHostEntry hostEntry;
                IPAddress ip;
                try
                {
                    // The first resolved address is used. One more try follows after a one-second
                    // pause, and a second failure ends the request with the zero-byte result.
                    hostEntry = Dns.Resolve(_host);
                    ip = hostEntry.AddressList[0];
                }
                catch
                {
                    Thread.Sleep(1000);
                    try
                    {
                        hostEntry = Dns.Resolve(_host);
                        ip = hostEntry.AddressList[0];
                    }
                    catch
                    {
                        // Setting the marker and _complete lets UploadData return at once instead
                        // of waiting for its time limit.
                        acceptbuffer = new byte[1];
                        acceptbuffer[0] = 0;
                        _complete = true;
                        return;
                    }
                }
                //链接至远程端口
                remoteEndPoint = new IPEndPoint(ip, _port);
            }

            try
            {
                sockobj.Connect(remoteEndPoint);//这里会出现当没有网络时,引发异常
            }
            catch (Exception)
            {
                acceptbuffer = new byte[1];
                acceptbuffer[0] = 0;
                _complete = true;
                return;
            }

            //发送请求信息
            try
            {
                sockobj.Send(result, result.Length, SocketFlags.None);
            }
            catch (Exception)
            {
                acceptbuffer = new byte[1];
                acceptbuffer[0] = 0;
                _complete = true;
                return;
            }



            // Reset for this response; until the header end is found, the start of the body is
            // unknown.
            _ahl = 0;

            //定义读取的对象
            byte[] buffer = new byte[1024];

            //开始分段获取				
            isSuccess = false;
            try
            {
                while (true)
                {
                    if (sb != null)
                    {
                        int nz = sb.Length;
                        // Stops when the body, meaning total bytes minus header, reaches
                        // Content-Length: with a 200-byte header and Content-Length 1000, the loop
                        // ends once 1200 bytes are held. Before the header is parsed contentLength
                        // is -1, so only the chunk marker can end the loop here.
                        if (((nz - _ahl) >= contentLength && contentLength > -1) || isSuccess)
                        {
                            //已获取完成
                            break;
                        }
                    }
                    //阻塞等待
                    recvcount = sockobj.Receive(buffer, buffer.Length, SocketFlags.None);

                    if (recvcount <= 0)
                    {//是否传输完毕
                        break;
                    }

                    //保存原始数据
                    totalcount += recvcount;
                    // On later reads, a new array of totalcount bytes gets the old bytes followed
                    // by this read's recvcount bytes, and each new position is checked for the
                    // chunked end marker.
                    byte[] tmpb = sb;
                    if (tmpb != null)
                    {
                        int cx = totalcount;
                        sb = new Byte[cx];
                        try
                        {
                            for (int ix = 0; ix < tmpb.Length; ix++)
                            {
                                sb[ix] = tmpb[ix];
                            }
                            for (int i = tmpb.Length; i < cx; i++)
                            {
                                sb[i] = buffer[i - tmpb.Length];
                                if (buffer.Length >= i - tmpb.Length + 7)
                                {
                                    try
                                    {
                                        //分块传输的结束标记
                                        if (buffer[i - tmpb.Length] == '\r'
                                            && buffer[i - tmpb.Length + 1] == '\n'
                                            && buffer[i - tmpb.Length + 2] == '0'
                                            && buffer[i - tmpb.Length + 3] == '\r'
                                            && buffer[i - tmpb.Length + 4] == '\n'
                                            && buffer[i - tmpb.Length + 5] == '\r'
                                            && buffer[i - tmpb.Length + 6] == '\n')
                                        {
                                            isSuccess = true;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            //读取保存返回头
                            if (_ahl == 0)
                            {
                                for (int i = 0; i < sb.Length; i++)
                                {
                                    if (i + 3 < sb.Length)
                                    {
                                        if (sb[i] == '\r'
                                            && sb[i + 1] == '\n'
                                            && sb[i + 2] == '\r'
                                            && sb[i + 3] == '\n'
                                            && _ahl == 0)
                                        {
                                            intHeadLength = i + 4;
                                            _ahl = intHeadLength;
                                            head = System.Text.UTF8Encoding.UTF8.GetString(sb, 0, i + 4);
                                            // Matching is case-sensitive: "Content-Length:
                                            // 512\r\n" yields 512, while a lower-case header name
                                            // leaves contentLength at -1.
                                            if (head.IndexOf("Content-Length: ") > -1)
                                            {
                                                int pp = head.IndexOf("Content-Length: ");
                                                string len = head.Substring(pp);
                                                pp = len.IndexOf("\r");
                                                len = len.Substring("Content-Length: ".Length, pp - "Content-Length: ".Length);
                                                contentLength = int.Parse(len);
                                            }
                                        }
                                    }
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {//保存返回
                        // First read: copies the bytes and looks for both the header end and the
                        // chunk marker within this read alone.
                        sb = new Byte[recvcount];
                        for (int i = 0; i < recvcount; i++)
                        {
                            try
                            {
                                sb[i] = buffer[i];
                                if (i + 3 < buffer.Length)
                                {
                                    //读取保存返回头
                                    if (buffer[i] == '\r'
                                        && buffer[i + 1] == '\n'
                                        && buffer[i + 2] == '\r'
                                        && buffer[i + 3] == '\n'
                                        && _ahl == 0)
                                    {
                                        intHeadLength = i + 4;
                                        _ahl = intHeadLength;
                                        head = System.Text.UTF8Encoding.UTF8.GetString(buffer, 0, i + 4);
                                        if (head.IndexOf("Content-Length: ") > -1)
                                        {
                                            int pp = head.IndexOf("Content-Length: ");
                                            string len = head.Substring(pp);
                                            pp = len.IndexOf("\r");
                                            len = len.Substring("Content-Length: ".Length, pp - "Content-Length: ".Length);
                                            contentLength = int.Parse(len);
                                        }
                                    }
                                }
                                // A small chunked reply can arrive whole in this first read.
                                if (i + 6 < recvcount
                                    && buffer[i] == '\r'
                                    && buffer[i + 1] == '\n'
                                    && buffer[i + 2] == '0'
                                    && buffer[i + 3] == '\r'
                                    && buffer[i + 4] == '\n'
                                    && buffer[i + 5] == '\r'
                                    && buffer[i + 6] == '\n')
                                {
                                    //分块传输的结束标记
                                    isSuccess = true;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                // An error while reading ends the loop; whatever was received is still processed
                // below.
                Console.WriteLine(ex.ToString());
                sockobj.Close();
            }

            sockobj.Close();
            if (sb != null)
            {
                try
                {
                    // Replaces Cookie with the reply's Set-Cookie values before the header is
                    // stripped; GetCookieID reads only the first _ahl bytes.
                    GetCookieID(sb);
                    _headerflag = true;

                    try
                    {

                        // The body is everything after the header; with _ahl 0, the whole reply is
                        // kept.
                        acceptbuffer = new Byte[sb.Length - _ahl];
                        for (int i = 0; i < acceptbuffer.Length; i++)
                        {
                            acceptbuffer[i] = sb[i + _ahl];
                        }
                    }
                    catch
                    {
                    }

                    if (_unzip)
                    {
                        byte[] newBuf = acceptbuffer;
                        int point = 0;
                        try
                        {
                            // 0x1f is the first byte of a gzip stream, and bytes before it are
                            // dropped. point stays 0 when the stream starts at 0 or no such byte
                            // exists, and the buffer is then used as it is.
                            for (int i = 0; i < acceptbuffer.Length; i++)
                            {
                                if (acceptbuffer[i] == 0x1f)
                                {
                                    point = i;
                                    break;
                                }
                            }
                            if (point > 0)
                            {
                                newBuf = new byte[acceptbuffer.Length - point];
                                for (int i = 0; i < newBuf.Length; i++)
                                {
                                    newBuf[i] = acceptbuffer[i + point];
                                }
                            }
                        }
                        catch
                        {
                        }
                        MemoryStream ms1 = new MemoryStream(newBuf, 0, newBuf.Length);
                        Stream s1 = new GZipInputStream(ms1);
                        StreamReader sr = new StreamReader(s1, _encod);
                        // The decompressed bytes are read as text in _encod and encoded back, so
                        // acceptbuffer holds the unzipped body in that encoding.
                        acceptbuffer = _encod.GetBytes(sr.ReadToEnd());
                    }
                }
                catch
                {
                    // Any failure in cookies or decompression gives the zero-byte result.
                    acceptbuffer = new byte[1];
                    acceptbuffer[0] = 0;
                }
            }
            // Also reached when no bytes arrived; acceptbuffer then keeps what it held before,
            // which is null on a first request.
            _complete = true;
        }

        /// <summary>
        /// 上传数据
        /// </summary>
        /// <returns>返回的数据</returns>
        public byte[] UploadData()
        {
            // Cleared before the worker starts, so a flag left from an earlier request does not
            // end the wait at once.
            _complete = false;
            Thread ThreadItem = new Thread(new ThreadStart(UploadData_Thread));
            ThreadItem.Start();

            DateTime StartTime = DateTime.Now;
            long LoadSize = 0;
            while (true)
            {
                LoadSize = DateTime.Now.Ticks - StartTime.Ticks;
                // Ticks are 100 ns, so LoadSize / 1000 > 3000000 means more than 3,000,000,000
                // ticks, which is 300 seconds. The worker is then aborted and the zero-byte result
                // returned.
                if (LoadSize / 1000 > 3000000)
                {
                    _complete = true;
                    acceptbuffer = new Byte[1];
                    acceptbuffer[0] = 0;
                    try
                    {
                        // Thread.Abort throws on runtimes that do not support it; the empty catch
                        // lets the result still be returned.
                        ThreadItem.Abort();
                    }
                    catch
                    {
                    }
                    return acceptbuffer;
                }
                if (!_complete)
                {
                }
                else
                {
                    break;
                }
                // Polls every 10 ms, so the calling thread is blocked for the whole request.
                Thread.Sleep(10);
            }
            try
            {
                ThreadItem.Abort();
            }
            catch
            {
            }
            return acceptbuffer;
        }

        /// <summary>
        /// Rebuilds Cookie from the response alone: it takes the name=value part of each Set-Cookie
        /// header, up to the first ';' or the line end, and joins them with "; ". Example:
        /// "Set-Cookie: a=1; path=/" and "Set-Cookie: b=2" give "a=1; b=2". Cookies sent with the
        /// request are replaced, not merged.
        /// </summary>
        private void GetCookieID(byte[] buf)
        {
            _cookie = "";
            if (buf != null)
            {
                string eh;
                // Only the header part, the first _ahl bytes, is searched.
                eh = _encod.GetString(buf, 0, _ahl);
                string tmp = "Set-Cookie: ";
                while (true)
                {
                    int po = eh.IndexOf(tmp);
                    if (po > -1)
                    {
                        eh = eh.Substring(po + tmp.Length, eh.Length - po - tmp.Length);
                        // The header ends with CRLF, so a cookie without attributes ends at its
                        // line end.
                        po = eh.IndexOfAny(new char[] { ';', '\r' });
                        string sw = eh.Substring(0, po);
                        // The rest keeps the ';' or CR, so the next search starts after this
                        // cookie.
                        eh = eh.Substring(po);
                        // An empty value, as in "Set-Cookie: ;", is skipped.
                        if (sw.Length > 0)
                        {
                            if (_cookie != "")
                            {
                                _cookie += "; " + sw;
                            }
                            else
                            {
                                _cookie = sw;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                    Thread.Sleep(1);
                }
            }
        }
    }
}
