/*
 * Downloads feed resources as this endpoint. Before every request it sets Basic credentials from
 * the endpoint file, then fetches with a 10-second limit.
 */
namespace JalriTra.Instractructure
{
    public class EndPointFeedResourceClient : IEndPointFeedResourceClient
    {
        /// <summary>
        /// Milliseconds, passed to the web client as the cancellation limit for each request.
        /// </summary>
        private const int TIMEOUT_MS = 10000;

        private readonly IWebResourceClient _webResourceClient;
        private readonly IEndPointDataFile _endPointDataFile;

        public EndPointFeedResourceClient(IWebResourceClient webResourceClient, IEndPointDataFile endPointDataFile)
        {
            _webResourceClient = webResourceClient;
            _endPointDataFile = endPointDataFile;
        }

        public string DownloadString(string url)
        {
            _webResourceClient.SetBasicAuth(_endPointDataFile.EndPointId, _endPointDataFile.EndPointPrivateCertificate);
            return _webResourceClient.DownloadString(url, TIMEOUT_MS);
        }
    }
}
