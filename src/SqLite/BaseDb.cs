/*
 * Base for the table accessors, giving all of them one static SQLite connection and one static
 * lock. The connection opens on first use at the path returned by the platform
 * IDatabaseSettingService. Double-checked locking ensures that concurrent first calls create only
 * one connection.
 */
using ZalriVo.DeviceCheck.Services;
using SQLite;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.SqLite
{
    public abstract class BaseDb
    {
        protected static readonly object Locker = new object();

        private static SQLiteConnection _database;

        protected static SQLiteConnection Database
        {
            get
            {
                if (_database == null)
                {
                    lock (Locker)
                    {
                        if (_database == null)
                        {
                            _database = new SQLiteConnection(DatabasePath);
                        }
                    }
                }

                return _database;
            }
        }

        private static string DatabasePath => DependencyService.Get<IDatabaseSettingService>().GetDbPath();
    }
}
