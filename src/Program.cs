/*
 * Starts the Windows Forms app: it fills DateCenter's serializer and setting from setting.json
 * beside the executable, or from defaults when the file is absent or unreadable, then runs Form1
 * with both already set.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace CustomEncryption
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DateCenter.js = new System.Web.Script.Serialization.JavaScriptSerializer();
            var p = AppDomain.CurrentDomain.BaseDirectory + "setting.json";
            if (File.Exists(p))
            {
                try
                {
                    DateCenter.setting = DateCenter.js.Deserialize<SettingMoudel>(File.ReadAllText(p));
                }
                catch (Exception)
                {
                    // A parse failure swaps in a default SettingMoudel and tells the user, so
                    // startup continues instead of stopping.
                    DateCenter.setting = new SettingMoudel();
                    MessageBox.Show("软件加载配置文件出现异常,已重置配置！");
                }
            }
            else
            {
                DateCenter.setting = new SettingMoudel();
            }
            Application.Run(new Form1());
        }
    }
}
