/*
 * Loads a language pack from a UTF-8 .ini file named after a language code and looks texts up by
 * section and key. SetLanguage must run first, because it rebuilds the section map that GetValue
 * reads; until a load succeeds, every lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ValneVo.Language
{
    /// <summary>
    /// 语言包：文件夹下 Language\&lt;语言代码&gt;.ini（UTF-8），以 [节] 分段，每行 键=值
    /// </summary>
    public class SysLanguage
    {
        /// <summary>
        /// 语言包所在的文件夹
        /// </summary>
        private string folder;
        /// <summary>
        /// 当前语言的 节 -> (键 -> 值)
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// 语言包
        /// </summary>
        /// <param name="folder">语言包文件夹 Language 所在的文件夹</param>
        public SysLanguage(string folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// 加载语言代码对应的语言文件
        /// </summary>
        /// <param name="languageCode">语言代码，如 zh-CN</param>
        /// <returns>找到语言文件为True，反之为False</returns>
        public bool SetLanguage(string languageCode)
        {
            // The map is cleared before any check, so a failed load leaves no texts from a
            // language loaded earlier.
            sections.Clear();
            if (string.IsNullOrEmpty(languageCode))
            {
                return false;
            }
            // For zh-CN the file is zh-CN.ini in the Language subfolder of the given folder.
            string path = Path.Combine(Path.Combine(folder, "Language"), languageCode + ".ini");
            if (!File.Exists(path))
            {
                return false;
            }
            Dictionary<string, string> section = null;
            // Lines before the first section header are skipped, as are lines starting with ';'
            // and lines with no '=' or with '=' as the first character, since those have no key.
            foreach (string rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = rawLine.Trim();
                // A header that repeats an earlier section name reopens that section's dictionary,
                // so its keys merge with the earlier ones.
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    string name = line.Substring(1, line.Length - 2).Trim();
                    if (!sections.TryGetValue(name, out section))
                    {
                        section = new Dictionary<string, string>();
                        sections.Add(name, section);
                    }
                }
                else if (section != null && line.IndexOf('=') > 0 && !line.StartsWith(";"))
                {
                    int index = line.IndexOf('=');
                    // The line is split at the first '=', so the value may hold more '=' signs:
                    // "Title = A=B" gives key Title and value A=B. A later line with the same key
                    // overwrites the earlier value.
                    section[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
                }
            }
            return true;
        }

        /// <summary>
        /// 取得语言文字
        /// </summary>
        /// <param name="section">节</param>
        /// <param name="key">键</param>
        /// <returns>语言文字，没有时为null</returns>
        public string GetValue(string section, string key)
        {
            Dictionary<string, string> values;
            string value;
            if (sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
            {
                return value;
            }
            return null;
        }
    }
}
