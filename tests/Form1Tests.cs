/*
 * Exercises Form1 against the shared DateCenter state: saving edits on close, an encrypt/decrypt
 * round trip with backup and ignore rules, and leaving files unchanged when they can't be
 * processed.
 */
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
            // xUnit creates a new instance for every test, so the static state is reset each time.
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
            // The first TextBox is EncryptionStr and the last CheckBox is Taunt, following the
            // Bind order.
            f.Controls.OfType<TextBox>().First().Text = "新的加密字符串";
            f.Controls.OfType<CheckBox>().Last().Checked = false;
            // Closing raises FormClosed, which writes the file read back below.
            f.Close();
            var s = DateCenter.js.Deserialize<SettingMoudel>(File.ReadAllText(p));
            Assert.Equal("新的加密字符串", s.EncryptionStr);
            Assert.False(s.Taunt);
        }

        [Fact]
        public void EncryptThenDecryptRestoresFiles()
        {
            var f = Path.GetTempFileName();
            // The test expects the default IgnoreFormat to skip the second path, which is checked
            // as unchanged below.
            var files = new[] { f, f + ".c.bak" };
            // All 256 byte values in order, so the encrypted text equals every code concatenated.
            var original = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            foreach (var file in files) File.WriteAllBytes(file, original);
            var form = new Form1();
            form.Run(files, true);
            Assert.Equal(string.Concat(DateCenter.setting.EncryptionByte), File.ReadAllText(files[0]));
            Assert.Equal(original, File.ReadAllBytes(files[0] + ".bak"));
            Assert.Equal(original, File.ReadAllBytes(files[1]));
            form.Run(files, false);
            Assert.Equal(original, File.ReadAllBytes(files[0]));
        }

        [Fact]
        public void FilesThatCannotBeDoneStayAsTheyWere()
        {
            var f = Path.GetTempFileName();
            File.WriteAllText(f, "没有加密过");
            var form = new Form1();
            // The text has 5 characters, not a multiple of 4, so decryption fails and the path
            // appears in the message.
            Assert.Contains(f, form.Run(new[] { f }, false));
            DateCenter.setting.EncryptionStr = "abcd";
            form.Run(new[] { f }, true);
            Assert.Equal("没有加密过", File.ReadAllText(f));
        }
    }
}
