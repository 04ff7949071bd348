/*
 * Creates a file cache for a scope, given a log callback and a feed check.
 */
using System;

namespace JalriTra.Domain.RawWorkerConfigsRepository.Interfaces
{
    public interface IFileSystemWorkerDataCacheFactory
    {
        IFileSystemWorkerDataCache GetCache(Action<string> writeLog, string scope, Func<bool> feedDoesRespond);
    }
}
