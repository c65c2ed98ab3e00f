/*
 * Loads every table listed in tables and turns each into a dictionary keyed by its id column.
 * addLoadCsvThread awaits the files one after another and builds each dictionary by calling
 * Parse<T> through reflection. It stores the result by type and raises doneEvent on
 * EventController once every table is loaded. GetCsvFileDatas reads the stored tables.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Utils;

namespace Csv
{
    /// <summary>
    /// CSV表缓存: 表 "Csv/类名.csv",表头是属性名,按 id 列索引
    /// </summary>
    public class CsvDataCached
    {
        private static readonly Type[] tables =
        {
            typeof(heroInfo), typeof(heroNameInfo), typeof(heroPosInfo), typeof(materialInfo), typeof(monsterInfo),
            typeof(otherInfo), typeof(qualityInfo), typeof(scoreInfo), typeof(styleInfo), typeof(growInfo),
            typeof(fettersInfo), typeof(astrologyFuncInfo), typeof(astrologyInfo), typeof(recruitLineInfo),
        };

        private readonly Dictionary<Type, object> datas = new Dictionary<Type, object>();

        /// <summary>登记要加载的表,返回表的数量</summary>
        public void init(out int fileCount)
        {
            // Only reports tables.Length; loading happens in addLoadCsvThread.
            fileCount = tables.Length;
        }

        /// <summary>加载所有表,完成后在主线程派发 doneEvent</summary>
        public async void addLoadCsvThread(GameEventEnum doneEvent)
        {
            foreach (Type type in tables)
            {
                List<string[]> rows = await CsvLoader.LoadCsvFileList("Csv/" + type.Name + ".csv");
                // Parse is private and generic; MakeGenericMethod binds it to the runtime type so
                // the stored object is a Dictionary<int, type>.
                MethodInfo parse = typeof(CsvDataCached).GetMethod("Parse", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type);
                datas[type] = parse.Invoke(null, new object[] { rows });
            }
            SingleInstance<EventController<GameEventEnum>>.instance.OnEvent(doneEvent);
        }

        private static Dictionary<int, T> Parse<T>(List<string[]> rows) where T : new()
        {
            Dictionary<int, T> table = new Dictionary<int, T>();
            // Row 0 is the header, so a file with only a header gives an empty table.
            for (int r = 1; r < rows.Count; r++)
            {
                T row = new T();
                // Stops at the shorter of header and row, so a short row leaves its later
                // properties at their defaults.
                for (int c = 0; c < rows[0].Length && c < rows[r].Length; c++)
                {
                    PropertyInfo p = typeof(T).GetProperty(rows[0][c].Trim());
                    // Header names without a matching public property are skipped.
                    if (p == null) continue;
                    // Uses the invariant culture, so "1.5" becomes 1.5 in a float property
                    // whatever the device locale; a cell that cannot be converted throws.
                    p.SetValue(row, Convert.ChangeType(rows[r][c], p.PropertyType, CultureInfo.InvariantCulture));
                }
                // Requires an int property named id; Dictionary.Add throws on a duplicate id, e.g.
                // two rows with id 3.
                table.Add((int)typeof(T).GetProperty("id").GetValue(row), row);
            }
            return table;
        }

        /// <summary>取表(行 id → 行)</summary>
        public Dictionary<int, T> GetCsvFileDatas<T>()
        {
            // A table that was never loaded gives a new empty dictionary, not null.
            return datas.TryGetValue(typeof(T), out object table) ? (Dictionary<int, T>)table : new Dictionary<int, T>();
        }
    }
}
