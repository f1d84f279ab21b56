// Stand-in for Prism (not served by the package registry here): own code, only the members InfoMail calls.
using System;
using Prism.Ioc;
using Unity;

namespace Prism.Unity
{
    /// <summary>
    /// Registration and resolution over one Unity container.
    /// </summary>
    public class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
        }

        public IUnityContainer Instance { get; }

        public void Register(Type from, Type to)
        {
            Instance.RegisterType(from, to);
        }

        public T Resolve<T>()
        {
            return (T)Instance.Resolve(typeof(T));
        }
    }
}
