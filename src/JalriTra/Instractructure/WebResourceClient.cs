/*
 * Wraps one HttpClient that fetches strings synchronously, with Basic credentials and a time limit
 * for each call.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;

namespace JalriTra.Instractructure
{
    public class WebResourceClient : IWebResourceClient
    {
        private readonly HttpClient _httpClient = new HttpClient();

        public void SetBasicAuth(string user, string password)
        {
            // This replaces the default Authorization header, so the credentials apply to every
            // later request on this client.
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password)));
        }

        public string DownloadString(string url, int timeout)
        {
            // The token cancels after timeout milliseconds, which ends the wait with a
            // cancellation exception rather than an HttpRequestException.
            using (var cancellation = new CancellationTokenSource(timeout))
            {
                // A non-success status makes GetStringAsync throw an HttpRequestException that
                // carries the status code.
                return _httpClient.GetStringAsync(url, cancellation.Token).GetAwaiter().GetResult();
            }
        }
    }
}
