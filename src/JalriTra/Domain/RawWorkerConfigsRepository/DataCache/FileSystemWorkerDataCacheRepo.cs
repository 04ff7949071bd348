/*
 * Answers cache reads for one scope directory in two ways. By age, a .dat file is valid while its
 * last write time falls within _cacheTimeSec. By hash, a .dat file is valid only if its sibling
 * .hdr file holds exactly the requested hash. In both cases a stale or mismatched entry is still
 * served when _feedIsResponsive returns false, so old data keeps the worker going while the feed
 * is down. A null result tells the caller to fetch fresh content. Entries that fail the hash check
 * are deleted, but expired age entries are left on disk.
 */
using System;
using System.Xml.Linq;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Domain.RawWorkerConfigsRepository.DataCache
{
    internal class FileSystemWorkerDataCacheRepo : BaseFileSystemDataCache, IFileSystemWorkerDataCacheRepo
    {
        private readonly Func<bool> _feedIsResponsive;

        public FileSystemWorkerDataCacheRepo(Action<string> writeLog, string scope, int seconds, bool auto, Func<bool> feedIsResponsive, IDataFileCacheManager dataFileCacheManager)
            : base(writeLog, scope, seconds, auto, dataFileCacheManager )
        {
            _feedIsResponsive = feedIsResponsive;
        }

        public XElement GetCachedContentByExpirationTime(string appCode, string contentType)
        {
            _writeLog("GetCachedContentByExpirationTime call (" + appCode + ", " + contentType + ")");
            
            if (_cacheTimeSec <= 0)
                return null;

            // The key must match the one StoreContentInCache builds, which hashes the same
            // appCode_contentType.xml string to name the file.
            var md5 = CreateMD5(appCode + "_" + contentType + ".xml");
            var path = _dataFileCacheManager.CreatePath(_cachePath, md5 + ".dat");

            _writeLog("path=" + path);

            if (_dataFileCacheManager.DoesFileExists( path ))
            {
                var wt = _dataFileCacheManager.GetLastWriteTimeUtc(path);
                var exp = DateTime.UtcNow.AddSeconds(-_cacheTimeSec);

                // Example: with a window of 259200 seconds (three days), a file written four days
                // ago has wt one day before exp, so it counts as expired.
                if (exp > wt)
                {
                    if (!_feedIsResponsive())
                        return ReadCachedFile(path);
                    
                    _writeLog(string.Format("File expired, exp={0}, write_time={1}",exp, wt));
                    return null;
                }
                return ReadCachedFile(path);
            }
            _writeLog("Cache file not exists");
            return null;
        }

        private XElement ReadCachedFile(string path)
        {
            try
            {
                return _dataFileCacheManager.GetSensitiveXmlContent(path, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                _writeLog("Can't read file cache: " + ex.Message);
                return null;
            }
        }

        public XElement GetCachedContentByHash(string appCode, string contentType, string hash)
        {
            _writeLog("GetCachedContentByHash call (" + appCode + ", " + contentType + ", " + hash + ")");

            var md5 = CreateMD5(appCode + "_" + contentType + ".xml");
            var path = _dataFileCacheManager.CreatePath(_cachePath, md5 + ".dat");
            var hdrpath = _dataFileCacheManager.CreatePath(_cachePath, md5 + ".hdr");

            // Both files are required. If either is missing, the other is deleted below so a lone
            // .hdr or .dat file does not linger.
            if (_dataFileCacheManager.DoesFileExists( hdrpath ) && _dataFileCacheManager.DoesFileExists( path ))
            {
                try
                {
                    // The .hdr text is compared by ordinal, case-sensitive equality. ReadAllText
                    // drops the UTF-8 byte order mark that the write adds, so an empty stored hash
                    // reads back as an empty string.
                    if (_dataFileCacheManager.GetSensitiveContent(hdrpath) != hash)
                    {
                        if (!_feedIsResponsive())
                            return _dataFileCacheManager.GetSensitiveXmlContent(path);
                        
                        DeleteFileFromCache(path);
                        DeleteFileFromCache(hdrpath);
                        _writeLog("Runtime hash mismatch");
                        return null;
                    }
                    
                    return _dataFileCacheManager.GetSensitiveXmlContent(path);
                }
                catch (Exception ex)
                {
                    _writeLog("Can't read file cache: " + ex.Message);
                    DeleteFileFromCache(path);
                    DeleteFileFromCache(hdrpath);
                    return null;
                }
            }
            else
            {
                _writeLog("Cache not exists");
                DeleteFileFromCache(path);
                DeleteFileFromCache(hdrpath);
                return null;
            }
        }
    }
}
