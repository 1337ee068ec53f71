/*
 * Declares a single method that returns the database path as a string.
 */
namespace ZalriVo.DeviceCheck.Services
{
	public interface IDatabaseSettingService
	{
		string GetDbPath();
	}
}
