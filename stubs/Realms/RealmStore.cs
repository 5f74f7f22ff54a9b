// Stand-in for the storage engine of the Realm .NET database (Realm 4.3), which is not served here.
// One store per file, shared by the open Realm instances of that file, so a query returns the same object
// instances in each. The file is JSON: { "SchemaVersion": n, "Objects": { "<type full name>": [ { property: value } ] } }.
// Rows of a type are turned into objects when the type is first queried; until then they are written back as read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    internal class RealmStore
    {
        static readonly JsonSerializer mSerializer = JsonSerializer.Create(new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });

        readonly string mPath;
        readonly Dictionary<string, JArray> mRawRows = new Dictionary<string, JArray>();
        readonly Dictionary<Type, List<RealmObject>> mObjects = new Dictionary<Type, List<RealmObject>>();

        internal int mOpenCount;

        public ulong SchemaVersion { get; set; }

        public bool FileExisted { get; private set; }

        public RealmStore(string path)
        {
            mPath = path;
            if (File.Exists(path))
            {
                FileExisted = true;
                JObject root;
                using (var reader = new JsonTextReader(new StreamReader(path)) { DateParseHandling = DateParseHandling.None })
                {
                    root = JObject.Load(reader);
                }
                SchemaVersion = root.Value<ulong>("SchemaVersion");
                var objects = root["Objects"] as JObject;
                if (objects != null)
                {
                    foreach (var pair in objects)
                    {
                        mRawRows[pair.Key] = (JArray)pair.Value;
                    }
                }
            }
        }

        public List<RealmObject> ObjectsOf(Type type)
        {
            lock (this)
            {
                List<RealmObject> list;
                if (!mObjects.TryGetValue(type, out list))
                {
                    list = new List<RealmObject>();
                    JArray rows;
                    if (mRawRows.TryGetValue(type.FullName, out rows))
                    {
                        mRawRows.Remove(type.FullName);
                        var props = RealmObject.PersistedProperties(type);
                        foreach (JObject row in rows)
                        {
                            var obj = (RealmObject)Activator.CreateInstance(type, true);
                            foreach (var p in props)
                            {
                                JToken value;
                                if (row.TryGetValue(p.Name, out value))
                                {
                                    p.SetValue(obj, value.ToObject(p.PropertyType, mSerializer));
                                }
                            }
                            obj.mStore = this;
                            list.Add(obj);
                        }
                    }
                    mObjects[type] = list;
                }
                return list;
            }
        }

        /// <summary>
        /// Each save rewrites the whole file as indented JSON, and rows of types never queried
        /// since loading are copied back as they were read; the Realm library instead keeps its
        /// data in its own binary file format.
        /// </summary>
        public void Save()
        {
            lock (this)
            {
                var objects = new JObject();
                foreach (var pair in mRawRows)
                {
                    objects[pair.Key] = pair.Value;
                }
                foreach (var pair in mObjects)
                {
                    var props = RealmObject.PersistedProperties(pair.Key);
                    var rows = new JArray();
                    foreach (var obj in pair.Value)
                    {
                        var row = new JObject();
                        foreach (var p in props)
                        {
                            var value = p.GetValue(obj);
                            row[p.Name] = value == null ? JValue.CreateNull() : JToken.FromObject(value, mSerializer);
                        }
                        rows.Add(row);
                    }
                    objects[pair.Key.FullName] = rows;
                }
                var root = new JObject();
                root["SchemaVersion"] = SchemaVersion;
                root["Objects"] = objects;
                Directory.CreateDirectory(Path.GetDirectoryName(mPath));
                File.WriteAllText(mPath, root.ToString(Formatting.Indented));
                FileExisted = true;
            }
        }
    }
}
