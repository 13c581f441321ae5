using System;
using System.IO;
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
            // 关闭窗口时保存配置
            FormClosed += (s, e) => File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "setting.json", DateCenter.js.Serialize(DateCenter.setting));
        }

        /// <summary>
        /// 添加一行设置，输入即写回 DateCenter.setting
        /// </summary>
        private void Bind(Control c, string property, string member, string label)
        {
            var y = 10 + Controls.Count / 2 * 30;
            Controls.Add(new Label { Text = label, Left = 10, Top = y + 3, AutoSize = true });
            c.SetBounds(150, y, 260, 24);
            c.DataBindings.Add(property, DateCenter.setting, member, false, DataSourceUpdateMode.OnPropertyChanged);
            Controls.Add(c);
        }
    }
}
