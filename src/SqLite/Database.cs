/*
 * Each property returns a new accessor whose constructor creates its table if it is missing; all
 * accessors share one connection.
 */
namespace ZalriVo.DeviceCheck.SqLite
{
    public static class Database
    {
        public static DeviceInfoDb DeviceInfo => new DeviceInfoDb();

        public static UserDb User => new UserDb();

        public static TestDb Test => new TestDb();

        public static SettingDb Setting => new SettingDb();
    }
}
