/*
 * Serves worker configuration XML from the local file cache. GetCachedContent chooses the repo's
 * age-based or hash-based lookup by content type, and StoreContentInCache writes the matching .dat
 * and .hdr pair. The three Get*Xml methods turn a null lookup into an ApplicationException. Reads
 * go through _dataCacheRepo while writes happen here, so both must derive the same file names for
 * a given appCode and contentType.
 */
using System;
using System.IO;
using System.Xml.Linq;
using JalriTra.Domain.RawWorkerConfigsRepository.DataCache;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Domain.RawWorkerConfigsRepository
{
    public class FileSystemWorkerDataCache : BaseFileSystemDataCache, IFileSystemWorkerDataCache, IRawWorkerConfigsRepository
    {
        private readonly IFileSystemWorkerDataCacheRepo _dataCacheRepo;

        public FileSystemWorkerDataCache(IFileSystemWorkerDataCacheRepo dataCacheRepo, Action<string> writeLog, string scope, int seconds, bool auto, IDataFileCacheManager dataFileCacheManager)
            : base(writeLog, scope, seconds, auto, dataFileCacheManager)
        {
            _writeLog("FileSystemWorkerDataCache initialized for scope " + scope + " (" + _cacheTimeSec + ", " + _autoModeNoExpiration + ")");
            _dataCacheRepo = dataCacheRepo;
        }

        public XElement GetCachedContent(string appCode, string contentType, string hash = "")
        {
            switch (contentType)
            {
                case SCOPE_SITECONFIG:
                    _writeLog("GetCachedContentByExpirationTime for  " + appCode + " " + contentType);
                    return _dataCacheRepo.GetCachedContentByExpirationTime(appCode, contentType);
                
                case CONTENT_TYPE_CONFIG:
                    _writeLog("GetCachedContentByHash for  " + appCode + " " + contentType + " " + hash);
                    return _dataCacheRepo.GetCachedContentByHash(appCode, contentType, hash);
                
                case CONTENT_TYPE_RUNTIME:
                    _writeLog("GetCachedContentByHash for  " + appCode + " " + contentType + " " + hash);
                    return _dataCacheRepo.GetCachedContentByHash(appCode, contentType, hash);
                    
                // Other content types use the hash lookup only when auto mode is on and a
                // non-blank hash is given. Otherwise they fall back to the age check.
                default:
                    if (_autoModeNoExpiration && !string.IsNullOrWhiteSpace(hash))
                    {
                        _writeLog("GetCachedContentByHash for  " + appCode + " " + contentType + " " + hash);
                        return _dataCacheRepo.GetCachedContentByHash(appCode, contentType, hash);
                    }

                    _writeLog("GetCachedContentByExpirationTime for  " + appCode + " " + contentType);
                    return _dataCacheRepo.GetCachedContentByExpirationTime(appCode, contentType);
            }
        }

        public bool StoreContentInCache(string appCode, string contentType, XElement content, string hash = "")
        {
            // With no freshness window and auto mode off, nothing is written but success is still
            // reported, so callers cannot tell the content was skipped.
            if (_cacheTimeSec <= 0 && !_autoModeNoExpiration)
                return true;

            _writeLog("StoreContentInCache " + appCode + " " + contentType);
            
            var md5 = CreateMD5(appCode + "_" + contentType + ".xml");
            var path = Path.Combine(_cachePath, md5 + ".dat");
            var hdrpath = Path.Combine(_cachePath, md5 + ".hdr");

            // Old files are removed first so new content is never paired with an old hash. If only
            // one write succeeds, the hash lookup later finds a file missing and deletes the
            // other.
            DeleteFileFromCache(path);
            DeleteFileFromCache(hdrpath);
            var contentWritten = WriteToFile(path, new SensitiveString(content.ToString()).WriteString());
            // The hash is stored as plain text, unlike the content, because GetCachedContentByHash
            // compares the .hdr text directly. A site_config entry also gets an .hdr file, which
            // the age lookup never reads.
            var hashWritten = WriteToFile(hdrpath, hash);
            return contentWritten && hashWritten;
        }

        public XElement GetSiteConfigXml()
        {
            // SCOPE_SITECONFIG serves as both appCode and contentType, so the key is the MD5 of
            // site_config_site_config.xml.
            var cfg = GetCachedContent(SCOPE_SITECONFIG, SCOPE_SITECONFIG);
            if (cfg != null)
                return cfg;
            throw new ApplicationException("Can't get cached site-config (cache not exists or expired)");
        }

        public XElement GetAppConfigXml(string appCode, string hash)
        {
            var cfg = GetCachedContent(appCode, CONTENT_TYPE_CONFIG, hash);
            if (cfg != null)
                return cfg;
            throw new ApplicationException("Can't get cached config-xml (cache not exists or expired)");
        }

        public XElement GetAppRuntimeXml(string appCode, string hash)
        {
            var cfg = GetCachedContent(appCode, CONTENT_TYPE_RUNTIME, hash);
            if (cfg != null)
                return cfg;
            throw new ApplicationException("Can't get cached runtime (cache not exists or expired)");
        }
    }
}
