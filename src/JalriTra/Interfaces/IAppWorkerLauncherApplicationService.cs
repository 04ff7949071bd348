/*
 * Launches a worker process by instance key, process code, and runtime and config hashes.
 */
namespace JalriTra
{
    public interface IAppWorkerLauncherApplicationService
    {
        string WorkerExecutablePath { get; }
        
        string WorkerProcesName { get; }
        
        void Launch(string instanceKey, string processCode, string runtimeHash, string configHash);
    }
}
