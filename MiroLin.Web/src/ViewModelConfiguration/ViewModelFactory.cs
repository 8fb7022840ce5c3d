/*
 * Builds view model configurators by reflection and caches the ComplexTypeViewModelConfiguration
 * each one yields under the key from ViewModelData.GetKey. It also records, per managed thread,
 * which cached keys serve which model types, together with flags marking a main configuration as
 * set or in process. GetViewModelConfigurator is the core: for a new key it creates, applies and
 * caches a configurator, and for a known key it only registers that key for the current thread.
 * GenerateCardFor and GenerateHtmlForUdf wrap a caller's action with this setup and with the
 * configuration's type-descriptor providers. PrepareForGettingPropertiesMetadata stores in a
 * thread-local the container type and property path for later metadata lookups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ServiceAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration
{
    public static class ViewModelFactory
    {
        public const string VM_CONFIGURATOR_TYPE = "VMConfiguratorType";
        public const string VM_CONFIGURATOR_CREATION_PARAMS = "VMConfiguratorCreationParams";
        public const string VM_VARIATION_PARAMETERS = "VMVariationParameters";
        public const string VIEW_MMODEL_ID = "ViewMmodelId";

        /// <summary>
        /// Кэш с конфигурациями модели представлений.
        /// </summary>
        private static readonly SimpleCache<string, ComplexTypeViewModelConfiguration> _viewModelConfigurations = new SimpleCache<string, ComplexTypeViewModelConfiguration>("ViewModelFactory#_viewModelConfigurations", true);

        /// <summary>
        /// AddViewModelConfiguration takes _currentConfigLockObj and then, through
        /// AddCurrentViewModelConfigurationId, _currentConfigIdLockObj; keep that nesting order in
        /// any code that takes both.
        /// </summary>
        private static readonly object _currentConfigLockObj = new object();
        private static readonly object _currentConfigIdLockObj = new object();
        private static readonly object _udfLockObj = new object();
        private static readonly object _globalActionLockObj = new object();

        /// <summary>
        /// Хранит идентификаторы задействованных в текущем операционном потоке конфигураторов моделей
        /// </summary>
        private static SimpleCache<int, IList<ThreadedMainVmProgress>> _currentViewModelConfigurationId;
        /// <summary>
        /// Holds, per thread, the container type and trimmed property path chosen by
        /// PrepareForGettingPropertiesMetadata; ClearOwnerProperty and that method's early exit
        /// leave it null.
        /// </summary>
        public static ThreadLocal<KeyValuePair<Type, string>?> ComponentPropertyName { get; private set; } = new ThreadLocal<KeyValuePair<Type, string>?>();

        private static void SetOwnerProperty(Type type, string ownerProprtyName)
        {
            // The ThreadLocal holder is created once and shared, so each thread sets only its own
            // Value.
            ComponentPropertyName.Value = new KeyValuePair<Type, string>(type, ownerProprtyName);

        }

        public static void ClearOwnerProperty()
        {
            if (ComponentPropertyName != null)
            {
                // Resets only the calling thread's value; other threads keep theirs.
                ComponentPropertyName.Value = null;
            }
        }


        /// <summary>
        /// Готовит для выборки свойств отдельным методом
        /// </summary>
        /// <param name="containerType">Тип класса, в котором реализуется свойство, например, Nodule</param>
        /// <param name="propertyPath">Путь относительно базового типа (так, как он представлен на форме: ManufacturerOwnerPartyRef[12].Records[598])
        /// или относительно расширения (NoduleExtendedProperties.UFIDr_99.Name).</param>
        /// <param name="isInExtender">Указывает, является ли propertyPath относительным расширителя (при этом содержит только имя свойства)</param>
        public static void PrepareForGettingPropertiesMetadata(Type containerType, string propertyPath, bool isInExtender = false)
        {
            // The trailing dot is trimmed first, so "A.B." gives two segments and not a third
            // empty one; a blank or null path gives zero segments.
            var propParths = String.IsNullOrWhiteSpace(propertyPath) ? new string[]{} : propertyPath.TrimEndChar('.').Split('.');
            var propsCount = propParths.Length;
            var extenderName = BasePropertyHelper.GetExtendersNameOfEntityWithExtenders();
            // A one-segment path inside an extender is prefixed with the extender property name,
            // so "Name" becomes extenderName + ".Name", with no configuration lookup.
            if (isInExtender && propsCount < 2)
            {
                SetOwnerProperty(containerType, extenderName + "." + propertyPath);
                return;
            }

            if (propsCount < 2 || propertyPath?.IndexOf(extenderName, StringComparison.Ordinal) >= 0)
            {
                //Restrictions for working through default model binder
                //1. Типичные пути (наподобие ItemCollection[2].CreationTime) означают, что вместо свойства наследника, перечисленного в первой секции пути,
                // (в данном случае это базовый тип Item коллекции ItemCollection) должно оказаться свойство методом PrepareForGettingPropertiesMetadata
                // (соответственно, оно будет запрошено для типа-наследника, а не базового типа). В данном примере - для типа Newspaper.
                //2. Путь с расширением меняет это на свойство типа проверяемой сущности - Nodule.
                //В выше перечисленных случаях ничего не делаем
                ClearOwnerProperty();
                return;
            }

            // Relies on a configuration registered for this thread and containerType; its model
            // type decides below whether the first segment is dropped.
            var type = GetCurrentViewModelConfiguration(containerType).ModelType;
            int bracketIdx;
            // Example: "ManufacturerOwnerPartyRef[12].Records[598]" loses its brackets to become
            // ManufacturerOwnerPartyRef and Records; for a model type that is not an entity with
            // extenders or base, the first is skipped, leaving "Records".
            var mixedProp = string.Join(".", propParths   //генерация ItemCollction.Item для NewspaperCreate::NewspaperCreate
                .Select(p =>
                {
                    // bracketIdx is one variable shared by every call of the lambda; this works
                    // because string.Join runs the calls one after another.
                    bracketIdx = p.IndexOf('[');
                    return bracketIdx >= 0 ? p.Substring(0, bracketIdx) : p;
                })   //Удаляем индексы и ключи
                .Skip(!type.IsEntityWithExtendersOrBase() ? 1 : 0));    //Для расширителей не отбрасываем 1 элемент, т.е. Nodule, a для сущностей отбрасываем
            SetOwnerProperty(containerType, mixedProp);

        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static ComplexTypeViewModelConfiguration GetCurrentViewModelConfiguration(Type modelType)
        {
            // The key comes from this thread's progress list; it is null when custom types are
            // excluded or no entry matches modelType.
            var id = GetCurrentViewModelId(Thread.CurrentThread.ManagedThreadId, modelType);
            return !_viewModelConfigurations.TryGetValue(id, out var cvmc) ? null : cvmc;
        }

        public static Type GetViewModelType(Type entityType, Type idType)
        {
            // Without an id type only the base configurator over entityType is built; with one,
            // entities with extenders get VMConfigurator and all others ViewModelConfigurator,
            // both closed over entityType and idType.
            return idType == null
                ? typeof (BaseViewModelConfigurator<>).MakeGenericType(entityType)
                : entityType.IsEntityWithExtenders()
                    ? typeof (VMConfigurator<,>).MakeGenericType(entityType, idType)
                    : typeof (ViewModelConfigurator<,>).MakeGenericType(entityType, idType);
        }

        public static void UseEntityViewModelOf(Type entityType, Type idType, BaseViewModelVariationParameters vmvParams, params object[] vmParams)
        {
            UseEntityViewModel(new ViewModelData
            {
                ViewModelType = GetViewModelType(entityType, idType),
                VMvParams = vmvParams,
                VmCreationParameters = vmParams
            });
        }

        public static IViewModelConfigurator CreateViewModelConfigurator(Type viewModelType, BaseViewModelVariationParameters vmvParams, params object[] vmParams)
        {
            // A null or empty argument list uses the parameterless constructor; otherwise
            // Activator picks the constructor matching vmParams. A type that does not implement
            // IViewModelConfigurator yields null here.
            var viewModelConfigurator = (vmParams == null || vmParams.Length == 0
                ? Activator.CreateInstance(viewModelType)
                : Activator.CreateInstance(viewModelType, vmParams)) as IViewModelConfigurator;
            if (viewModelConfigurator == null)
            {
                return null;
            }
            // The parameters are set right after construction, before GetViewModelConfigurator
            // reads them through IsNotOwnedExtender or calls Apply.
            viewModelConfigurator.SetViewModelVariationParameters(vmvParams);
            return viewModelConfigurator;
        }

        private static TPropValue GetViewModelConfiguratorPropertyValue<TPropValue>(IViewModelConfigurator vmc, string propertyName)
            where TPropValue: class
        {
            // The property is looked up on the closed BaseViewModelConfigurator<> base and must be
            // a non-public instance property; if it is missing the result is null, and a value of
            // another type makes the cast throw.
            var property = vmc.GetType().GetGenericSubclassLike(typeof(BaseViewModelConfigurator<>))
                .GetProperty(propertyName,
                             System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return (TPropValue)property?.GetValue(vmc);
        }
        private static Type GetModelType(Type vmcType)
        {
            // The model type is the single generic argument of the BaseViewModelConfigurator<>
            // base, for example X for BaseViewModelConfigurator<X>.
            return vmcType.GetGenericSubclassLike(typeof(BaseViewModelConfigurator<>)).GetGenericArguments()[0];
        }

        public static ComplexTypeViewModelConfiguration GetViewModelConfigurationTypeFrom(IViewModelConfigurator vmc)
        {
            if (vmc == null)
            {
                throw new ArgumentNullException(nameof(vmc));
            }
            // ModelConfiguration is a ThreadLocal, so the configuration returned is the one held
            // for the calling thread.
            var value = GetViewModelConfiguratorPropertyValue<ThreadLocal<ComplexTypeViewModelConfiguration>>(vmc, "ModelConfiguration");
            return value?.Value;
        }

        private static BaseViewModelVariationParameters GetViewModelParametersFrom(IViewModelConfigurator vmc)
        {
            return GetViewModelConfiguratorPropertyValue<BaseViewModelVariationParameters>(vmc, "ViewModelParameters");
        }

        private static bool IsNotOwnedExtender(Type viewModelType, IViewModelConfigurator vmc)
        {
            // A type that is not an entity extender always counts as not owned; an extender counts
            // as owned only when its variation parameters name exactly this type as
            // CurrentOwnedExtenderType.
            if (!EntityExtenderHelperEx.IsEntityExtender(viewModelType))
            {
                return true;
            }

            var vmvParams = GetViewModelParametersFrom(vmc);
            var extenderType = vmvParams.CurrentOwnedExtenderType;
            return extenderType == null || extenderType != viewModelType;
        }

        /// <summary>
        /// Returns a configurator only when the key is new to the cache and creation succeeds; for
        /// a cached key it registers the key for this thread and returns null, which
        /// UseEntityViewModel and GetEntityViewModel take to mean already configured.
        /// </summary>
        private static IViewModelConfigurator GetViewModelConfigurator(ViewModelData vmData, bool storeVmConfiguration = true)
        {
            if (vmData == null)
            {
                throw new ArgumentNullException(nameof(vmData));
            }

            var key = vmData.GetKey();

            // The check and the later add are separate steps, so two threads with the same new key
            // can both create a configurator; AddViewModelConfiguration checks the key again under
            // its lock.
            if (!_viewModelConfigurations.ContainsKey(key))
            {
                var viewModelConfigurator = CreateViewModelConfigurator(vmData.ViewModelType, vmData.VMvParams, vmData.VmCreationParameters);
                if (viewModelConfigurator == null)
                {
                    return null;
                }

                if (IsNotOwnedExtender(vmData.ViewModelType, viewModelConfigurator)) //Для владельцев расширителей вызывать нельзя, при заполнении Lazy memebers невозникает нужный экземпляр MEW###
                {
                    var cvmc = GetViewModelConfigurationTypeFrom(viewModelConfigurator);
                    // The attribute is added only while no main configuration is marked set for
                    // this model type on this thread; after AddViewModelConfiguration marks it,
                    // later configurations get none.
                    if (!GetIsMainVmcSet(cvmc.ModelType))
                    {
                        //Сохраняем тип и параметры конфигуратора модели представлений на конфигурации свойства, чтобы можно 
                        //было получить его из такой конфигурации
                        cvmc.Attributes.Add(new ViewModelAttribute(vmData.ViewModelType, key));
                    }

                    // With storeVmConfiguration false, as in GenerateHtmlForUdf, the configuration
                    // is built and applied but neither cached nor registered for the thread.
                    if (storeVmConfiguration)
                    { 
                        //Сохраняем созданную конфигурацию модели представлений, чтобы при следующий раз ее можно было быстро получить из кэша
                        AddViewModelConfiguration(key, cvmc);
                    }
                }

                // Apply runs for every newly created configurator, including owned extenders,
                // whose configuration is neither annotated nor cached.
                viewModelConfigurator.Apply();
                return viewModelConfigurator;
            }

            // Cache hit: nothing is created; the existing key is linked to the model type for this
            // thread so that later Type-based lookups find it.
            AddCurrentViewModelConfigurationId(key, GetModelType(vmData.ViewModelType));    //Тут должен быть тип сущности, для который вызывается данная функция.
            return null;
        }

        public static void UseEntityViewModel(ViewModelData vmData)
        {
            var vmc = GetViewModelConfigurator(vmData);
            // A freshly created configurator is disposed once applied; on a cache hit vmc is null
            // and only the registration remains.
            vmc?.Dispose();
        }

        public static IViewModelConfigurator GetEntityViewModel(ViewModelData vmData)
        {
            var vmc = GetViewModelConfigurator(vmData);

            if (vmc != null)
            {
                return vmc;
            }

            // Reached on a cache hit or after failed creation: a second configurator is built, and
            // if the key is cached it is handed the cached configuration through
            // IViewModelConfiguratorInternal.
            vmc = CreateViewModelConfigurator(vmData.ViewModelType, vmData.VMvParams, vmData.VmCreationParameters);

            var key = vmData.GetKey();
            if (_viewModelConfigurations.TryGetValue(key, out var modelConfiguration))
            {
                ((IViewModelConfiguratorInternal)vmc).SetModelConfiguration(modelConfiguration);
            }

            return vmc;
        }

        public static int GetVmcHashCode(Type vmcType, BaseViewModelVariationParameters vmcParams)
        {
            if (vmcType == null)
            {
                throw new ArgumentNullException(nameof(vmcType));
            }
            // Without parameters only the type's hash is used; with them the pair's hash, which
            // includes the parameters' overridden GetHashCode.
            return vmcParams != null ? Tuple.Create(vmcType, vmcParams).GetHashCode() : vmcType.GetHashCode();
        }

        /// <summary>
        /// Индикатор того, что кэш с конфигураторами моделей пуст.
        /// </summary>
        public static bool IsViewNodelConfiguratorsCacheEmpty => _viewModelConfigurations.Count == 0;

        /// <summary>
        /// Очищает кэш с конфигураторами моделей представлений.
        /// </summary>
        public static void ClearViewModelConfiguratorsCache()
        {
            // Clears only the configuration cache; per-thread entries keep keys that no longer
            // resolve, so GetCurrentMainVmProgress stops matching them.
            _viewModelConfigurations.Clear();
        }

        #region Поточные методы

        /// <summary>
        /// Created lazily on first access, and only one instance is ever published to all threads.
        /// </summary>
        private static SimpleCache<int, IList<ThreadedMainVmProgress>> CurrentViewModelConfigurationId => LazyInitializer.EnsureInitialized(ref _currentViewModelConfigurationId, () => new SimpleCache<int, IList<ThreadedMainVmProgress>>("ViewModelFactory#_currentViewModelConfigurationId", true));

        private static ThreadedMainVmProgress GetCurrentMainVmProgress(Type modelType)
        {
            return GetCurrentMainVmProgress(Thread.CurrentThread.ManagedThreadId, modelType);
        }

        private static ThreadedMainVmProgress GetCurrentMainVmProgress(int id, Type modelType)
        {
            if (CurrentViewModelConfigurationId == null)
            {
                return null;
            }

            // The list is copied before the search, so Find works on a snapshot. An entry matches
            // when its key is still cached and that configuration is for modelType, retains it, or
            // holds an extender configuration for it; the first match wins.
            return CurrentViewModelConfigurationId.TryGetValue(id, out var idSet)
                ? idSet.ToList().Find(p=> _viewModelConfigurations.TryGetValue(p.Id, out var cvmc) && (cvmc.ModelType == modelType || cvmc.HasTypeToRetain(modelType) || cvmc.ExtendersVmConfigurations.ContainsKey(modelType)))
                : null;
        }

        /// <summary>
        /// One entry per key in a thread's list; its flags apply to every model type that the key's
        /// configuration serves.
        /// </summary>
        private class ThreadedMainVmProgress
        {
            public string Id { get; set; }
            public bool IsMainVmcSet;
            public bool IsMainVmcInProcess;
        }

        private static void AddCurrentViewModelConfigurationId(string id, Type modelType)
        {
            // Every change to the per-thread lists is made under this lock.
            lock (_currentConfigIdLockObj)
            {
                try
                {
                    var threadId = Thread.CurrentThread.ManagedThreadId;
                    if (CurrentViewModelConfigurationId.TryGetValue(threadId, out var existingIdsSet))
                    {
                        var progress = GetCurrentMainVmProgress(threadId, modelType);
                        // No second key is added once an entry serves this model type, so the
                        // first registered key stays the one GetCurrentViewModelId returns.
                        if (progress == null)
                        {
                            existingIdsSet.Add(new ThreadedMainVmProgress { Id = id });
                        }
                    }
                    else
                    {
                        CurrentViewModelConfigurationId.TryAdd(threadId,
                                                               new List<ThreadedMainVmProgress>
                                                               {
                                                                   new ThreadedMainVmProgress {Id = id}
                                                               });
                    }
                }
                finally
                {
                    // Runs even if registration throws, but flags an entry only when one resolves
                    // to modelType; a key that is not in the configuration cache sets nothing.
                    SetIsMainVmcSet(modelType, true);
                }

            }

        }

        public static void AddViewModelConfiguration(string key, ComplexTypeViewModelConfiguration viewModelConfigurations)
        {
            if (viewModelConfigurations == null)
            {
                throw new ArgumentNullException(nameof(viewModelConfigurations));
            }

            lock (_currentConfigLockObj)
            {
                var modelType = viewModelConfigurations.ModelType;

                // Once a main configuration is set for this model type on this thread, further
                // configurations are neither cached nor registered.
                if (GetIsMainVmcSet(modelType))
                {
                    return;
                }

                try
                {
                    // An existing entry for the key is kept, and the key is still registered for
                    // this thread.
                    if (!_viewModelConfigurations.ContainsKey(key))
                    {
                        _viewModelConfigurations.TryAdd(key, viewModelConfigurations);
                    }

                    AddCurrentViewModelConfigurationId(key, modelType);
                }
                finally 
                {
                    SetIsMainVmcSet(modelType, true);
                }
            }
        }

        public static int GetVmcIdentifier(int id, int threadId)
        {
            // Combines id and threadId in order through Tuple hashing; equal pairs give equal
            // identifiers, and different pairs can collide.
            return Tuple.Create(id, threadId).GetHashCode();
        }

        public static ComplexTypeViewModelConfiguration GetCurrentViewModelConfiguration(string id)
        {
            // Looks up by key only, with no thread registration.
            return !_viewModelConfigurations.TryGetValue(id, out var cvmc) ? null : cvmc;
        }

        #endregion

        public static void GenerateHtmlForUdf(ViewModelData viewModelData, Action action)
        {
            if (action == null)
            {
                // A null action does nothing: no configurator is built and no lock is taken.
                return;
            }

            // Only one thread at a time runs UDF generation.
            lock (_udfLockObj)
            {
                // The configuration is built but not cached. The key must be new to the cache: a
                // cached key makes vmc null, and the next call then throws ArgumentNullException.
                var vmc = GetViewModelConfigurator(viewModelData, false);
                using (vmc)
                {
                    var cvmc = GetViewModelConfigurationTypeFrom(vmc);
                    // The provider stays set only while the action runs; the finally removes it
                    // before the using block disposes the configurator.
                    cvmc.SetVmcTypeDecriptionsProvider();
                    try
                    {
                        action();
                    }
                    finally
                    {
                        cvmc.RemoveTypeDecriptionsProvider();
                    }
                }
            }
        }

        internal static bool GetIsMainVmcInProcess(Type modelType)
        {
            // False when no entry for this thread resolves to modelType.
            return GetCurrentMainVmProgress(modelType)?.IsMainVmcInProcess ?? false;
        }

        internal static void SetIsMainVmcInProcess(string id, Type modelType, bool value)
        {
            lock (_currentConfigIdLockObj)
            {
                var threadId = Thread.CurrentThread.ManagedThreadId;
                if (CurrentViewModelConfigurationId.TryGetValue(threadId, out var concIdsSet))
                {
                    var progress = GetCurrentMainVmProgress(threadId, modelType);
                    if (progress == null)
                    {
                        // The entry can be created before its key is cached; it starts matching
                        // Type-based lookups only once the key is in the configuration cache.
                        concIdsSet.Add(new ThreadedMainVmProgress { Id = id, IsMainVmcInProcess = value });
                    }
                    else
                    { 
                        progress.IsMainVmcInProcess = value;
                    }
                }
                else
                {
                    CurrentViewModelConfigurationId.TryAdd(threadId,
                                                           new List<ThreadedMainVmProgress>
                                                           {
                                                               new ThreadedMainVmProgress {Id = id, IsMainVmcInProcess = value}
                                                           });
                }

            }
        }

        internal static bool GetIsMainVmcSet(Type modelType)
        {
            // False when no entry for this thread resolves to modelType.
            return GetCurrentMainVmProgress(modelType)?.IsMainVmcSet ?? false;
        }


        internal static void SetIsMainVmcSet(Type modelType, bool value)
        {
            var threadProgress = GetCurrentMainVmProgress(modelType);
            // Does nothing when no entry for this thread resolves to modelType.
            if (threadProgress != null)
                threadProgress.IsMainVmcSet = value;
        }

        /// <summary>
        /// Создает карточку для указанного вызывающего метода с указанной моделью представления с возможностью сохранения текущего контекста
        /// </summary>
        /// <param name="callingMethodName">Вызывающий метод, для которого вызывается генерация карточки</param>
        /// <param name="vmData">Входящие данные модели представления</param>
        /// <param name="action">Действие</param>
        public static void GenerateCardFor(string callingMethodName, ViewModelData vmData, Action action)
        {
            if (vmData == null)
            {
                throw new ArgumentNullException(nameof(vmData));
            }

            // vmData is checked first, so a null vmData throws even when action is null.
            if (action == null)
            {
                return;
            }
            // The model type comes from the configurator type's generic argument, so it is known
            // before any configuration exists.
            var modelType = GetModelType(vmData.ViewModelType);

            // Nested means an outer GenerateCardFor on this thread already flagged this model type
            // and its key is now cached.
            var isNestedRequest = GetIsMainVmcInProcess(modelType);

            if (isNestedRequest) //При вызове из дочернего запроса берем описатели того же цикла (при следую. поник. глубины рекурсии вложенное обращение вызывает бесконечный цикл)
            {
                //Если находимся в рекурсивном запросе, то никакой конфигуратор наружу не возвращаем, а просто генерируем html и выходим
                UseEntityViewModel(vmData);
                action();
            }
            else
            {
                var id = vmData.GetKey();   //Создаем идентификатор карточки для текущего контекста
                // The flag is set before configuring so that GenerateCardFor calls for the same
                // model type made from within the action take the nested branch.
                SetIsMainVmcInProcess(id, modelType, true);
                try
                {
                    UseEntityViewModel(vmData);
                    // Blank method names map to 0, the same value as an unset
                    // ViewModelInitializatingId.
                    var viewModelInitializatingId = string.IsNullOrWhiteSpace(callingMethodName)
                            ? 0
                            : callingMethodName.GetHashCode();
                    
                    InitializeViewModel(viewModelInitializatingId, id);
                    try
                    {
                        action();
                    }
                    finally
                    {
                        // Ends initialization only if this call started it with the same id.
                        ClearViewModel(viewModelInitializatingId);
                    }
                }
                finally
                {
                    // When thread data is preserved, nothing resets IsMainVmcInProcess, so later
                    // calls on this thread for the same model type take the nested branch until
                    // ClearViewModelProgress runs.
                    if (!vmData.IsToPreserveThreadData)
                    {
                        ClearViewModelProgress();
                    }
                }
            }
        }

        private static void ClearViewModelProgress()
        {
            var threadId = Thread.CurrentThread.ManagedThreadId;
            // Removes the thread's whole list, entries for every model type included.
            if (CurrentViewModelConfigurationId.ContainsKey(threadId))
            {
                CurrentViewModelConfigurationId.TryRemove(threadId, out _);
            }
        }

        #region Kendo methods

        private static bool IsViewModelInitializating
        {
            // Stored in PerUsageOperationCache, not per thread; reads as false when unset.
            get => (bool)PerUsageOperationCache.GetValue("ViewModelFactory.IsViewModelInitializating", false);
            set => PerUsageOperationCache.SetValue("ViewModelFactory.IsViewModelInitializating", value);
        }

        private static int ViewModelInitializatingId
        {
            get => (int)PerUsageOperationCache.GetValue("ViewModelFactory.ViewModelInitializatingId", 0);
            set => PerUsageOperationCache.SetValue("ViewModelFactory.ViewModelInitializatingId", value);
        }

        /// <summary>
        /// Only the first start wins; a nested start returns false and leaves the recorded id
        /// unchanged.
        /// </summary>
        private static bool TryStartVMInitialization(int viewModelInitializatingId)
        {
            if (IsViewModelInitializating)
            {
                return false;
            }

            IsViewModelInitializating = true;
            ViewModelInitializatingId = viewModelInitializatingId;
            return true;
        }

        private static bool TryEntVMInitialization(int viewModelInitializatingId)
        {
            // Example: an outer start with id 5 and then a nested call with id 7; the start with 7
            // is refused and the end with 7 is refused, so the outer state remains until the end
            // with 5.
            if (ViewModelInitializatingId != viewModelInitializatingId)
            {
                return false;
            }

            IsViewModelInitializating = false;
            ViewModelInitializatingId = 0;
            return true;
        }

        private static bool TryGetViewModelConfiguration(string id, out ComplexTypeViewModelConfiguration vmc)
        {
            vmc = GetCurrentViewModelConfiguration(id);
            return vmc != null;
        }

        private static void InitializeViewModel(int viewModelInitializatingId, string id)
        {
            // Providers are set only by the call that started initialization.
            if (!TryStartVMInitialization(viewModelInitializatingId))
            {
                return;
            }

            lock (_globalActionLockObj)
            {
                // Nothing happens when the key is not in the configuration cache.
                if (TryGetViewModelConfiguration(id, out var vmc))
                {
                    vmc.SetTypeDecriptionsProvider();
                }
            }
        }

        private static void ClearViewModel(int viewModelInitializatingId)
        {
            TryEntVMInitialization(viewModelInitializatingId);
        }

        public static bool IsCustomTypesExcluded
        {
            // When true, GetCurrentViewModelId returns null, so Type-based configuration lookups
            // find no key.
            get => (bool)PerUsageOperationCache.GetValue("ViewModelFactory.IsCustomTypesExcluded", false);
            set => PerUsageOperationCache.SetValue("ViewModelFactory.IsCustomTypesExcluded", value);
        }

        internal static string GetCurrentViewModelId(int threadId, Type modelType)
        {
            return IsCustomTypesExcluded ? null : GetCurrentMainVmProgress(threadId, modelType)?.Id;
        }

        #endregion

    }
}
