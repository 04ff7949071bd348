/*
 * Downloads site and per-app XML from the master feed through the endpoint client. FeedDoesRespond
 * records whether the last request got any HTTP answer at all, whatever its status.
 */
using System.Net.Http;
using System.Xml.Linq;

namespace JalriTra.Domain.RawWorkerConfigsRepository
{
    public class WebRawWrokerConfigsRepository : IRawWorkerConfigsRepository
    {
        private readonly IEndPointFeedResourceClient _endPointFeedResourceClient;
        private readonly IWcfAddresses _wcfAddresses;

        public WebRawWrokerConfigsRepository(IEndPointFeedResourceClient endPointFeedResourceClient, IWcfAddresses wcfAddresses)
        {
            _endPointFeedResourceClient = endPointFeedResourceClient;
            _wcfAddresses = wcfAddresses;
        }

        public bool FeedDoesRespond { get; private set; }

        public XElement GetSiteConfigXml()
        {
            return Download(_wcfAddresses.MasterFeedUrl + "site_config.xml");
        }

        public XElement GetAppConfigXml(string appCode, string hash)
        {
            return Download(_wcfAddresses.MasterFeedUrl + appCode + "/config.xml?hash=" + hash);
        }

        public XElement GetAppRuntimeXml(string appCode, string hash)
        {
            return Download(_wcfAddresses.MasterFeedUrl + appCode + "/runtime.xml?hash=" + hash);
        }

        private XElement Download(string url)
        {
            // Reset first, so a request that fails without any response, such as a refused
            // connection or a timeout, leaves the flag false.
            FeedDoesRespond = false;
            try
            {
                var content = _endPointFeedResourceClient.DownloadString(url);
                // Set before parsing, so a reply that is not valid XML still counts as an answer
                // while XElement.Parse throws.
                FeedDoesRespond = true;
                return XElement.Parse(content);
            }
            catch (HttpRequestException ex) when (ex.StatusCode != null)
            {
                // A non-null StatusCode means the server replied with an error status, which
                // counts as an answer; the exception is still rethrown to the caller.
                FeedDoesRespond = true;
                throw;
            }
        }
    }
}
