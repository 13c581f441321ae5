using System;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Xunit;

namespace CustomEncryption
{
    public class Form1Tests
    {
        public Form1Tests()
        {
            DateCenter.js = new JavaScriptSerializer();
            DateCenter.setting = new SettingMoudel();
        }

        [Fact]
        public void SettingChangedInWindowIsSavedOnClose()
        {
            var p = AppDomain.CurrentDomain.BaseDirectory + "setting.json";
            File.Delete(p);
            var f = new Form1();
            f.Show();
            f.Controls.OfType<TextBox>().First().Text = "新的加密字符串";
            f.Controls.OfType<CheckBox>().Last().Checked = false;
            f.Close();
            var s = DateCenter.js.Deserialize<SettingMoudel>(File.ReadAllText(p));
            Assert.Equal("新的加密字符串", s.EncryptionStr);
            Assert.False(s.Taunt);
        }
    }
}
