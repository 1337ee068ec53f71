/*
 * Declares getters for phone number, area code, country code and IMEI, and SetCurrentActivity.
 */
namespace ZalriVo.DeviceCheck.Services
{
	public interface IDeviceService
	{
		string GetPhoneNumber();
		string GetAreaCode();
		string GetCountryCode();
		string GetIMEI();
		void SetCurrentActivity();
	}
}
