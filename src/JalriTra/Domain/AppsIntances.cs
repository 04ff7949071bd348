/*
 * Starts one worker process for each config in a delta snapshot and records each one as running
 * under a newly generated GUID instance key.
 */
using System;

namespace JalriTra
{
    public class AppsIntances : IAppsIntances
    {
        private readonly IAppWorkerLauncherApplicationService _launcher;
        private readonly IRunningWorkersRepository _runningWorkersRepository;

        public AppsIntances(IAppWorkerLauncherApplicationService launcher, IRunningWorkersRepository runningWorkersRepository)
        {
            _launcher = launcher;
            _runningWorkersRepository = runningWorkersRepository;
        }

        public void ApplyDelta(WorkerDeltaSnapshotDto delta)
        {
            foreach (var config in delta.NotLaunched)
            {
                var key = Guid.NewGuid().ToString();
                // Launch runs before New, so if starting the process throws, that config is not
                // recorded and a later reload offers it again; configs earlier in the list stay
                // recorded.
                _launcher.Launch(key, config.ProcessCode, config.RuntimeHash, config.ConfigHash);
                _runningWorkersRepository.New(key, config);
            }
        }
    }
}
