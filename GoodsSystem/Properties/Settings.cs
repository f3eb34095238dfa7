namespace GoodsSystem.Properties
{
    /// <summary>
    /// 程序设置：两个 Web 服务的地址，取自 GoodsSystem.exe.config 的 applicationSettings
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string GoodsSystem_WebUpdate_Update
        {
            get { return ((string)(this["GoodsSystem_WebUpdate_Update"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string GoodsSystem_localWebService_Service
        {
            get { return ((string)(this["GoodsSystem_localWebService_Service"])); }
        }
    }
}
