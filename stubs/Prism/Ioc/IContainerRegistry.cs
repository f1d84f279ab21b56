// Stand-in for Prism (not served by the package registry here): own code, only the members InfoMail calls.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        /// <summary>
        /// Maps from to to; each resolve of from creates a new instance of to.
        /// </summary>
        void Register(Type from, Type to);
    }

    public interface IContainerProvider
    {
        T Resolve<T>();
    }
}
