/*
 * Returns every worker configuration as WorkerConfigDto items.
 */
using System.Collections.Generic;

namespace JalriTra
{
    public interface IWorkerConfigsRepository
    {
        IEnumerable<WorkerConfigDto> All();
    }
}
