/*
 * Reads the master feed URL from the MASTER_FEED_URL environment variable on every access and
 * returns null when it is unset.
 */
using System;

namespace JalriTra.Instractructure
{
    public class WcfAddresses : IWcfAddresses
    {
        private const string MASTER_FEED_URL_VARIABLE = "MASTER_FEED_URL";

        public string MasterFeedUrl
        {
            get { return Environment.GetEnvironmentVariable(MASTER_FEED_URL_VARIABLE); }
        }
    }
}
