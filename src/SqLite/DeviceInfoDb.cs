/*
 * Stores one text value per DeviceInfoTypeId in SQLite. The constructor creates the table, List
 * reads all rows, and Save inserts or updates the row for the item's id, all under the shared
 * lock.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace ZalriVo.DeviceCheck.SqLite
{
    public class DeviceInfoDb : BaseDb
    {
        public DeviceInfoDb()
        {
            lock (Locker)
            {
                Database.CreateTable<DeviceInfoDbEntity>();
            }
        }

        public IList<DeviceInfoDbEntity> List()
        {
            lock (Locker)
            {
                return Database.Table<DeviceInfoDbEntity>().ToList();
            }
        }

        public void Save(DeviceInfoDbEntity item)
        {
            lock (Locker)
            {
                // The lookup and the insert or update run inside one lock, so two saves for the
                // same id are serialized rather than both inserting.
                var entityItem = Database.Table<DeviceInfoDbEntity>().FirstOrDefault(a => a.DeviceInfoTypeId == item.DeviceInfoTypeId);

                if (entityItem == null)
                {
                    entityItem = new DeviceInfoDbEntity
                    {
                        DeviceInfoTypeId = item.DeviceInfoTypeId,
                        Value = item.Value??"-"
                    };

                    Database.Insert(entityItem);
                }
                else
                {
                    // A null Value is stored as "-", both on insert and on update.
                    entityItem.Value = item.Value ?? "-";

                    Database.Update(entityItem);
                }
            }
        }
    }

    public class DeviceInfoDbEntity
    {
        [PrimaryKey]
        public short DeviceInfoTypeId { get; set; }

        public string Value { get; set; }
    }
}
