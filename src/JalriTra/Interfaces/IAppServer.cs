/*
 * Exposes a single Reload operation for the application server.
 */
namespace JalriTra
{
    public interface IAppServer
    {
        void Reload();
    }
}
