/*
 * Builds a ready cache for one scope. The repo and the cache share a single DataFileCacheManager,
 * both use a three-day window (259200 seconds) and both have auto mode off, so content types with
 * no case of their own are read by age.
 */
using System;
using JalriTra.Domain.RawWorkerConfigsRepository.DataCache;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Domain.RawWorkerConfigsRepository.Factories
{
    public class FileSystemWorkerDataCacheFactory : IFileSystemWorkerDataCacheFactory
    {
        private const int CONFIGS_EXP_IN_DAYS = 3;
        private const bool CACHE_AUTO_MODE = true;

        public IFileSystemWorkerDataCache GetCache(Action<string> writeLog, string scope, Func<bool> feedDoesRespond)
        {
            var dataCacheManager = new DataFileCacheManager();
          
            var secs = TimeSpan.FromDays(CONFIGS_EXP_IN_DAYS).TotalSeconds;
            var repo = new FileSystemWorkerDataCacheRepo(writeLog, scope, (int)secs, false, feedDoesRespond, dataCacheManager);
            return new FileSystemWorkerDataCache(repo, writeLog, scope, (int)secs, false, dataCacheManager);
        }
    }  
}
