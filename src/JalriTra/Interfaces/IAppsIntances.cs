/*
 * Applies a worker delta snapshot to the set of app instances.
 */
namespace JalriTra
{
    public interface IAppsIntances
    {
        void ApplyDelta(WorkerDeltaSnapshotDto delta);
    }
}
