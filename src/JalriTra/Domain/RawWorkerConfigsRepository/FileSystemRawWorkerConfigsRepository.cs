using System;
using System.Xml.Linq;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Domain.RawWorkerConfigsRepository
{
    public class FileSystemRawWorkerConfigsRepository : IRawWorkerConfigsRepository
    {
        private const string CACHE_SCOPE = "workers";

        private readonly IFileSystemWorkerDataCache _cache;
        private readonly IRawWorkerConfigsRepository _cachedConfigs;

        public FileSystemRawWorkerConfigsRepository(IFileSystemWorkerDataCacheFactory cacheFactory, WebRawWrokerConfigsRepository webRepository)
        {
            _cache = cacheFactory.GetCache(Console.WriteLine, CACHE_SCOPE, () => webRepository.FeedDoesRespond);
            _cachedConfigs = (IRawWorkerConfigsRepository)_cache;
        }

        public bool StoreContentInCache(string appCode, string contentType, XElement content, string hash)
        {
            return _cache.StoreContentInCache(appCode, contentType, content, hash);
        }

        public XElement GetSiteConfigXml()
        {
            return _cachedConfigs.GetSiteConfigXml();
        }

        public XElement GetAppConfigXml(string appCode, string hash)
        {
            return _cachedConfigs.GetAppConfigXml(appCode, hash);
        }

        public XElement GetAppRuntimeXml(string appCode, string hash)
        {
            return _cachedConfigs.GetAppRuntimeXml(appCode, hash);
        }
    }
}
