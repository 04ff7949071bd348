// Stand-in for the Ninject package, which the package registry here does not serve: a module collects the bindings that StandardKernel hands on to Microsoft.Extensions.DependencyInjection.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Ninject.Modules
{
    public abstract class NinjectModule
    {
        internal readonly List<Binding> Bindings = new List<Binding>();

        public abstract void Load();

        protected Binding Bind<T>()
        {
            var binding = new Binding { Service = typeof(T) };
            Bindings.Add(binding);
            return binding;
        }
    }

    public class Binding
    {
        internal Type Service;
        internal Type Implementation;
        internal ServiceLifetime Lifetime = ServiceLifetime.Transient;

        public Binding To<TImplementation>()
        {
            Implementation = typeof(TImplementation);
            return this;
        }

        public void InSingletonScope()
        {
            Lifetime = ServiceLifetime.Singleton;
        }
    }
}
