/*
 * Starts the worker executable found in this program's base directory and logs each launch to the
 * console. The instance key, process code, runtime hash and config hash go to it as separate
 * arguments.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace JalriTra.Instractructure
{
    public class AppWorkerLauncherApplicationService : IAppWorkerLauncherApplicationService
    {
        private readonly IRunningEnvironmentInfo _runningEnvironmentInfo;

        public AppWorkerLauncherApplicationService(IRunningEnvironmentInfo runningEnvironmentInfo)
        {
            _runningEnvironmentInfo = runningEnvironmentInfo;
        }

        public string WorkerProcesName
        {
            get { return "JalriTra.Worker"; }
        }

        public string WorkerExecutablePath
        {
            get { return Path.Combine(_runningEnvironmentInfo.ExecutableLocation, WorkerProcesName); }
        }

        public void Launch(string instanceKey, string processCode, string runtimeHash, string configHash)
        {
            Console.WriteLine("Launching " + WorkerProcesName + " " + instanceKey + " for " + processCode + " (runtime " + runtimeHash + ", config " + configHash + ")");
            // Arguments go in the order key, code, runtime hash, config hash; the call returns
            // once the process starts and does not wait for it.
            Process.Start(WorkerExecutablePath, new[] { instanceKey, processCode, runtimeHash, configHash });
        }
    }
}
