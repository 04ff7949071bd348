/*
 * Provides the shared disk location and file helpers for the worker config caches. The constructor
 * builds a per-scope directory under the user's application data folder and creates it if it is
 * absent. The directory path includes an MD5 of the current working directory, so processes
 * started from different directories keep separate caches. Subclasses name their files with
 * CreateMD5 and send deletes and writes through the injected IDataFileCacheManager, returning its
 * results unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Domain.RawWorkerConfigsRepository.DataCache
{
    public abstract class BaseFileSystemDataCache
    {
        protected const string SCOPE_SITECONFIG = "site_config";
        protected const string CONTENT_TYPE_CONFIG = "config";
        protected const string CONTENT_TYPE_RUNTIME = "runtime";

        /// <summary>
        /// Freshness window in seconds. Zero or less disables age-based reads, and it also disables
        /// storing unless _autoModeNoExpiration is set.
        /// </summary>
        protected readonly double _cacheTimeSec;
        protected readonly bool _autoModeNoExpiration;
        protected readonly string _cachePath;
        protected readonly string _md5;
        protected readonly Action<string> _writeLog;
        protected readonly IDataFileCacheManager _dataFileCacheManager;

        public BaseFileSystemDataCache(Action<string> writeLog, string scope, int seconds, bool auto, IDataFileCacheManager dataFileCacheManager)
        {
            _writeLog = writeLog;
            _cacheTimeSec = seconds;
            _autoModeNoExpiration = auto;

            _md5 = CreateMD5(Environment.CurrentDirectory);
            _cachePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "ZalraVo/" + _md5 + "/cache/" + scope);

            if (!Directory.Exists(_cachePath))
                Directory.CreateDirectory(_cachePath);

            _dataFileCacheManager = dataFileCacheManager;
        }

        protected string CreateMD5(string input)
        {
            using (var md5 = MD5.Create())
            {
                // Encoding.ASCII turns each non-ASCII character into '?' before hashing. The
                // result is always 32 lowercase hex characters, two for each of the 16 hash bytes.
                var inputBytes = Encoding.ASCII.GetBytes(input);
                var hash = md5.ComputeHash(inputBytes);
                var sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                    sb.Append(hash[i].ToString("x2"));
                return sb.ToString();
            }
        }

        protected bool DeleteFileFromCache(string path)
        {
            _writeLog("deleteing file in " + path);
            return _dataFileCacheManager.DeleteFileFromCache(path);
        }

        protected bool WriteToFile(string path, string content)
        {
            return _dataFileCacheManager.WriteFileToCache(path, content);
        }
    }
}
