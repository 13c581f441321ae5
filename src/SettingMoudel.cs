/*
 * Holds the options that Program loads from setting.json, and turns the encryption string into a
 * list of distinct four-character strings. EncryptionByte caches that list and rebuilds it through
 * getBytes only when EncryptionStr changes. getBytes first adds one wrapped four-character window
 * per position, then adds arrangements of four distinct characters, stopping at 256 entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CustomEncryption
{
    public class SettingMoudel
    {
        /// <summary>
        /// 设置默认加密码
        /// </summary>
        public string EncryptionStr { get; set; } = "加密字符串填什么好呢";
        private List<string> lastB { get; set; }
        private string lastG { get; set; }
        public  List<string> EncryptionByte
        {
            get {
                // The cache key is the string itself, so setting EncryptionStr to equal text
                // reuses the stored list.
                if (lastG == EncryptionStr) return lastB;
                lastG = EncryptionStr;
                lastB = getBytes(EncryptionStr);
                return lastB;
            }
           
        }
        /// <summary>
        /// 处理几种排列组合问题
        /// </summary>
        /// <returns></returns>
        public static List<string> getBytes(string str) {
            if (str.Length < 5) return new List<string>();
            int size = 256;
            List<string> bytes = new List<string>();

            int rr = 0;
            foreach (var s in str.ToCharArray())
            {
                StringBuilder sb2 = new StringBuilder();
                sb2.Append(s);
                // Each window is the character followed by the next three, wrapping to the start;
                // for "abcde" this gives abcd, bcde, cdea, deab, eabc.
                var after = str.ToCharArray().ToList().GetRange(rr + 1, str.Length - rr - 1);
                var before = str.ToCharArray().ToList().GetRange(0, rr);
                var rest = after.Concat(before);
                foreach (var s2 in rest.ToList().GetRange(0, 3))
                {
                    sb2.Append(s2);
                }
                if (bytes.Contains(sb2.ToString()))
                {
                    continue;
                }
                bytes.Add(sb2.ToString());
                rr++;
                if (bytes.Count == size)
                {
                    break;
                }
            }

            permute(0,string.Empty);
            // Builds strings one character at a time from str, skipping characters already
            // present, and keeps only length-four results; for "abcde" it adds the 115
            // arrangements not found above, for 120 in total.
            void permute(int current_recur, string temp)
            {
                if (current_recur < 4)
                {
                    for (int x = 0; x < str.Length; x++)
                    {
                        if (!temp.Contains(str.Substring(x, 1)))
                        {
                            var rs = temp + str.Substring(x, 1);
                            if (rs.Length == 4 && !bytes.Contains(rs))
                                bytes.Add(rs);
                            // The cap ends this loop; each outer level then sees the same count
                            // and breaks as well, so the list stops at 256.
                            if (bytes.Count == size)
                            {
                                break;
                            }
                            permute(current_recur + 1, rs);
                        }
                    }
                }
            }

            return bytes;
        }
        /// <summary>
        /// 要忽略的文件格式。用'|'分割
        /// </summary>
        public string IgnoreFormat { get; set; } = ".bak";
        /// <summary>
        /// 是否备份元数据
        /// </summary>
        public bool backUp { get; set; } = true;
        /// <summary>
        /// 是否自动打开输出文件夹
        /// </summary>
        public bool autoOpenFolder { get; set; } = true;
        /// <summary>
        /// 是否弹出选择文件夹
        /// </summary>
        public bool Taunt { get; set; } = true;
    }
}
