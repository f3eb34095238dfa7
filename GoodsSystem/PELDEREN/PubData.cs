using System;
using System.Text;

namespace PELDEREN
{
    class PubData
    {
        /// <summary>
        /// 图片下载相对根目录地址
        /// </summary>
        public static string ImgPath = @"data/images/";
        /// <summary>
        /// 数据相务根目录地址
        /// </summary>
        public static string DataPath = @"data/";
        /// <summary>
        /// 数据分隔信息
        /// </summary>
        public static string DataSplitStr = "[,]";
        /// <summary>
        /// 空数据值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string getString(object obj)
        {
            // Null becomes an empty string, so callers can concatenate or compare the result
            // without a null check.
            if (obj != null)
            {
                return obj.ToString();
            }
            return "";
        }
        /// <summary>
        /// 去数组中相同的数据，得到不重复的字符串数组
        /// </summary>
        /// <param name="myData"></param>
        /// <returns></returns>
        public static string[] RemoveDup(string[] myData)
        {
            // The caller's array is sorted in place, so its original order is lost. After sorting,
            // duplicates sit next to each other: the first pass counts distinct values and the
            // second copies them. Example: {"b","a","b"} gives {"a","b"}. An empty array is
            // returned as it is, and null is not accepted.
            if (myData.Length > 0)
            { 
                Array.Sort(myData);
                int NoEqual = 1, i = 1;
                for (; i < myData.Length; i++)
                    if (myData[i] != myData[i - 1])
                        NoEqual++;
                string[] Res = new string[NoEqual];
                int NoEq = 0;
                Res[NoEq++] = myData[0];
                for (i = 1; i < myData.Length; i++)
                    if (myData[i] != myData[i - 1])
                        Res[NoEq++] = myData[i];
                return Res;
            }
            else
                return myData;
        }
        public static string bbb = "taobao";

        /// <summary>
        /// 淘宝旺旺URL地址
        /// </summary>
        public static string TaobaoUserURL = "";
        /// <summary>
        /// 淘宝token标识
        /// </summary>
        public static string TaobaoToken = "";
        /// <summary>
        /// 淘宝推广计划编号
        /// </summary>
        public static string TaobaoCampId="";

        /// <summary>
        /// 淘宝COOKIES信息
        /// </summary>
        public static string TaobaoCookies = "";
        /// <summary>
        /// 淘宝名字（登录名）
        /// </summary>
        public static string TaobaoName = "";

        public static string LZCookies = "";

        /// <summary>
        /// 卖家中心临时token
        /// </summary>
        public static string MFToken = "";
        /// <summary>
        /// 淘宝卖家中心cps
        /// </summary>
        public static string MFCID = "";
        /// <summary>
        /// 淘宝Cookies
        /// </summary>
        public static string MFCookies = "";
        /// <summary>
        /// 浏览器标识
        /// </summary>
        public static string WebUserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; Maxthon; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        /// <summary>
        /// 默认访问头
        /// </summary>
        public static string WebHeader = "Accept: image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*\r\nAccept-Language: zh-cn\r\nUser-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; Maxthon; .NET CLR 1.1.4322)";

        public static int getTime() { 
            return 1;
        }


        //字符串转成%十六进制编码方便http传输
        public static string UrlToHex(string url)
        {
            // Every UTF-8 byte is written as "%" plus its two hex digits, ASCII letters included,
            // so the result is plain ASCII. Example: "A" (0x41) becomes "%41", "\n" (0x0a) "%0a".
            StringBuilder tmpBu = new StringBuilder();
            byte[] bs = Encoding.UTF8.GetBytes(url);
            for (int i = 0; i < bs.Length; i++)
            {
                tmpBu.Append("%" + bs[i].ToString("x2"));
            }
            return (tmpBu.ToString());
            
        }

        /// <summary>
        /// 字符串转Int
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int StrToInt(string str) {
            // Text that does not parse gives 0, so a real 0 cannot be told apart from a failure.
            int Id = 0;
            int.TryParse(str, out Id);
            return Id;
        }
        /// <summary>
        /// 字符串转浮点数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static float StrToFloat(string str)
        {
            // Text that does not parse gives 0, as in StrToInt.
            float Id = 0;
            float.TryParse(str, out Id);
            return Id;
        }
        /// <summary>
        /// unicode编码转GB类型编码
        /// </summary>
        /// <param name="SStr">要解码的Unicode字符串 </param>
        /// <returns>返回解码后的字符串</returns>
        public static string UniCode2GB(string SStr)
        {
            string Tmp = "";
            for (int i = 0; i < SStr.Length; i++)
            {
                // A backslash without "u" and four more characters after it is kept as it is.
                if (i + 5 < SStr.Length && SStr[i] == '\\' && SStr[i + 1] == 'u')
                {
                    try
                    {
                        string A = SStr[i + 2].ToString() + SStr[i + 3].ToString();
                        string B = SStr[i + 4].ToString() + SStr[i + 5].ToString();
                        int W1 = int.Parse(A, System.Globalization.NumberStyles.HexNumber);
                        int W2 = int.Parse(B, System.Globalization.NumberStyles.HexNumber);
                        byte[] outb = { (byte)W2, (byte)W1 };
                        Tmp = Tmp + Encoding.Unicode.GetString(outb);
                    }
                    catch
                    {
                        // Not four hex digits, as in C:\users: the six characters are kept.
                        Tmp = Tmp + SStr.Substring(i, 6);
                    }
                    // Together with the loop's i++, this moves past all six characters of the
                    // escape.
                    i = i + 5;
                }
                else
                {
                    Tmp = Tmp + SStr[i];
                }
            }
            return Tmp;
        }
    }

}
