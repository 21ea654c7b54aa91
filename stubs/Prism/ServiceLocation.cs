// Stand-in for Microsoft.Practices.ServiceLocation (Common Service Locator 1.x), which no NuGet package serves
// under this namespace: the members the project calls, written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator : IServiceProvider
    {
        object GetInstance(Type serviceType);
        object GetInstance(Type serviceType, string key);
        IEnumerable<object> GetAllInstances(Type serviceType);
        TService GetInstance<TService>();
        TService GetInstance<TService>(string key);
        IEnumerable<TService> GetAllInstances<TService>();
    }

    public delegate IServiceLocator ServiceLocatorProvider();

    public static class ServiceLocator
    {
        private static ServiceLocatorProvider currentProvider;

        public static IServiceLocator Current
        {
            get
            {
                if (currentProvider == null)
                    throw new InvalidOperationException("ServiceLocator.SetLocatorProvider has not been called.");
                return currentProvider();
            }
        }

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            currentProvider = newProvider;
        }
    }

    public class ActivationException : Exception
    {
        public ActivationException() { }
        public ActivationException(string message) : base(message) { }
        public ActivationException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>Turns the two abstract lookups of a container into the whole IServiceLocator.</summary>
    public abstract class ServiceLocatorImplBase : IServiceLocator
    {
        public virtual object GetService(Type serviceType) => GetInstance(serviceType, null);

        public virtual object GetInstance(Type serviceType) => GetInstance(serviceType, null);

        public virtual object GetInstance(Type serviceType, string key)
        {
            try
            {
                return DoGetInstance(serviceType, key);
            }
            catch (Exception ex)
            {
                // The message is formatted inline here, where the library's base class builds it
                // through its overridable FormatActivationExceptionMessage, and through
                // FormatActivateAllExceptionMessage for GetAllInstances.
                throw new ActivationException(string.Format("Activation error occurred while trying to get instance of type {0}, key \"{1}\"", serviceType.Name, key), ex);
            }
        }

        public virtual IEnumerable<object> GetAllInstances(Type serviceType)
        {
            try
            {
                return DoGetAllInstances(serviceType);
            }
            catch (Exception ex)
            {
                throw new ActivationException(string.Format("Activation error occurred while trying to get all instances of type {0}", serviceType.Name), ex);
            }
        }

        public virtual TService GetInstance<TService>() => (TService)GetInstance(typeof(TService), null);

        public virtual TService GetInstance<TService>(string key) => (TService)GetInstance(typeof(TService), key);

        public virtual IEnumerable<TService> GetAllInstances<TService>() => GetAllInstances(typeof(TService)).Cast<TService>();

        protected abstract object DoGetInstance(Type serviceType, string key);

        protected abstract IEnumerable<object> DoGetAllInstances(Type serviceType);
    }
}
