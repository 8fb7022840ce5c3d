/*
 * Creates Web API controllers by resolving them from a Windsor container and ties the release of
 * each instance to the request's lifetime.
 */
using System;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Castle.Windsor;

namespace ALRIMEX.OData.Main
{
    public sealed class NextControllerActivator : IHttpControllerActivator
    {
        private readonly IWindsorContainer _container;

        public NextControllerActivator(IWindsorContainer container)
        {
            _container = container;
        }

        public IHttpController Create(HttpRequestMessage request, HttpControllerDescriptor controllerDescriptor, Type controllerType)
        {
            IHttpController controller = (IHttpController)_container.Resolve(controllerType);

            // Wrapping Release in an IDisposable lets the request's disposal hand the controller
            // back to the container, which can then free it and its dependencies.
            request.RegisterForDispose(new ReleaseCaller(() => _container.Release(controller)));

            return controller;
        }

        private class ReleaseCaller : IDisposable
        {
            private readonly Action _release;

            public ReleaseCaller(Action release)
            {
                _release = release;
            }

            public void Dispose()
            {
                _release?.Invoke();
            }
        }
    }
}
