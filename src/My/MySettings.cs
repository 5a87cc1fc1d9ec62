using System.Configuration;

namespace lanviNix.My
{
    /// <summary>
    /// Application settings (VB My.Settings). The values ship in the program's settings file, section
    /// applicationSettings/lanviNix.My.MySettings; the defaults below apply when it has no entry.
    /// </summary>
    public sealed partial class MySettings : ApplicationSettingsBase
    {
        private static readonly MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

        public static MySettings Default => defaultInstance;

        /// <summary>병원 DB 접속 ID</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("lanvinix")]
        public string DB_ID => (string)this["DB_ID"];

        /// <summary>병원 DB 접속 비밀번호</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("lanvinix")]
        public string DB_PWD => (string)this["DB_PWD"];

        /// <summary>암호화 키(EnKey), 중앙서버 접속 비밀번호</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("lanvinix")]
        public string ENC_PWD => (string)this["ENC_PWD"];

        /// <summary>중앙서버 주소</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string CLICKSERVER_IP => (string)this["CLICKSERVER_IP"];

        /// <summary>중앙서버 포트</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("3306")]
        public int CLICKSERVER_PORT => (int)this["CLICKSERVER_PORT"];

        /// <summary>중앙서버 접속 ID</summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("lanvinix")]
        public string CLICKSERVER_UID => (string)this["CLICKSERVER_UID"];
    }

    /// <summary>
    /// VB's My.Settings entry point.
    /// </summary>
    internal static class MySettingsProperty
    {
        internal static MySettings Settings => MySettings.Default;
    }

    /// <summary>
    /// VB's My namespace: My.Computer (machine name, keyboard state, network, registry).
    /// </summary>
    internal static class MyProject
    {
        private static readonly Microsoft.VisualBasic.Devices.Computer computer = new Microsoft.VisualBasic.Devices.Computer();

        internal static Microsoft.VisualBasic.Devices.Computer Computer => computer;
    }
}
