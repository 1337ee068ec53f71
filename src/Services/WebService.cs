using System.Net.Http;
using System.Threading.Tasks;

namespace ZalriVo.DeviceCheck.Services
{
    public class WebService
    {
        public static string Google = "https://google.com";
        /// <summary>
        /// Returns true only for a 2xx response; a page that can't be reached returns false.
        /// </summary>
        public static async Task<bool> GetPage(string address = null)
        {
            if (address == null)
            {
                address = Google;
            }
            using var httpClient = new HttpClient { BaseAddress = new System.Uri(address) };

            try
            {
                using var httpResponse = await httpClient.GetAsync(string.Empty);

                return httpResponse.IsSuccessStatusCode;
            }
            catch (HttpRequestException)
            {
                return false;
            }
        }
    }
}
