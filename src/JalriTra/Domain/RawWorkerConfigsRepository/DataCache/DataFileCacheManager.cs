/*
 * Performs the raw file work behind the data caches: joining paths, checking existence and
 * timestamps, writing UTF-8 text, deleting files, and turning stored text back into XML through
 * SensitiveString.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Linq;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Domain.RawWorkerConfigsRepository.DataCache
{
    internal class DataFileCacheManager : IDataFileCacheManager
    {
        public string CreatePath(string cache_path, string file_name)
        {
            return Path.Combine(cache_path, file_name);
        }

        public bool DeleteFileFromCache(string path)
        {
            // Returns true only when a file existed and was deleted. A missing file and a failed
            // delete both give false, and the callers shown ignore the difference.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        public bool DoesFileExists(string path)
        {
            return File.Exists(path);
        }

        public DateTime GetLastWriteTimeUtc(string path)
        {
            return File.GetLastWriteTimeUtc(path);
        }

        public string GetSensitiveContent(string path)
        {
            return File.ReadAllText(path);
        }

        public XElement GetSensitiveXmlContent(string path)
        {
            var text = File.ReadAllText(path);
            // The text goes through SensitiveString.ReadString before parsing, to match the
            // WriteString used when storing. Malformed XML makes XDocument.Parse throw, and
            // callers catch that.
            return XDocument.Parse(new SensitiveString().ReadString(text).ToString()).Root;
        }

        public XElement GetSensitiveXmlContent(string path, Encoding encoding)
        {
            var text = File.ReadAllText(path, encoding);
            return XDocument.Parse(new SensitiveString().ReadString(text).ToString()).Root;
        }

        public bool WriteFileToCache(string path, string content)
        {
            try
            {
                File.WriteAllText(path, content, Encoding.UTF8);
                return true;
            }
            catch
            {
                // A failed write can leave a partial file, so that file is removed and false is
                // reported instead of an exception.
                DeleteFileFromCache(path);
                return false;
            }
        }
    }
}
