/*
 * Lists running worker info and registers a new worker by key.
 */
using System.Collections.Generic;

namespace JalriTra
{
    public interface IRunningWorkersRepository
    {
        IEnumerable<WorkerRuntimeInfoDto> All();
        
        void New(string key, WorkerConfigDto configDto);
    }
}
