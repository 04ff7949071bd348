/*
 * Downloads a string from a URL for the endpoint feed.
 */
namespace JalriTra
{
    public interface IEndPointFeedResourceClient
    {
        string DownloadString(string url);
    }
}
