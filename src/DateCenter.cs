/*
 * Form1 binds its inputs to these and saves them, so both must be assigned before a Form1 is
 * created.
 */
using System.Web.Script.Serialization;

namespace CustomEncryption
{
    /// <summary>
    /// 全局共享数据
    /// </summary>
    public static class DateCenter
    {
        public static JavaScriptSerializer js;
        public static SettingMoudel setting;
    }
}
