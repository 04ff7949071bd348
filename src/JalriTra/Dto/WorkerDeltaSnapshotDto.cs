/*
 * Holds the listed configs that match no running worker, in site order.
 */
using System.Collections.Generic;

namespace JalriTra
{
    public class WorkerDeltaSnapshotDto
    {
        public List<WorkerConfigDto> NotLaunched { get; set; }
    }
}
