using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ZalriVo.DeviceCheck.Helpers;
using ZalriVo.DeviceCheck.Model;
using ZalriVo.DeviceCheck.Model.General;
using ZalriVo.DeviceCheck.Services;

namespace ZalriVo.DeviceCheck.Api
{
    /// <summary>
    /// Client of the backend: every call is a POST of a Request with the stored token and the
    /// app's language, answered by a Response.
    /// </summary>
    public class RestApi
    {
        public static RestApi Instance { get; } = new RestApi();

        /// <summary>
        /// The backend's base address, ending in "/"; paths such as "v1/test/save" are added to it.
        /// </summary>
        public static string CommonApi = "https://api.zalrivo.example/";

        private readonly HttpClient _httpClient = new HttpClient();

        private RestApi()
        {
        }

        /// <summary>
        /// Returns the response body. A failed connection, an error status or a Response with
        /// HasError throws an AMException carrying the error.
        /// </summary>
        public async Task<string> Post<T>(string url, T entity, IList<T> entities) where T : BaseDto
        {
            var request = new Request<T>
            {
                Token = AuthHelper.Auth,
                LanguageTypeId = SettingService.LanguageType,
                Entity = entity,
                Entities = entities
            };

            HttpResponseMessage response;
            string body;
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                response = await _httpClient.PostAsync(url, content);
                body = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                throw new AMException(e.Message);
            }

            Response<EmptyDto> result = null;
            try
            {
                result = JsonConvert.DeserializeObject<Response<EmptyDto>>(body);
            }
            catch (JsonException)
            {
            }

            if (!response.IsSuccessStatusCode || result == null || result.HasError)
            {
                throw new AMException(result?.Error ?? response.ReasonPhrase);
            }

            return body;
        }
    }
}
