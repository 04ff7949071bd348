/*
 * Two ways to read cached XML: checked against a stored hash, or against file age.
 */
using System.Xml.Linq;

namespace JalriTra.Domain.RawWorkerConfigsRepository.Interfaces
{
    public interface IFileSystemWorkerDataCacheRepo
    {
        XElement GetCachedContentByHash(string appCode, string contentType, string hash);
        XElement GetCachedContentByExpirationTime(string appCode, string contentType);
    }
}
