/*
 * Builds a small settings window whose inputs write straight into the shared settings object, plus
 * two buttons that encrypt or decrypt chosen files in place. Encryption replaces each source byte
 * b with the string code at index b of EncryptionByte and writes all codes concatenated as UTF-8
 * text. Decryption cuts that text into four-character pieces and looks each one up in a reverse
 * dictionary. Choose picks the files through a dialog, Run transforms them and builds the result
 * message, and closing the window serializes the settings to setting.json.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CustomEncryption
{
    public class Form1 : Form
    {
        public Form1()
        {
            Text = "自定义加密";
            ClientSize = new System.Drawing.Size(420, 200);
            Bind(new TextBox(), "Text", "EncryptionStr", "加密字符串");
            Bind(new TextBox(), "Text", "IgnoreFormat", "忽略的文件格式");
            Bind(new CheckBox(), "Checked", "backUp", "备份元数据");
            Bind(new CheckBox(), "Checked", "autoOpenFolder", "自动打开输出文件夹");
            Bind(new CheckBox(), "Checked", "Taunt", "弹出选择文件夹");
            // Each foreach iteration has its own encrypt variable, so each button's handler keeps
            // its own mode.
            foreach (var encrypt in new[] { true, false })
            {
                var b = new Button { Text = encrypt ? "加密" : "解密", Left = encrypt ? 150 : 250, Top = 160 };
                b.Click += (s, e) => Choose(encrypt);
                Controls.Add(b);
            }
            // 关闭窗口时保存配置
            FormClosed += (s, e) => File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "setting.json", DateCenter.js.Serialize(DateCenter.setting));
        }

        /// <summary>
        /// 添加一行设置，输入即写回 DateCenter.setting
        /// </summary>
        private void Bind(Control c, string property, string member, string label)
        {
            // Every Bind call adds two controls, a label and an input, so Controls.Count / 2 is
            // the row index: the third call sees Count 4 and places its row at y = 70. The buttons
            // are added after all rows, so they don't shift this.
            var y = 10 + Controls.Count / 2 * 30;
            Controls.Add(new Label { Text = label, Left = 10, Top = y + 3, AutoSize = true });
            c.SetBounds(150, y, 260, 24);
            // OnPropertyChanged copies each edit into DateCenter.setting as it happens, so the
            // save on close sees it without an explicit commit.
            c.DataBindings.Add(property, DateCenter.setting, member, false, DataSourceUpdateMode.OnPropertyChanged);
            Controls.Add(c);
        }

        /// <summary>
        /// 选择文件夹或文件，加密或解密后提示结果
        /// </summary>
        private void Choose(bool encrypt)
        {
            string[] files;
            if (DateCenter.setting.Taunt)
            {
                var d = new FolderBrowserDialog();
                if (d.ShowDialog() != DialogResult.OK) return;
                // Only files directly inside the chosen folder are taken; subfolders are not
                // searched.
                files = Directory.GetFiles(d.SelectedPath);
            }
            else
            {
                var d = new OpenFileDialog { Multiselect = true };
                if (d.ShowDialog() != DialogResult.OK) return;
                files = d.FileNames;
            }
            var msg = Run(files, encrypt);
            // Explorer opens at the folder of the first selected file, and only after Run has
            // finished.
            if (DateCenter.setting.autoOpenFolder && files.Length > 0)
                Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(files[0]) + "\"");
            MessageBox.Show(msg);
        }

        /// <summary>
        /// 加密或解密文件，返回提示文字
        /// </summary>
        public string Run(string[] files, bool encrypt)
        {
            var setting = DateCenter.setting;
            var bytes = setting.EncryptionByte;
            // Codes are indexed by byte value 0 to 255, so with fewer entries some bytes would
            // have no code.
            if (bytes.Count < 256) return "加密字符串太短，未处理任何文件！";
            // Reverse map from code to byte value; ToDictionary throws on duplicate codes, and
            // since this is outside the try, Run itself then throws.
            var map = Enumerable.Range(0, 256).ToDictionary(i => bytes[i]);
            // Entries are matched as file name suffixes; skipped files are neither counted nor
            // listed as failed.
            var ignore = setting.IgnoreFormat.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            var failed = new List<string>();
            int done = 0;
            foreach (var f in files.Where(f => !ignore.Any(i => f.EndsWith(i))))
            {
                try
                {
                    byte[] data;
                    if (encrypt)
                    {
                        data = Encoding.UTF8.GetBytes(string.Concat(File.ReadAllBytes(f).Select(b => bytes[b])));
                    }
                    else
                    {
                        // 每四个字符还原为一个字节
                        var text = File.ReadAllText(f);
                        // The Range below rounds down, so without this check a trailing partial
                        // group would be dropped silently, e.g. 5 characters would yield one byte.
                        if (text.Length % 4 != 0) throw new FormatException();
                        // A piece that is not a known code throws KeyNotFoundException, which puts
                        // the file in the failed list.
                        data = Enumerable.Range(0, text.Length / 4).Select(i => (byte)map[text.Substring(i * 4, 4)]).ToArray();
                    }
                    // Backup and overwrite happen only after data is fully built, so a file that
                    // fails stays untouched; an existing .bak is replaced.
                    if (setting.backUp) File.Copy(f, f + ".bak", true);
                    File.WriteAllBytes(f, data);
                    done++;
                }
                catch (Exception)
                {
                    failed.Add(f);
                }
            }
            return "已处理" + done + "个文件" + (failed.Count > 0 ? "，以下文件未能处理：\r\n" + string.Join("\r\n", failed) : "");
        }
    }
}
