using System;
using System.Collections.Generic;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration
{
    /// <summary>This class implements global storage of ViewModel configuration.</summary> 
    public static class ViewModelConfigurators
    {
        /// <summary>(Configurator type, Type of configurable object) </summary>
        private static SimpleCache<Type, Type> _extConfiguratorsTypes;
        /// <summary>
        /// Cache of configurator type to configured type, created lazily on first access; the
        /// internal setter allows replacing it.
        /// </summary>
        public static SimpleCache<Type, Type> ExtConfiguratorsTypes
        {
            // Lazy creation is not locked, so two threads may each build a cache and one is
            // discarded.
            // Filled on first use with the extender configurators of the inspected assemblies (an extender's, an extender view model's), keyed by their extender type.
            get { return _extConfiguratorsTypes ?? (_extConfiguratorsTypes = FillExtConfiguratorsTypes(new SimpleCache<Type, Type>($"{nameof(ViewModelConfigurators)}#_extConfiguratorsTypes", true))); }
            internal set { _extConfiguratorsTypes = value; }
        }

        private static SimpleCache<Type, Type> FillExtConfiguratorsTypes(SimpleCache<Type, Type> cache)
        {
            Type Configured(Type t) => (t.GetGenericSubclassLike(typeof(ExtenderVMConfigurator<,>)) ?? t.GetGenericSubclassLike(typeof(VMExtenderConfigurator<,,,>)))?.GetGenericArguments()[0];
            foreach (var t in MiroLin.BL.Model.GetAssemblyTypesToInspectDef(t => !t.IsAbstract && !t.IsGenericType && Configured(t) != null))
                cache.TryAdd(Configured(t), t);
            return cache;
        }

        private static SimpleCache<Type, IList<Type>> _configuratorsTypes;
        /// <summary>
        /// Maps a type to its list of configurator types.
        /// </summary>
        public static SimpleCache<Type, IList<Type>> ConfiguratorsTypes
        {
            get { return _configuratorsTypes ?? (_configuratorsTypes = new SimpleCache<Type, IList<Type>>($"{nameof(ViewModelConfigurators)}#_configuratorsTypes", true)); }
            internal set { _configuratorsTypes = value; }
        }

        private static SimpleCache<Type, SimpleTypeViewModelConfiguration> _configurators;
        public static SimpleCache<Type, SimpleTypeViewModelConfiguration> Configurators
        {
            // Has no setter, unlike the other two caches, so it can only be filled, not replaced.
            get { return _configurators ?? (_configurators = new SimpleCache<Type, SimpleTypeViewModelConfiguration>($"{nameof(ViewModelConfigurators)}#_configurators", true)); }
        }
    }
}
