/*
 * Resolves the app server once, then calls Reload every 30 seconds forever. An exception in one
 * pass is written to the console by its message, and the loop goes on to the next pass.
 */
using System;
using System.Threading;
using JalriTra.Instractructure;
using Ninject;

namespace JalriTra
{
    public class Program
    {
        private const int RELOAD_INTERVAL_MS = 30000;

        public static void Main(string[] args)
        {
            var appServer = new StandardKernel(new AppServerDomainIoCBindings()).Get<IAppServer>();
            while (true)
            {
                try
                {
                    appServer.Reload();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                Thread.Sleep(RELOAD_INTERVAL_MS);
            }
        }
    }
}
