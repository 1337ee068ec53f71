/*
 * Records one status per test type in SQLite. Save replaces any existing row for the entity's
 * TestType, Get returns that row or null, and DeleteAll clears every result.
 */
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace ZalriVo.DeviceCheck.SqLite
{
    public class TestDb : BaseDb
    {
        public TestDb()
        {
            lock (Locker)
            {
                Database.CreateTable<TestDbEntity>();
            }
        }

        public TestDbEntity Get(int testType)
        {
            return Database.Table<TestDbEntity>().Where(w => w.TestType == testType).FirstOrDefault();
        }

        public void DeleteAll()
        {
            Database.DeleteAll<TestDbEntity>();
        }

        public List<TestDbEntity> GetAll()
        {
            return Database.Table<TestDbEntity>().ToList();
        }

        public void Save(TestDbEntity entity)
        {
            // TestType is the primary key, so the old row is removed before the given entity is
            // inserted.
            Database.Table<TestDbEntity>().Delete(d => d.TestType == entity.TestType);

            Database.Insert(entity);
        }
    }

    public class TestDbEntity
    {
        [PrimaryKey]
        public int TestType { get; set; }

        public int TestStatus { get; set; }
    }
}
