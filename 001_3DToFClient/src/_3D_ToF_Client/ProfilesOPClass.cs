using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 配置文件（INI）操作：每个节 [section] 下为 key=value。
    /// 读出的值按字典中已有默认值的类型转换（int、short、byte、uint、ushort、float、double、bool、string）。
    /// </summary>
    class ProfilesOPClass
    {
        private string fileName;

        public ProfilesOPClass()
        {
            fileName = Utils.Util.getInstance().GetCurDir() + "Param.ini";
        }

        /// <summary>
        /// 选择配置文件（save=true 为保存，所选文件被清空重写）；取消时返回 null
        /// </summary>
        public string SelectProfile(bool save, string filter, string ext)
        {
            FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            dialog.Filter = filter;
            dialog.DefaultExt = ext;
            dialog.InitialDirectory = Utils.Util.getInstance().GetCurDir();
            if (dialog.ShowDialog() != DialogResult.OK)
                return null;
            fileName = dialog.FileName;
            if (save)
                File.WriteAllText(fileName, "");
            return fileName;
        }

        /// <summary>更换配置文件；不带目录的文件名指当前目录下的文件</summary>
        public void ChangeFileName(string name)
        {
            fileName = Path.IsPathRooted(name) ? name : Utils.Util.getInstance().GetCurDir() + name;
        }

        /// <summary>把字典写成一个节，替换文件中的同名节，其他节不变</summary>
        public void saveConfigToFile(string section, Dictionary<string, object> dic)
        {
            List<string> lines = File.Exists(fileName) ? new List<string>(File.ReadAllLines(fileName, Encoding.UTF8)) : new List<string>();
            int start, end;
            FindSection(lines, section, out start, out end);
            if (start >= 0)
                lines.RemoveRange(start, end - start);
            else
                start = lines.Count;
            List<string> newLines = new List<string>();
            newLines.Add("[" + section + "]");
            foreach (KeyValuePair<string, object> item in dic)
                newLines.Add(item.Key + "=" + Convert.ToString(item.Value, CultureInfo.InvariantCulture));
            // Inserting at start puts the rewritten section back in its old place, or appends it
            // when it was absent.
            lines.InsertRange(start, newLines);
            // Written as UTF-8 without a byte order mark.
            File.WriteAllLines(fileName, lines.ToArray(), new UTF8Encoding(false));
        }

        /// <summary>
        /// 读一个节到字典：文件中有的 key 按默认值的类型转换后覆盖，没有的保留默认值。
        /// file 不为 null 时从该文件读。节不存在时返回 false。
        /// </summary>
        public bool loadConfigFromFile(string section, ref Dictionary<string, object> dic, string file = null)
        {
            string path = file ?? fileName;
            if (!File.Exists(path))
                return false;
            List<string> lines = new List<string>(File.ReadAllLines(path, Encoding.UTF8));
            int start, end;
            FindSection(lines, section, out start, out end);
            if (start < 0)
                return false;
            Dictionary<string, string> values = new Dictionary<string, string>();
            for (int i = start + 1; i < end; i++)
            {
                int pos = lines[i].IndexOf('=');
                // Lines without '=' or with an empty key are skipped. A repeated key keeps its
                // last value.
                if (pos > 0)
                    values[lines[i].Substring(0, pos).Trim()] = lines[i].Substring(pos + 1).Trim();
            }
            // Iterates over a copy of the keys, because assigning through the indexer while
            // enumerating dic.Keys would throw.
            foreach (string key in new List<string>(dic.Keys))
            {
                string text;
                if (values.TryGetValue(key.Trim(), out text))
                    dic[key] = dic[key] == null ? text : Convert.ChangeType(text, dic[key].GetType(), CultureInfo.InvariantCulture);
            }
            return true;
        }

        /// <summary>节的首行和下一节（或文件末）的行号；没有时 start 为 -1</summary>
        private static void FindSection(List<string> lines, string section, out int start, out int end)
        {
            start = -1;
            end = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (start < 0)
                {
                    if (line == "[" + section + "]")
                        start = i;
                }
                else if (line.StartsWith("["))
                {
                    end = i;
                    return;
                }
            }
        }
    }
}
