/*
 * Produces IWcfWorkersFeedClient instances through its New method.
 */
namespace JalriTra
{
    public interface IWcfWorkersFeedClientFactory
    {
        IWcfWorkersFeedClient New();
    }
}
