/*
 * Castle Windsor installer that wires up the OData layer. It registers the reference manager, the
 * DTO helper, the reference-link materializer, the EDM model builder, the user and incoming-file
 * controllers, the SignalR notification helper under a fixed name, and shared query settings.
 */
using System;

using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;

using MiroLin.OData.Edm;
using MiroLin.OData.Controllers;
using MiroLin.OData.Controllers.Dto;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.OData.SignalR;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.OData;
using IncomingFileODataController = MiroLin.Tech.BL.OData.Controllers.IncomingFileODataController;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Notifications;
using MiroLin.Tech.BL.Users;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using Microsoft.AspNet.OData.Formatter.Serialization;
using Microsoft.AspNet.OData.Query;

namespace MiroLin.OData
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            // The reference manager, the generic DTO helper and both controllers are transient, so
            // each resolve builds a new one. The materializer, EDM builder, notification helper
            // and query settings are shared singletons. The open generic helper is closed with
            // whichever three type arguments are requested. Each controller is registered under
            // both its base controller type and its own type, so either resolves to the same
            // implementation. The query settings are a single preset instance, with null
            // propagation handling set to False and constant parameterization turned off.
            container.Register
                (
                    Component.For<IReferenceManager>()
                        .ImplementedBy<ReferenceManager>()
                        .LifestyleTransient(),

                    Component.For(typeof(IDtoEntityWithExtendersHelper<,,>))
                        .ImplementedBy(typeof(DtoEntityWithExtendersHelper<,,>))
                        .LifestyleTransient(),

                    Component.For<IODataEntityReferenceLinkMaterializer>()
                        .ImplementedBy<ODataProxyEntityReferenceLinkMaterializer>()
                        .LifestyleSingleton(),

                    Component.For<IEdmModelBuilder>()
                        .ImplementedBy<EdmModelBuilder>()
                        .LifestyleSingleton(),

                    Component.For<NextODataReadonlyDtoController<IncomingFile, IncomingFileDto, long>, IncomingFileODataController>()
                        .ImplementedBy<IncomingFileODataController>()
                        .LifestyleTransient(),

                    Component.For<NextODataController<User, int>, TechBL.UserODataController>()
                        .ImplementedBy<TechBL.UserODataController>()
                        .LifestyleTransient(),

                    Component.For<IOdataSignalRNotificationHelper>()
                        .ImplementedBy<OdataSignalRNotificationHelper>()
                        .Named("OdataSignalRNotificationHelper")
                        .LifestyleSingleton(),

                    Component.For<ODataQuerySettings>()
                       .Instance(new ODataQuerySettings
                       {
                           HandleNullPropagation = HandleNullPropagationOption.False,
                           EnableConstantParameterization = false,
                       })
                       .LifestyleSingleton()
                );
        }
    }
}
