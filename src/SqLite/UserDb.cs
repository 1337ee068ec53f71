/*
 * Holds at most one user (a phone number and a token) in SQLite. Save deletes every row and
 * inserts a copy of the given entity, and Get returns that row or null when none is saved.
 */
using SQLite;
using System.Linq;

namespace ZalriVo.DeviceCheck.SqLite
{
    public class UserDb : BaseDb
    {
        public UserDb()
        {
            lock (Locker)
            {
                Database.CreateTable<UserDbEntity>();
            }
        }

        public UserDbEntity Get()
        {
            return Database.Table<UserDbEntity>().FirstOrDefault();
        }

        public void Save(UserDbEntity entity)
        {
            Database.DeleteAll<UserDbEntity>();


            Database.Insert(new UserDbEntity
            {
                PhoneNumber = entity.PhoneNumber,
                Token = entity.Token
            });
        }
    }


    public class UserDbEntity
    {
        [PrimaryKey]
        public string PhoneNumber { get; set; }

        public string Token { get; set; }
    }
}
