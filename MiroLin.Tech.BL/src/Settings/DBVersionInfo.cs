/*
 * Keeps two database-wide values as AppSettingStore rows without a profile: the last migration
 * script version as text, and the metadata change time as round-trip ("o") UTC text. Load reads
 * both, and Set updates the existing row or creates one.
 */
using System;
using System.Globalization;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Version of the database: the last migration script run on it and when its metadata last changed (kept as global setting values).</summary>
    public class DBVersionInfo
    {
        private static readonly Guid ScriptVerId = new Guid("9C4E2A71-3B58-4F06-A2D9-5E17B8C03F64"), MetadataStampId = new Guid("2F8B6D15-C947-4E3A-8B20-7A1D5C96E4B3");

        public string ScriptVer { get; set; }
        public DateTime? MetadataStamp { get; set; }

        public static DBVersionInfo Load()
        {
            // With no stamp row the stamp stays null instead of failing to parse.
            var stamp = Get(MetadataStampId);
            return new DBVersionInfo
            {
                ScriptVer = Get(ScriptVerId),
                MetadataStamp = stamp == null ? null : DateTime.Parse(stamp, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
            };
        }

        public static void SetScriptVer(string scriptVer) => Set(ScriptVerId, scriptVer);

        public static void UpdateMetadataStamp() => Set(MetadataStampId, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));

        private static IRepository<AppSettingStore, long> Repository => IocContainer.Get<IRepository<AppSettingStore, long>>();

        /// <summary>
        /// Profile == null tells these rows apart from per-profile setting values.
        /// </summary>
        private static AppSettingStore Find(Guid id) => Repository.Queryable.FirstOrDefault(s => s.SettingId == id && s.Profile == null);

        private static string Get(Guid id) => Find(id)?.Value;

        private static void Set(Guid id, string value)
        {
            var store = Find(id) ?? new AppSettingStore { SettingId = id };
            store.Value = value;
            Repository.Update(store);
        }
    }
}
