/*
 * Lists the file operations the data caches perform through one object: joining paths, checking
 * existence and timestamps, deleting, writing UTF-8, and reading raw or XML content.
 */
using System;
using System.Text;
using System.Xml.Linq;

namespace JalriTra.Domain.RawWorkerConfigsRepository.Interfaces
{
    public interface IDataFileCacheManager
    {
        bool DeleteFileFromCache(string path);
        bool WriteFileToCache(string path, string content);
        XElement GetSensitiveXmlContent(string path);
        string GetSensitiveContent(string path);
        XElement GetSensitiveXmlContent(string path, Encoding encoding);
        DateTime GetLastWriteTimeUtc(string path);
        bool DoesFileExists(string path);
        string CreatePath(string cache_path, string file_name);
    }
}
