/*
 * Stores and reads cached XML by appCode and content type, with an optional hash.
 */
using System.Xml.Linq;

namespace JalriTra.Domain.RawWorkerConfigsRepository
{
    public interface IFileSystemWorkerDataCache
    {
       bool StoreContentInCache(string appCode, string contentType, XElement content, string hash = "");
        XElement GetCachedContent(string appCode, string contentType, string hash = "");
    }
}
