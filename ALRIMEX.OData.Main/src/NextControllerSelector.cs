/*
 * Chooses the controller for an OData request from the entity set named in the route data instead
 * of needing a concrete controller class per set. For a set whose entity type has a CLR type
 * annotation, it builds closed generic controller types for that CLR type, prefers a registered
 * controller type assignable to either, and otherwise uses the generic writable controller.
 * Descriptors are kept in a static cache keyed by entity set name, which also serves as the
 * controller mapping. Requests it cannot map fall back to the default selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using Microsoft.AspNet.OData;
using Microsoft.OData.Edm;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.OData.Controllers;
using MiroLin.OData.Controllers.Dto;
using MiroLin.OData.DTO;

namespace ALRIMEX.OData.Main
{
    ///<summary>
    /// See: https://odata.github.io/WebApi/#02-09-customizing-controller-selection for reference.
    ///</summary>
    public sealed class NextControllerSelector : DefaultHttpControllerSelector
    {
        private const string CONTROLLER_PREFIX = "ApiController";

        private readonly IEdmModel _edmModel;
        private readonly HttpConfiguration _configuration;
        /// <summary>
        /// Static, so descriptors are shared by all selector instances and built once per entity
        /// set name.
        /// </summary>
        private static readonly SimpleCache<string, HttpControllerDescriptor> _descriptorsCache =
    new SimpleCache<string, HttpControllerDescriptor>($"{nameof(NextControllerSelector)}#{nameof(_descriptorsCache)}", true);

        public NextControllerSelector(HttpConfiguration configuration, IEdmModel model) : base(configuration)
        {
            _configuration = configuration;
            _edmModel = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Only descriptors already cached are returned, so entity sets not yet requested are
        /// missing from the mapping.
        /// </summary>
        public override IDictionary<string, HttpControllerDescriptor> GetControllerMapping()
        {
            return _descriptorsCache.AsDictionary();
        }

        public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
        {
            string controllerName = request.GetRouteData().Values["Controller"] as string;
            if (string.IsNullOrEmpty(controllerName))
                return base.SelectController(request);

            // Maps the route's controller name, for example "Orders", to the entity type of the
            // entity set with that name.
            IEdmEntityType entityType = _edmModel.FindDeclaredEntitySet(controllerName).EntityType();
            if (entityType == default)
                return base.SelectController(request);

            Type entityClrType = _edmModel.GetAnnotationValue<ClrTypeAnnotation>(entityType)?.ClrType;
            if (entityClrType != default)
                return ResolveControllerDescriptor(entityClrType, controllerName);

            return base.SelectController(request);
        }

        private HttpControllerDescriptor ResolveControllerDescriptor(Type entityType, string controllerName)
        {
            var constructedClosedType = ClosedTypeResult.From(entityType);

            // A cached descriptor wins, so the first request for a name fixes its controller for
            // the life of the process.
            if (_descriptorsCache.TryGetValue(controllerName, out var entityTypeController))
            {
                return entityTypeController;
            }

            var controllerType = SelectControllerAppDomain(constructedClosedType);
            // The descriptor name is the set name plus the suffix, so "Orders" becomes
            // "OrdersApiController"; a matching registered type is used, otherwise the closed
            // NextODataController type.
            entityTypeController = new HttpControllerDescriptor(_configuration, controllerName + CONTROLLER_PREFIX, controllerType ?? constructedClosedType.WritableController);

            _descriptorsCache.TryAdd(controllerName, entityTypeController);

            return entityTypeController;
        }

        /// <summary>
        /// Passing null makes NextControllerTypeResolver list the ODataController types registered
        /// in the Windsor kernel. SingleOrDefault throws if more than one of them is assignable to
        /// either closed type and yields null if none is.
        /// </summary>
        private Type SelectControllerAppDomain(ClosedTypeResult constructedClosedType)
        {
            return _configuration.Services
                .GetHttpControllerTypeResolver()
                .GetControllerTypes(null)
                .SingleOrDefault(e => constructedClosedType.WritableController.IsAssignableFrom(e) || constructedClosedType.ReadOnlyController.IsAssignableFrom(e));
        }

        private readonly struct ClosedTypeResult
        {
            private ClosedTypeResult(Type writableController, Type readOnlyController)
            {
                WritableController = writableController;
                ReadOnlyController = readOnlyController;
            }

            public Type WritableController { get; }

            public Type ReadOnlyController { get; }

            /// <summary>
            /// Without DtoEntityAttribute the entity type is the model and the controllers close
            /// over it and its key type; with it they close over the attribute's underlying type,
            /// the DTO type and the underlying key type, so OrderDto mapped to Order with an int
            /// key gives NextODataDtoController&lt;Order, OrderDto, int&gt;.
            /// </summary>
            public static ClosedTypeResult From(Type entityType)
            {
                Type writableController, readOnlyController;
                DtoEntityAttribute attr = entityType.GetCustomAttribute<DtoEntityAttribute>();
                if (attr == null)
                {
                    Type keyType = entityType.GetEntityKeyType();
                    writableController = typeof(NextODataController<,>).MakeGenericType(entityType, keyType);
                    readOnlyController = typeof(NextODataReadonlyController<,>).MakeGenericType(entityType, keyType);
                }
                else
                {
                    Type keyType = attr.UnderlyingType.GetEntityKeyType();
                    writableController = typeof(NextODataDtoController<,,>).MakeGenericType(attr.UnderlyingType, entityType, keyType);
                    readOnlyController = typeof(NextODataReadonlyDtoController<,,>).MakeGenericType(attr.UnderlyingType, entityType, keyType);
                }
                return new ClosedTypeResult(writableController, readOnlyController);
            }
        }
    }
}
