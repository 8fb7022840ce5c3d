/*
 * Sets up and tears down static web-model configuration for HTML card rendering tests, builds card
 * view models, and checks rendered attributes. InitializeWebUItest saves the current Model
 * inspection delegates into the caller's variables, narrows them, and rebuilds the container.
 * RestoreStaticPropertiesAfterWebUItest puts the saved delegates back, so the two must be called
 * as a pair around the tests. CreateCardViewModel registers a view model configurator with
 * ViewModelFactory and records it in the view's ViewData so the rendered card can pick it up.
 * Combine and Filter wrap existing delegates without replacing their behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using HtmlAgilityPack;

namespace Presentation.Test.EhtitiesHtmlHelpers
{
    public static class CardTestUtility
    {
        public const string AREA_NAME = "BRADEREX";
        /// <summary>
        /// Matched as a substring of assembly names and code base paths to recognise this test
        /// assembly.
        /// </summary>
        internal const string MODULE_NAME = "Presentation.Test";

        /// <summary>
        /// The ref parameters receive the delegates that were active before the call; pass them to
        /// RestoreStaticPropertiesAfterWebUItest afterwards or later tests keep the narrowed
        /// settings.
        /// </summary>
        public static void InitializeWebUItest(ref Predicate<AssemblyName> assembliesToInspect,
            ref Func<Assembly, IEnumerable<Type>> typeToInspect, params Type[] types)
        {
            ModelMetadataProviders.Current = new EntityModelMetadataProvider();
            // The old value must be captured before the next line overwrites it, and Combine must
            // also receive it before the assignment so the new predicate still calls the original
            // one.
            assembliesToInspect = Model.AssembliesToInspect;
            Model.AssembliesToInspect = Combine(Model.AssembliesToInspect, f => f.Name.Contains(MODULE_NAME));
            typeToInspect = Model.AssemblyTypesToInspect;
            // Types from any other assembly pass through unchanged, while from this test assembly
            // only the types passed in are kept, so other test models here are not registered.
            Model.AssemblyTypesToInspect =
                Filter(Model.AssemblyTypesToInspect,
                    (s, t) => !s.CodeBase.Contains(MODULE_NAME) || types.Any(tp => t == tp));
            // Runs after both delegates are replaced so the container is built from the narrowed
            // assembly and type lists.
            Model.InitializeContainer();
        }

        public static void RestoreStaticPropertiesAfterWebUItest(Predicate<AssemblyName> assembliesToInspect,
            Func<Assembly, IEnumerable<Type>> typeToInspect)
        {
            Model.AssembliesToInspect = assembliesToInspect;
            Model.AssemblyTypesToInspect = typeToInspect;
        }

        public static EntityWithExtenders<T, TId> GetEwE<T, TId>(T entity)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            return new EntityWithExtenders<T, TId> { Entity = entity };
        }

        /// <summary>
        /// For T = ModelWithStringEnumProperty, TId = int and no vmConfigType, the configurator
        /// becomes ViewModelConfigurator&lt;EntityWithExtenders&lt;ModelWithStringEnumProperty,
        /// int&gt;, int&gt;. The returned wrapper holds a freshly constructed T, so its Id has the
        /// default value.
        /// </summary>
        public static EntityWithExtenders<T, TId> CreateCardViewModel<T, TId>(ViewDataDictionary<object> viewData,
            Type vmConfigType = null, bool isForInsert = false)
            where T : class, IEntity<TId>, new()
            where TId : IEquatable<TId>
        {
            if (viewData == null) throw new ArgumentNullException(nameof(viewData));
            var entityWithExtenders = GetEwE<T, TId>(new T());
            if (vmConfigType == null)
            {
                var entityType = entityWithExtenders.GetType();
                // The entity type passed here is the EntityWithExtenders wrapper, not T; the
                // creation parameters are false followed by isForInsert.
                ViewModelFactory.UseEntityViewModelOf(entityType, typeof(TId), null, new object[] { false, isForInsert });
                vmConfigType = typeof(ViewModelConfigurator<,>).MakeGenericType(entityType, typeof(TId));
            }
            else
            {
                var viewModelData = new ViewModelData();
                viewModelData.ViewModelType = vmConfigType;
                // A custom configurator receives only isForInsert as its creation parameter.
                viewModelData.VmCreationParameters = new object[] { isForInsert };
                ViewModelFactory.UseEntityViewModel(viewModelData);
            }

            SetViewModelConfiguratorInfo(viewData, vmConfigType, isForInsert);

            return entityWithExtenders;
        }

        private static void SetViewModelConfiguratorInfo(ViewDataDictionary<object> viewData, Type vmConfigType,
            bool isForInsert = false)
        {
            viewData["VMConfiguratorType"] = vmConfigType;
            // An existing parameters object is reused so its other settings survive and only
            // IsForInsert is overwritten; a missing entry, or one of another type, yields a new
            // object.
            var variationParameters = viewData["VMVariationParameters"] as ViewModelVariationParameters ??
                                      new ViewModelVariationParameters();
            variationParameters.IsForInsert = isForInsert;
            viewData["VMVariationParameters"] = variationParameters;
        }

        public static Predicate<T> Combine<T>(Predicate<T> p1, Predicate<T> p2)
        {
            // Short-circuits, so p2 runs only for items p1 rejects.
            return f => p1(f) || p2(f);
        }

        public static Func<T, IEnumerable<TResult>> Filter<T, TResult>(Func<T, IEnumerable<TResult>> p,
            Func<T, TResult, bool> filter)
        {
            // The Where is lazy: filter runs only as the result is enumerated, and it also
            // receives the source item, such as the assembly of each type.
            return f => p(f).Where(t => filter(f, t));
        }

        public static void CheckNodeAttribute(HtmlNode node, string attrName, string attrValue)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            // A missing attribute reads as an empty string, and the comparison ignores case, so
            // "HIDDEN" passes for an expected "hidden".
            Assert.IsTrue(
                string.Equals(node.GetAttributeValue(attrName, string.Empty), attrValue, StringComparison.OrdinalIgnoreCase),
                $"{attrName} attribute is not correct");
        }
    }
}
