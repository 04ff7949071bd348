/*
 * Keeps launched workers in an in-memory list for the life of the instance. New appends without
 * checking for duplicates, and All returns the list object itself.
 */
using System.Collections.Generic;

namespace JalriTra
{
    public class RunningWorkersRepository : IRunningWorkersRepository
    {
        private readonly List<WorkerRuntimeInfoDto> _workers = new List<WorkerRuntimeInfoDto>();

        public IEnumerable<WorkerRuntimeInfoDto> All()
        {
            return _workers;
        }

        public void New(string key, WorkerConfigDto configDto)
        {
            _workers.Add(new WorkerRuntimeInfoDto { InstanceKey = key, Config = configDto });
        }
    }
}
