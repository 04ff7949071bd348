/*
 * Reads site and app XML from the web feed first and falls back to the file cache when the feed
 * call throws. Every successful feed read is written to the cache with its hash before it is
 * returned, so later fallbacks see the last content the feed gave.
 */
using System;
using System.Xml.Linq;

namespace JalriTra.Domain.RawWorkerConfigsRepository
{
    public class MultiSourceRawWorkerConfigsRepository : IRawWorkerConfigsRepository
    {
        private const string SITE_CONFIG = "site_config";
        private const string CONTENT_TYPE_CONFIG = "config";
        private const string CONTENT_TYPE_RUNTIME = "runtime";

        private readonly WebRawWrokerConfigsRepository _webRepository;
        private readonly FileSystemRawWorkerConfigsRepository _fileSystemRepository;

        public MultiSourceRawWorkerConfigsRepository(WebRawWrokerConfigsRepository webRepository, FileSystemRawWorkerConfigsRepository fileSystemRepository)
        {
            _webRepository = webRepository;
            _fileSystemRepository = fileSystemRepository;
        }

        public XElement GetSiteConfigXml()
        {
            // Site config has no app code or hash, so it is cached under the fixed code and type
            // "site_config" with an empty hash.
            return Get(SITE_CONFIG, SITE_CONFIG, "", () => _webRepository.GetSiteConfigXml(), () => _fileSystemRepository.GetSiteConfigXml());
        }

        public XElement GetAppConfigXml(string appCode, string hash)
        {
            return Get(appCode, CONTENT_TYPE_CONFIG, hash, () => _webRepository.GetAppConfigXml(appCode, hash), () => _fileSystemRepository.GetAppConfigXml(appCode, hash));
        }

        public XElement GetAppRuntimeXml(string appCode, string hash)
        {
            return Get(appCode, CONTENT_TYPE_RUNTIME, hash, () => _webRepository.GetAppRuntimeXml(appCode, hash), () => _fileSystemRepository.GetAppRuntimeXml(appCode, hash));
        }

        private XElement Get(string appCode, string contentType, string hash, Func<XElement> fromFeed, Func<XElement> fromCache)
        {
            XElement content;
            try
            {
                content = fromFeed();
            }
            catch (Exception ex)
            {
                // Any exception from the feed leads here, including an HTTP error status or a
                // parse failure; an exception from the cache read itself propagates to the caller.
                Console.WriteLine("Feed failed (" + ex.Message + "), reading " + appCode + " " + contentType + " from the cache");
                return fromCache();
            }
            // The store result is ignored, and an exception from storing propagates even though
            // the feed content was read.
            _fileSystemRepository.StoreContentInCache(appCode, contentType, content, hash);
            return content;
        }
    }
}
