/*
 * Reports the application's base directory, where the worker executable and endpoint.xml are
 * looked up.
 */
using System;

namespace JalriTra.Instractructure
{
    public class RunningEnvironmentInfo : IRunningEnvironmentInfo
    {
        public string ExecutableLocation
        {
            get { return AppContext.BaseDirectory; }
        }
    }
}
