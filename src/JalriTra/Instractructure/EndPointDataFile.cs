/*
 * Reads endpoint.xml from the executable's directory once, at construction, and exposes its id and
 * certificate attributes as this endpoint's credentials.
 */
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace JalriTra.Instractructure
{
    public class EndPointDataFile : IEndPointDataFile
    {
        private const string ENDPOINT_FILE_NAME = "endpoint.xml";

        public EndPointDataFile(IFileSystem fileSystem, IRunningEnvironmentInfo runningEnvironmentInfo)
        {
            var path = Path.Combine(runningEnvironmentInfo.ExecutableLocation, ENDPOINT_FILE_NAME);
            // A missing or malformed file makes construction throw, while a missing attribute
            // leaves its property null.
            var endpoint = XElement.Parse(fileSystem.ReadAllText(path, Encoding.UTF8));
            EndPointId = (string)endpoint.Attribute("id");
            EndPointPrivateCertificate = (string)endpoint.Attribute("certificate");
        }

        public string EndPointId { get; }

        public string EndPointPrivateCertificate { get; }
    }
}
