using GoodsSystem;
using Xunit;

namespace Tests
{
    public class PubDataTests
    {
        // PELDEREN.PubData 是程序的内部类（RalleMex 链接同一份源码）
        private static object Call(string method, object arg)
        {
            return typeof(Form1).Assembly.GetType("PELDEREN.PubData").GetMethod(method).Invoke(null, new[] { arg });
        }

        // 去重后按序排列；每个 UTF-8 字节都写成 % 加两位小写十六进制；\uXXXX 解码，别的反斜杠（含末尾的与不足四位的）照留；转不了的数得 0
        [Fact]
        public void PubDataRules()
        {
            Assert.Equal(new[] { "a", "b", "c" }, (string[])Call("RemoveDup", new[] { "b", "a", "c", "b", "a" }));
            Assert.Empty((string[])Call("RemoveDup", new string[0]));
            Assert.Equal("%41%e4%b8%ad%0a", Call("UrlToHex", "A中\n"));
            Assert.Equal("a中b\\n", Call("UniCode2GB", "a\\u4e2db\\n"));
            Assert.Equal("中C:\\user\\u4e", Call("UniCode2GB", "\\u4e2dC:\\user\\u4e"));
            Assert.Equal("a\\", Call("UniCode2GB", "a\\"));
            Assert.Equal(12, Call("StrToInt", "12"));
            Assert.Equal(0, Call("StrToInt", "12x"));
            Assert.Equal(1.5f, Call("StrToFloat", "1.5"));
            Assert.Equal(0f, Call("StrToFloat", "abc"));
        }
    }
}
