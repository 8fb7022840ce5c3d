/*
 * Two attribute and descriptor pairs for parameter data on a property. ParamItemsAttribute holds a
 * function that builds an item list from an id read off the entity along a property path. It also
 * holds route values for a controller action taken from an expression. ParamValueAttribute reads a
 * parameter path and type from the entity along two property paths. Both attributes have empty
 * Process methods, so nothing is written to metadata, and their values are available only through
 * their members.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class ParamItemsAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Receives the id read by GetParamItems, which may be null.
        /// </summary>
        Func<object, IReadOnlyList<ParamViewItem>> ProcessingFunc { get; }
        PropertyPathInfo IdPropertyPath { get; }
        /// <summary>
        /// Controller route values plus an Action entry, built by SetParamItems.
        /// </summary>
        public RouteValueDictionary GetParamsActionRoute { get; }

        public ParamItemsAttribute(Func<object, IReadOnlyList<ParamViewItem>> delegatFunc, PropertyPathInfo idPath, RouteValueDictionary getParamsAction)
        {
            ProcessingFunc = delegatFunc;
            IdPropertyPath = idPath;
            GetParamsActionRoute = getParamsAction;
        }

        /// <summary>
        /// Writes nothing to metadata.
        /// </summary>
        public void Process(ModelMetadata metadata)
        {
        }

        public IReadOnlyList<ParamViewItem> GetParamItems(object entity)
        {
            // If reading along the path throws ArgumentNullException, id stays null and
            // ProcessingFunc still runs with null; any other exception propagates.
            object id = null;
            try
            {
                id = IdPropertyPath.GetPropertyValueForEntityObject(entity, false);
            }
            catch (ArgumentNullException)
            {
            }

            return ProcessingFunc(id);
        }

        /// <summary>
        /// Exposes the same path that is used to read the id.
        /// </summary>
        public PropertyPathInfo TargetPropertyPath => IdPropertyPath;
    }

    public static class ParamItemsPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetParamItems<T, TController>(
            this PropertyMetadataDescriptor propertyDescriptor,
            Func<object, IReadOnlyList<ParamViewItem>> delegatFunc,
            System.Linq.Expressions.Expression<Func<T, object>> prExpression, 
            System.Linq.Expressions.Expression<Func<TController, ActionResult>> mExpression)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));
            if (delegatFunc == null)
                throw new ArgumentNullException(nameof(delegatFunc));
            if (prExpression == null)
                throw new ArgumentNullException(nameof(prExpression));
            if (mExpression == null)
                throw new ArgumentNullException(nameof(mExpression));

            // The property expression becomes the path used later to read the id from an entity.
            var propPath = new PropertyPathInfo(prExpression);

            // The cast requires the body to be a method call, such as c => c.GetParams(); any
            // other body throws InvalidCastException here.
            MethodInfo actionMethod = ((System.Linq.Expressions.MethodCallExpression)mExpression.Body).Method;
            // The controller name comes from the lambda parameter type, TController, rather than
            // from the method's declaring type, so an action inherited from a base controller is
            // routed to TController.
            var controllerRouteVals = RoutingHelper.GetControllerRouteValues(mExpression.Parameters.Count > 0 ? mExpression.Parameters[0].Type.FullName : actionMethod.DeclaringType.FullName);
            // Adds the method name as the action; for example, c => c.GetParams() adds Action =
            // GetParams to the controller values.
            controllerRouteVals.Add("Action", actionMethod.Name);

            propertyDescriptor.AddAttribute(new ParamItemsAttribute(delegatFunc, propPath, controllerRouteVals));

            return propertyDescriptor;
        }
    }

    public sealed class ParamValueAttribute : Attribute, IMetadataAttribute
    {
        public PropertyPathInfo ParamPathPInfo { get; set; }
        public PropertyPathInfo ParamTypePInfo { get; set; }

        public ParamValueAttribute(PropertyPathInfo pPath, PropertyPathInfo pType)
        {
            ParamPathPInfo = pPath;
            ParamTypePInfo = pType;
        }

        public void Process(ModelMetadata metadata)
        {
        }

        /// <summary>
        /// Returns string.Empty when reading the path throws ArgumentNullException, but returns
        /// null when the value found is not a string, because of the as cast.
        /// </summary>
        public string GetParamPath(object entity)
        {
            try
            {
                return ParamPathPInfo.GetPropertyValueForEntityObject(entity, false) as string;
            }
            catch (ArgumentNullException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Behaves like GetParamPath: string.Empty on ArgumentNullException, and null for a value
        /// that is not a string.
        /// </summary>
        public string GetParamType(object entity)
        {
            try
            {
                return ParamTypePInfo.GetPropertyValueForEntityObject(entity, false) as string;
            }
            catch (ArgumentNullException)
            {
                return string.Empty;
            }
        }
    }

    public static class ParamValuePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetParamValue<T>(
                                                this PropertyMetadataDescriptor propertyDescriptor,
                                                System.Linq.Expressions.Expression<Func<T, object>> paramPathExpr,
                                                System.Linq.Expressions.Expression<Func<T, object>> paramTypeExpr
            )
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            // Both expressions share the entity type T, so the path and the type are read from the
            // same entity.
            var paramPath = new PropertyPathInfo(paramPathExpr);
            var paramType = new PropertyPathInfo(paramTypeExpr);

            propertyDescriptor.AddAttribute(new ParamValueAttribute(paramPath, paramType));

            return propertyDescriptor;
        }
    }
}
