/*
 * Captures the current worker state as a delta snapshot.
 */
namespace JalriTra
{
    public interface IWorkerDelta
    {
        WorkerDeltaSnapshotDto MakeStateSnapshot();
    }
}
