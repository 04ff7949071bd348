/*
 * Runs a task synchronously with cancellation, passing its output to a callback.
 */
using System;
using System.Threading;

namespace JalriTra
{
    public interface IRemoteTaskRunner
    {
        void RunTaskSync(CancellationToken token, string taskRunTemplateXml, string configXml, Action<string> onOutput);
    }
}
