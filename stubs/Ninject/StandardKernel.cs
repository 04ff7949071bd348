// Stand-in for the Ninject package, which the package registry here does not serve: the kernel loads the modules and lets Microsoft.Extensions.DependencyInjection build the objects.
using System;
using Microsoft.Extensions.DependencyInjection;
using Ninject.Modules;

namespace Ninject
{
    public class StandardKernel
    {
        private readonly IServiceProvider _serviceProvider;

        public StandardKernel(params NinjectModule[] modules)
        {
            IServiceCollection services = new ServiceCollection();
            foreach (var module in modules)
            {
                module.Load();
                foreach (var binding in module.Bindings)
                    services.Add(new ServiceDescriptor(binding.Service, binding.Implementation, binding.Lifetime));
            }
            _serviceProvider = services.BuildServiceProvider();
        }

        /// <summary>
        /// Unbound concrete types throw here. Ninject would self-bind them.
        /// </summary>
        public T Get<T>()
        {
            return _serviceProvider.GetRequiredService<T>();
        }
    }
}
