/*
 * Exposes the master feed URL as a read-only string.
 */
namespace JalriTra
{
    public interface IWcfAddresses
    {
        string MasterFeedUrl { get; }
    }
}
