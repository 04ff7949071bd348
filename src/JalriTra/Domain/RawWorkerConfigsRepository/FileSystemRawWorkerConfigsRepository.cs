/*
 * Serves worker config XML from a file-system cache kept under the "workers" scope and forwards
 * every read and store to that cache. The cache gets a callback that reads the web repository's
 * FeedDoesRespond each time it is called, so its behaviour can follow whether the feed last
 * answered.
 */
using System;
using System.Xml.Linq;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Domain.RawWorkerConfigsRepository
{
    public class FileSystemRawWorkerConfigsRepository : IRawWorkerConfigsRepository
    {
        private const string CACHE_SCOPE = "workers";

        private readonly FileSystemWorkerDataCache _cache;

        public FileSystemRawWorkerConfigsRepository(IFileSystemWorkerDataCacheFactory cacheFactory, WebRawWrokerConfigsRepository webRepository)
        {
            // The cast throws InvalidCastException if the factory returns any other cache type.
            _cache = (FileSystemWorkerDataCache)cacheFactory.GetCache(Console.WriteLine, CACHE_SCOPE, () => webRepository.FeedDoesRespond);
        }

        public bool StoreContentInCache(string appCode, string contentType, XElement content, string hash)
        {
            return _cache.StoreContentInCache(appCode, contentType, content, hash);
        }

        public XElement GetSiteConfigXml()
        {
            return _cache.GetSiteConfigXml();
        }

        public XElement GetAppConfigXml(string appCode, string hash)
        {
            return _cache.GetAppConfigXml(appCode, hash);
        }

        public XElement GetAppRuntimeXml(string appCode, string hash)
        {
            return _cache.GetAppRuntimeXml(appCode, hash);
        }
    }
}
