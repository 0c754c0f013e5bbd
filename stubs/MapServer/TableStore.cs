// Stand-in for the map data server: its storage. One JSON array of records per entity name,
// kept in a working copy of the seed folder so that runs never change the tracked seed files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyleNo.MapServer
{
    /// <summary>
    /// 按实体名存放的 JSON 记录表
    /// </summary>
    public class TableStore
    {
        private readonly string _seedFolder;
        private readonly string _workFolder;
        private readonly Dictionary<string, JArray> _tables = new Dictionary<string, JArray>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, long> _lastIds = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 把种子目录复制到工作目录（先清空工作目录）
        /// </summary>
        public TableStore(string seedFolder, string workFolder)
        {
            _seedFolder = seedFolder;
            _workFolder = workFolder;
            if (Directory.Exists(workFolder))
            {
                Directory.Delete(workFolder, true);
            }
            Directory.CreateDirectory(workFolder);
            foreach (string file in Directory.GetFiles(seedFolder, "*.json"))
            {
                File.Copy(file, Path.Combine(workFolder, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// 取一张表（没有文件时为空表）
        /// </summary>
        public JArray Table(string name)
        {
            JArray table;
            if (!_tables.TryGetValue(name, out table))
            {
                string file = Path.Combine(_workFolder, name + ".json");
                table = File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
                _tables[name] = table;
            }
            return table;
        }

        /// <summary>
        /// 查询：记录的字段与条件的字段相符（见 Matches）；lenient 时记录没有的字段不作条件
        /// </summary>
        public List<JObject> Find(string name, JObject where, bool lenient = false)
        {
            return Table(name).OfType<JObject>().Where(w => Matches(w, where, lenient, false)).ToList();
        }

        /// <summary>
        /// 按主键新增或替换；主键缺失或为 0 时分配新号（删掉的号不再分配）
        /// </summary>
        public JObject Save(string name, string primaryKey, JObject record)
        {
            JArray table = Table(name);
            string id = Text(record[primaryKey]);
            if (id == null || id == "0")
            {
                long last;
                _lastIds.TryGetValue(name, out last);
                long next = Math.Max(last, table.OfType<JObject>().Select(s => ToLong(s[primaryKey])).DefaultIfEmpty(0).Max()) + 1;
                _lastIds[name] = next;
                record[primaryKey] = next;
                table.Add(record);
            }
            else
            {
                JObject old = table.OfType<JObject>().FirstOrDefault(f => Text(f[primaryKey]) == id);
                if (old == null)
                {
                    table.Add(record);
                }
                else
                {
                    old.Replace(record);
                }
            }
            Write(name);
            return record;
        }

        /// <summary>
        /// 删除满足 match 的记录，返回删除条数
        /// </summary>
        public int Delete(string name, Func<JObject, bool> match)
        {
            JArray table = Table(name);
            List<JObject> gone = table.OfType<JObject>().Where(match).ToList();
            gone.ForEach(f => f.Remove());
            if (gone.Count > 0)
            {
                Write(name);
            }
            return gone.Count;
        }

        /// <summary>
        /// 恢复：满足条件的记录换回种子中满足条件的记录
        /// </summary>
        public int Restore(string name, JObject where)
        {
            string file = Path.Combine(_seedFolder, name + ".json");
            List<JObject> seed = File.Exists(file)
                ? JArray.Parse(File.ReadAllText(file)).OfType<JObject>().Where(w => Matches(w, where, false, false)).ToList()
                : new List<JObject>();
            Delete(name, r => Matches(r, where, false, false));
            seed.ForEach(f => Table(name).Add(f));
            Write(name);
            return seed.Count;
        }

        private void Write(string name)
        {
            File.WriteAllText(Path.Combine(_workFolder, name + ".json"), Table(name).ToString(Formatting.Indented));
        }

        /// <summary>
        /// 条件中每个有值的简单字段都要与记录中同名字段（不分大小写）的文本相等，记录须有该字段；
        /// 名为 xxxList 的数组条件要求记录的 xxx 字段等于其中一个值（空数组不作条件）；
        /// lenient 时记录没有的字段不作条件；requireOne 时至少要有一个条件起作用。
        /// </summary>
        public static bool Matches(JObject record, JObject where, bool lenient, bool requireOne)
        {
            int used = 0;
            foreach (JProperty p in where.Properties())
            {
                string name = p.Name;
                List<string> values = new List<string> { Text(p.Value) };
                if (p.Value is JArray list && name.EndsWith("List", StringComparison.OrdinalIgnoreCase))
                {
                    name = name.Substring(0, name.Length - "List".Length);
                    values = list.Select(Text).ToList();
                }
                values.RemoveAll(string.IsNullOrEmpty);
                if (values.Count == 0)
                {
                    continue;
                }
                JToken field = record.GetValue(name, StringComparison.OrdinalIgnoreCase);
                if (field == null)
                {
                    if (!lenient)
                    {
                        return false;
                    }
                    continue;
                }
                if (!values.Contains(Text(field)))
                {
                    return false;
                }
                used++;
            }
            return !requireOne || used > 0;
        }

        /// <summary>
        /// 简单值的文本；null、对象和数组为 null
        /// </summary>
        public static string Text(JToken token)
        {
            var value = token as JValue;
            if (value == null || value.Type == JTokenType.Null)
            {
                return null;
            }
            return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }

        private static long ToLong(JToken token)
        {
            long n;
            return long.TryParse(Text(token), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
        }
    }
}
