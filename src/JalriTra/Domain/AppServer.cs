/*
 * Runs one reconciliation pass. It asks the delta for configs that no running worker matches and
 * hands that snapshot to the app instances to launch.
 */
namespace JalriTra
{
    public class AppServer : IAppServer
    {
        private readonly IWorkerDelta _workerDelta;
        private readonly IAppsIntances _appsIntances;

        public AppServer(IWorkerDelta workerDelta, IAppsIntances appsIntances)
        {
            _workerDelta = workerDelta;
            _appsIntances = appsIntances;
        }

        public void Reload()
        {
            _appsIntances.ApplyDelta(_workerDelta.MakeStateSnapshot());
        }
    }
}
