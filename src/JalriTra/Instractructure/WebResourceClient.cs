using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace JalriTra.Instractructure
{
    public class WebResourceClient : IWebResourceClient
    {
        private AuthenticationHeaderValue _authorization;

        public void SetBasicAuth(string user, string password)
        {
            _authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
        }

        public string DownloadString(string url, int timeout)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromMilliseconds(timeout) })
            {
                client.DefaultRequestHeaders.Authorization = _authorization;
                return client.GetStringAsync(url).GetAwaiter().GetResult();
            }
        }
    }
}
