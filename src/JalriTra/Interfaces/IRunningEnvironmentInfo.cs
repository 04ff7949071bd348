/*
 * Exposes the location of the running executable as a string.
 */
namespace JalriTra
{
    public interface IRunningEnvironmentInfo
    {
        string ExecutableLocation { get; }
    }
}
