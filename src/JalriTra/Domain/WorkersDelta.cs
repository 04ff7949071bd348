/*
 * Compares the configs the site currently lists with the ones already recorded as running and
 * returns those that still need a launch.
 */
using System.Linq;

namespace JalriTra
{
    public class WorkersDelta : IWorkerDelta
    {
        private readonly IWorkerConfigsRepository _workerConfigsRepository;
        private readonly IRunningWorkersRepository _runningWorkersRepository;

        public WorkersDelta(IWorkerConfigsRepository workerConfigsRepository, IRunningWorkersRepository runningWorkersRepository)
        {
            _workerConfigsRepository = workerConfigsRepository;
            _runningWorkersRepository = runningWorkersRepository;
        }

        public WorkerDeltaSnapshotDto MakeStateSnapshot()
        {
            // The running configs are materialized once, so each listed config is checked against
            // the same list.
            var running = _runningWorkersRepository.All().Select(w => w.Config).ToList();
            // A config counts as running only when code, config hash and runtime hash all match a
            // recorded worker. With alpha c1 r1 running, a listed alpha c1b r1 is returned, and
            // the old alpha entry stays recorded.
            return new WorkerDeltaSnapshotDto
            {
                NotLaunched = _workerConfigsRepository.All()
                    .Where(c => !running.Any(r => r.ProcessCode == c.ProcessCode && r.ConfigHash == c.ConfigHash && r.RuntimeHash == c.RuntimeHash))
                    .ToList()
            };
        }
    }
}
