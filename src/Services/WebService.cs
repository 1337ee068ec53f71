using System.Net.Http;
using System.Threading.Tasks;

namespace ZalriVo.DeviceCheck.Services
{
    public class WebService
    {
        public static string Google = "https://google.com";
        /// <summary>
        /// Returns true only for a 2xx response; a network failure throws from GetAsync instead of
        /// returning false.
        /// </summary>
        public static async Task<bool> GetPage(string address = null)
        {
            if (address == null)
            {
                address = Google;
            }
            var httpClient = new HttpClient { BaseAddress = new System.Uri(address) };

            var httpResponse = await httpClient.GetAsync(string.Empty);

            return httpResponse.IsSuccessStatusCode;
        }
    }
}
