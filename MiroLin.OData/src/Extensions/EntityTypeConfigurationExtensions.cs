/*
 * Registers Web API controller actions as OData functions on an entity or an entity-collection
 * configuration. The action is written as a lambda that calls the controller method. The method's
 * name becomes the function name, and its parameters become function parameters, except one named
 * "key". Both public overloads pass the configuration's Function method as a delegate to one
 * shared implementation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Http;
using Microsoft.AspNet.OData.Builder;

namespace MiroLin.OData.Extensions
{
    /// <summary>
    /// OData-related EntityTypeConfiguration extensions
    /// </summary>
    public static class EntityTypeConfigurationExtensions
    {
        /// <summary>
        /// Register Controllers HttpGet functions within OData EdmModel
        /// </summary>
        public static FunctionConfiguration RegisterFunction<T, TController>(this EntityTypeConfiguration<T> conf, Expression<Action<TController>> action) where T : class
        {
            if (action == null)
                throw new ArgumentNullException("action");

            Func<string, FunctionConfiguration> getFunction = conf.Function;

            return RegisterFunctionImpl<TController>(action, getFunction);
        }

        public static FunctionConfiguration RegisterFunction<T, TController>(this EntityCollectionConfiguration<T> conf, Expression<Action<TController>> action) where T : class
        {
            if (action == null)
                throw new ArgumentNullException("action");

            Func<string, FunctionConfiguration> getFunction = conf.Function;

            return RegisterFunctionImpl<TController>(action, getFunction);
        }

        private static FunctionConfiguration RegisterFunctionImpl<TController>(Expression<Action<TController>> action, Func<string, FunctionConfiguration> getFunctionConf)
        {
            // Only a direct method call is accepted, for example c => c.AccessPermissions(0). The
            // argument values written in the lambda are ignored, and only the called MethodInfo is
            // used.
            var methodCallBody = action.Body as MethodCallExpression;
            if (methodCallBody == null)
                throw new ArgumentException("action.Body is not MethodCallExpression.", "action");
            
            var methodCallInfo = methodCallBody.Method;
            // A method without [HttpGet] throws here, before any function is added to the model.
            if (!Attribute.IsDefined(methodCallInfo, typeof(HttpGetAttribute)))
            {
                throw new InvalidOperationException(methodCallInfo.Name + " should be decorated with [HttpGet] attribute at least");
            }

            FunctionConfiguration retval = getFunctionConf(methodCallInfo.Name);

            foreach (var param in methodCallInfo.GetParameters())
            {
                // "key" is the key of the entity the function is bound to, so it is skipped. For
                // example, AccessPermissions(int key) gets no function parameters.
                if (param.Name != "key")
                    retval.Parameter(param.ParameterType, param.Name);
            }

            return retval;
        }
    }
}
