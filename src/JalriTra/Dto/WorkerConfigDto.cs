/*
 * Carries one app's code, the two hashes that identify its version, and the config and runtime XML
 * fetched for those hashes.
 */
using System.Xml.Linq;

namespace JalriTra
{
    public class WorkerConfigDto
    {
        public string ProcessCode { get; set; }
        public string ConfigHash { get; set; }
        public string RuntimeHash { get; set; }
        public XElement ConfigXml { get; set; }
        public XElement RuntimeXml { get; set; }
    }
}
