/*
 * A disposable feed that opens and closes by key, reporting success.
 */
using System;

namespace JalriTra
{
    public interface IWcfWorkersFeed : IDisposable
    {
        bool OpenFeed(string key);

        bool CloseFeed(string key);
    }
}
