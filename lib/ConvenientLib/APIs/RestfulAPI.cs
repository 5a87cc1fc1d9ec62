// ConvenientLib: the maker's general helper library. JSON calls to REST services.
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ConvenientLib.APIs
{
    public static class RestfulAPI
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>POSTs body as JSON and reads the JSON answer as T; a failure status throws HttpRequestException.</summary>
        public static async Task<T> PostAsync<T>(string url, object body)
        {
            using (var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"))
            using (HttpResponseMessage response = await Client.PostAsync(url, content).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                string json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<T>(json);
            }
        }
    }
}
