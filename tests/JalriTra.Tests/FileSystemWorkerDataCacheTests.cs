/*
 * Exercises the file-system cache directly through its factory, with a local flag as the callback
 * that says whether the feed answers. It checks that cached content is not written as plain text.
 * It also checks that a different hash or aged files are refused while the flag is true and served
 * while it is false.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using JalriTra.Domain.RawWorkerConfigsRepository.Factories;
using Xunit;

namespace JalriTra.Tests
{
    public class FileSystemWorkerDataCacheTests
    {
        private const string SCOPE = "rules";

        [Fact]
        public void CacheRefusesOtherHashOrExpiredContentOnlyWhileTheFeedAnswers()
        {
            var feedAnswers = true;
            var cache = new FileSystemWorkerDataCacheFactory().GetCache(Console.WriteLine, SCOPE, () => feedAnswers);
            var configs = (IRawWorkerConfigsRepository)cache;
            // The test expects the cache files under ApplicationData, then a fixed folder name,
            // the lowercase hex MD5 of the current directory, "cache" and the scope.
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalraVo",
                Convert.ToHexStringLower(MD5.HashData(Encoding.ASCII.GetBytes(Environment.CurrentDirectory))), "cache", SCOPE);

            cache.StoreContentInCache("alpha", "config", new XElement("config", "secret"), "h1");
            Assert.Equal("secret", configs.GetAppConfigXml("alpha", "h1").Value);
            // No .dat file may contain the stored text in plain form.
            Assert.All(Directory.GetFiles(folder, "*.dat"), file => Assert.DoesNotContain("secret", File.ReadAllText(file)));

            feedAnswers = false;
            // With the feed silent, a hash mismatch is still served from the cache.
            Assert.Equal("secret", configs.GetAppConfigXml("alpha", "h2").Value);
            feedAnswers = true;
            // While the feed answers, the test expects both the other hash and h1 to be refused
            // with ApplicationException.
            Assert.Throws<ApplicationException>(() => configs.GetAppConfigXml("alpha", "h2"));
            Assert.Throws<ApplicationException>(() => configs.GetAppConfigXml("alpha", "h1"));

            // The site config is stored without a hash argument.
            cache.StoreContentInCache("site_config", "site_config", new XElement("site_config"));
            // Backdating every file by four days makes the site config old enough to be refused
            // while the feed answers, yet it is still served when the feed is silent.
            foreach (var file in Directory.GetFiles(folder))
                File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddDays(-4));
            Assert.Throws<ApplicationException>(() => configs.GetSiteConfigXml());
            feedAnswers = false;
            Assert.Equal("site_config", configs.GetSiteConfigXml().Name.LocalName);
        }
    }
}
