/*
 * Sets basic-auth credentials and downloads a URL as a string within a timeout.
 */
namespace JalriTra
{
    public interface IWebResourceClient
    {
        void SetBasicAuth(string user, string password);

        string DownloadString(string url, int timeout);
    }
}
