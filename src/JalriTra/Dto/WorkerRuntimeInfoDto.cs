/*
 * Pairs a launched worker's generated instance key with the config it was started from.
 */
namespace JalriTra
{
    public class WorkerRuntimeInfoDto
    {
        public string InstanceKey { get; set; }
        public WorkerConfigDto Config { get; set; }
    }
}
