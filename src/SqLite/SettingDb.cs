/*
 * Keeps application settings in SQLite, one row per SettingTypeId, with one nullable column each
 * for string, int, float, double and decimal values. Get returns the row, or null when none
 * exists; LanguageService relies on that null to fall back to the thread culture. Save is an
 * upsert done under the shared lock, so its lookup and write are not interleaved with other locked
 * accessors.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace ZalriVo.DeviceCheck.SqLite
{
    public class SettingDb : BaseDb
    {
        public SettingDb()
        {
            lock (Locker)
            {
                Database.CreateTable<SettingDbEntity>();
            }
        }

        public IList<SettingDbEntity> List()
        {
            lock (Locker)
            {
                return Database.Table<SettingDbEntity>().ToList();
            }
        }

        public SettingDbEntity Get(int settingTypeId)
        {
            return Database.Table<SettingDbEntity>().FirstOrDefault(w => w.SettingTypeId == settingTypeId);
        }

        /// <summary>
        /// Upsert that overwrites all five value columns. Saving with only IValue set clears any
        /// other value stored under that id, as LanguageService does for the language.
        /// </summary>
        public void Save(SettingDbEntity item)
        {
            lock (Locker)
            {
                // The existing row is looked up first, and a new row is built from the item's id
                // and values rather than inserting the caller's object.
                var entityItem = Database.Table<SettingDbEntity>().FirstOrDefault(a => a.SettingTypeId == item.SettingTypeId);

                if (entityItem == null)
                {
                    entityItem = new SettingDbEntity
                    {
                        SettingTypeId = item.SettingTypeId,
                        DCValue = item.DCValue,
                        DValue = item.DValue,
                        FValue = item.FValue,
                        IValue = item.IValue,
                        SValue = item.SValue
                    };

                    Database.Insert(entityItem);
                }
                else
                {
                    entityItem.DCValue = item.DCValue;
                    entityItem.DValue = item.DValue;
                    entityItem.FValue = item.FValue;
                    entityItem.IValue = item.IValue;
                    entityItem.SValue = item.SValue;

                    Database.Update(entityItem);
                }
            }
        }
    }

    /// <summary>
    /// A setting uses whichever column suits its type; for example, the language setting keeps its
    /// id in IValue.
    /// </summary>
    public class SettingDbEntity
    {
        [PrimaryKey]
        public int SettingTypeId { get; set; }

        public string SValue { get; set; }

        public int? IValue { get; set; }

        public float? FValue { get; set; }

        public double? DValue { get; set; }

        public decimal? DCValue { get; set; }
    }
}
