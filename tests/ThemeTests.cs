using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Xunit;

namespace Tests
{
    public class ThemeTests
    {
        // 窗体上放主题组件即注册主题：各组件从自身程序集的嵌入资源读主题，ControlDefault 读全部 48 个
        [Fact]
        public void ConstructingAThemeComponentRegistersItsTheme()
        {
            new BreezeExtendedTheme();
            new Office2010Theme();
            new ControlDefault();

            Assert.Equal("#EAF2FB", ThemeResolutionService.GetTheme("BreezeExtended").Settings["BackColor"]);
            Assert.Equal("#D5E1F2", ThemeResolutionService.GetTheme("Office2010").Settings["BackColor"]);
            Assert.Equal(48, ThemeResolutionService.GetTheme("ControlDefault").Settings.Count);
        }
    }
}
