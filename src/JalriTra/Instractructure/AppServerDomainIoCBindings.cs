/*
 * Registers the application's service bindings in a Ninject module. Every binding uses singleton
 * scope, so the kernel hands out one shared instance of each type.
 */
using Ninject.Modules;
using JalriTra.Domain.RawWorkerConfigsRepository;
using JalriTra.Domain.RawWorkerConfigsRepository.Factories;
using JalriTra.Domain.RawWorkerConfigsRepository.Interfaces;

namespace JalriTra.Instractructure
{
    public class AppServerDomainIoCBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IAppServer>().To<AppServer>().InSingletonScope();
            Bind<IWorkerConfigsRepository>().To<WorkerConfigsRepository>().InSingletonScope();
            // The raw config interface resolves to the multi-source repository.
            // FileSystemWorkerDataCache also implements this interface but is not bound here; the
            // factory bound below builds it instead.
            Bind<IRawWorkerConfigsRepository>().To<MultiSourceRawWorkerConfigsRepository>().InSingletonScope();
            Bind<IFileSystemWorkerDataCacheFactory>().To<FileSystemWorkerDataCacheFactory>().InSingletonScope();
            // These two concrete repositories are bound to themselves so they can be injected by
            // class, still as singletons.
            Bind<WebRawWrokerConfigsRepository>().To<WebRawWrokerConfigsRepository>().InSingletonScope();
            Bind<FileSystemRawWorkerConfigsRepository>().To<FileSystemRawWorkerConfigsRepository>().InSingletonScope();

            Bind<IAppsIntances>().To<AppsIntances>().InSingletonScope();
            Bind<IWorkerDelta>().To<WorkersDelta>().InSingletonScope();
            Bind<IWcfAddresses>().To<WcfAddresses>().InSingletonScope();
            Bind<IEndPointDataFile>().To<EndPointDataFile>().InSingletonScope();
            Bind<IEndPointFeedResourceClient>().To<EndPointFeedResourceClient>().InSingletonScope();
            Bind<IRunningWorkersRepository>().To<RunningWorkersRepository>().InSingletonScope();
            Bind<IAppWorkerLauncherApplicationService>().To<AppWorkerLauncherApplicationService>().InSingletonScope();
            Bind<IRunningEnvironmentInfo>().To<RunningEnvironmentInfo>().InSingletonScope();
            Bind<IWebResourceClient>().To<WebResourceClient>().InSingletonScope();
            Bind<IFileSystem>().To<FileSystem>().InSingletonScope();
        }
    }
}
