using System;
using System.IO;
using System.Linq;
using Realms;
using Xunit;

namespace EDIFICE.Tests
{
    public class RealmTests
    {
        public class Setting : RealmObject
        {
            public string Id { get; set; }
            public int Value { get; set; }
            public DateTimeOffset When { get; set; } = DateTimeOffset.MinValue;
            int Hidden { get; set; }
            [Ignored]
            public int Twice { get { return Value * 2; } set { Value = value / 2; } }
            public int HiddenValue { get { return Hidden; } set { Hidden = value; } }
        }

        static string NewDatabasePath()
        {
            var folder = Path.Combine(Path.GetTempPath(), "realm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "test.db");
        }

        [Fact]
        public void WrittenObjectsSurviveReopeningTheFile()
        {
            var path = NewDatabasePath();
            var when = new DateTimeOffset(2020, 1, 2, 3, 4, 5, TimeSpan.FromHours(9));
            using (var realm = Realm.GetInstance(path))
            {
                realm.Write(() => realm.Add(new Setting { Id = "a", Value = 1, When = when, HiddenValue = 7 }));
                var stored = realm.All<Setting>().First(s => s.Id == "a");
                Assert.Same(stored, realm.All<Setting>().Single());
                realm.Write(() => stored.Value = 5);
            }
            using (var realm = Realm.GetInstance(new RealmConfiguration(path)))
            {
                var setting = realm.All<Setting>().Single(s => s.Id == "a");
                Assert.Equal(5, setting.Value);
                Assert.Equal(when, setting.When);
                Assert.Equal(7, setting.HiddenValue);
                realm.Write(() => realm.RemoveRange(realm.All<Setting>().Where(s => s.Id == "a")));
            }
            using (var realm = Realm.GetInstance(path))
            {
                Assert.Empty(realm.All<Setting>());
            }
        }

        [Fact]
        public void MigrationRunsOnceWhenTheStoredSchemaIsOlder()
        {
            var path = NewDatabasePath();
            using (var realm = Realm.GetInstance(new RealmConfiguration(path) { SchemaVersion = 1 }))
            {
                realm.Write(() => realm.Add(new Setting { Id = "a", Value = 1 }));
            }
            ulong seenOldVersion = 0;
            var config = new RealmConfiguration(path)
            {
                SchemaVersion = 3,
                MigrationCallback = (migration, oldVersion) =>
                {
                    seenOldVersion = oldVersion;
                    foreach (var s in migration.NewRealm.All<Setting>())
                    {
                        s.Value = 10;
                    }
                }
            };
            using (var realm = Realm.GetInstance(config))
            {
                Assert.Equal(10, realm.All<Setting>().Single().Value);
            }
            Assert.Equal(1UL, seenOldVersion);
            seenOldVersion = 0;
            using (var realm = Realm.GetInstance(config))
            {
                Assert.Equal(10, realm.All<Setting>().Single().Value);
            }
            Assert.Equal(0UL, seenOldVersion);
        }
    }
}
