/*
 * A disposable feed client that checks whether an instance is active and writes raw output.
 */
using System;

namespace JalriTra
{
    public interface IWcfWorkersFeedClient : IDisposable
    {
        bool IsActive(string instanceKey);
        void  WriteRawOutput(string output);
    }
}
