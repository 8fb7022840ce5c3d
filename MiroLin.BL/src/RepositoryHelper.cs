using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Id;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
namespace MiroLin.BL
{
    /// <summary>
    /// Хелпер репозиториев.
    /// </summary>
    public static class RepositoryHelper
    {
        /// <summary>
        /// Получить репозиторий по типу.
        /// </summary>
        /// <param name="t">Тип представителя коллекции.</param>
        public static IRepository GetRepositoryByType(Type t)
        {
            // Proxy types are unwrapped first, because repositories are registered for the mapped
            // entity type, not the runtime proxy class.
            t = t.NHibUnProxyType();
            // The repository is resolved as the closed generic IRepository of the entity type and
            // its mapped id type, so both must match a registration in the container.
            return (IRepository)IocContainer.Get(typeof(IRepository<,>)
                .MakeGenericType(t, MappingConvention.GetIdType(t)));
        }

        #region IEntityRepository

        /// <summary>
        /// Чтение коллекции представителей.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="t">Тип представителя коллекции.</param> Неиспользуется, но нужен для получения типа по тимплейту, см. MobileDataSourceForUsers.
        public static IEnumerable GetAll(Type entityType, Type t)
        {
            // The second type argument is not read here; the null-conditional call below returns
            // null when no repository is resolved.
            var repository = GetRepositoryByType(entityType);
            return repository?.GetAll();
        }

        /// <summary>
        /// Чтение одного представителя.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="id">Id представителя.</param>
        /// <param name="eagerLoading">Если значение не . None, то данные подгружаются из базы сразу.</param>
        public static Object Get(Type entityType, Object id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
        {
            var repository = GetRepositoryByType(entityType);
            return repository?.Get(id, eagerLoading);
        }

        /// <summary>
        /// Чтение одного представителя с расширениями.
        /// Расширения изменениям не подлежат,
        /// и влияние параметра eagerLoading, ограничено рамками класса (см. Entity).
        /// Введение данного метода обусловлено проблемами распаковки object в iEntityWithExtenders.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="id">Id представителя.</param>
        /// <param name="eagerLoading">Если значение не . None, то данные подгружаются из базы сразу.</param>
        public static IEntityWithExtenders GetWithExtenders(Type entityType, Object id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
        {
            var repository = GetRepositoryByType(entityType);
            return repository?.GetWithExtenders(id, eagerLoading);
        }

        /// <summary>
        /// Создать представителя из существующего.
        /// Создаваемый объект - это другой объект, с собственным идентификатором и набором расширений.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="entityWithExtenders">Представитель коллекции, с расширениями.</param>
        public static Object Clone(Type entityType, Object entityWithExtenders)
        {
            var repository = GetRepositoryByType(entityType);
            return repository?.Clone(entityWithExtenders);
        }

        /// <summary>
        /// Получение объекта Proxy. Используется для создания связи.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="id">Id представителя.</param>
        public static Object GetProxy(Type entityType, Object id)
        {
            var repository = GetRepositoryByType(entityType);
            return repository?.GetProxy(id);
        }

        /// <summary>
        /// Создание нового представителя на основе шаблона.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        public static Object CreateNewTemplate(Type entityType)
        {
            var repository = GetRepositoryByType(entityType);
            return repository?.CreateNewTemplate();
        }

        /// <summary>
        /// Создает клонированную сущность (с набором расширений) на основе пустой сущности
        /// </summary>
        /// <param name="entityType"></param>
        /// <returns></returns>
        public static Object CreateEmptyEntity(Type entityType)
        {
            var repository = GetRepositoryByType(entityType);
            return repository?.CreateEmptyEntity();
        }

        /// <summary>
        /// Создание нового представителя на основе шаблона, с записью расширений в уже созданное хранилище.
        /// При этом не обеспечивается обращение к базе данных, для установки данных по умолчанию в расширениях, кроме коллекций.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="isWoExtendersInitialization">Расширения для тимплейтов, будут инициализировать из базы данных, если True.</param>
        /// <returns></returns>
        public static IEntityWithExtenders CreateNewTemplateWithAllExtenders(Type entityType, bool isWoExtendersInitialization = false)
        {
            //Объявляем извне не через object, iEntityWithExtenders.
            var repository = GetRepositoryByType(entityType);
            return repository?.CreateNewTemplateWithAllExtenders(isWoExtendersInitialization);
        }

        /// <summary>
        /// Создание нового представителя на основе шаблона, c заполнением всех экстендеров (включая коллекции) данными из базы,
        /// т.е. значения экстендеров будут равны тем, что записаны в шаблоне.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="templateId">Id шаблона.</param>
        public static IEntityWithExtenders CreateNewByTemplateWithAllExtenders(Type entityType, int templateId)
        {
            //Объявляем извне не через object, iEntityWithExtenders.
            var repository = GetRepositoryByType(entityType);
            return repository?.CreateNewByTemplateWithAllExtenders(templateId);
        }
        #endregion

        #region NHibernate Session Helper
        /// <summary>
        /// Получить функции для работы с текущей сессией БД.
        /// </summary>
        public static ISessionHelper GetSession()
        {
            return IocContainer.Get<ISessionHelper>();
        }

        /// <summary>
        /// Получить список объектов, которые были изменены в течение текущей сессии. 
        /// </summary>
        public static IList<Object> GetDirtyEntitiesInSession()
        {
            // из твоего запроса можно узнать, какие представители были изменены в сессии
            ISessionHelper sessionHelper = RepositoryHelper.GetSession();
            var res = new List<Object>();

            // Dirty checking uses the session internals: each tracked entry's load-time snapshot
            // is compared with its current property values.
            ISessionImplementor impl = sessionHelper.GetSessionImplementation();
            foreach (EntityEntry entry in impl.PersistenceContext.EntityEntries.Values)
            {
                // Loaded state ('snapshot') from the time the object was loaded into the session.
                object[] loadedState = entry.LoadedState;

                // сравниваем load-time состояния с состоянием полей, получеными от persister
                object currentObject = impl.PersistenceContext.GetEntity(entry.EntityKey);
                // The current entity is looked up by key, and the persister reads its present
                // property values in mapping order, matching the loaded state layout.
                object[] currentState = entry.Persister.GetPropertyValues(currentObject);

                // FindDirty returns null when nothing changed, otherwise the indexes of the
                // changed properties.
                int[] dirtyProperties = entry.Persister.FindDirty(currentState, loadedState, currentObject, impl);
                if (dirtyProperties != null)
                {
                    // изменились данные объекта currentObject
                    res.Add(currentObject);
                }
            }

            // The list holds the changed entities themselves.
            return res;
        }
        #endregion

        #region Run Repo Logic

        /// <summary>
        /// The expression is never invoked; it only yields a method name checked at compile time
        /// against the repository type.
        /// </summary>
        private static String GetRepositoryMethodName(Expression<Action<Repository<Entity<int>, int>>> expression)
        {
            return TypeReflection.GetMethodName(expression);
        }

        private static object DoRunFunction(Type entityType, object entity, string methodName)
        {
            if (string.IsNullOrWhiteSpace(methodName))
                return null;

            var repository = GetRepositoryByType(entityType);
            if (repository == null)
                return null;
            // Only non-public instance methods are searched, matched by name ignoring case and by
            // having a parameter of exactly the entity type.
            MethodInfo method = Array.Find(typeof(Repository<,>)
                .MakeGenericType(entityType, MappingConvention.GetIdType(entityType)).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance),
                m => String.Equals(m.Name, methodName, StringComparison.OrdinalIgnoreCase) &&
                     Array.Find(m.GetParameters(), p => p.ParameterType == entityType) != null);
            if (method == null)
                return null;
            // The container may return an interception proxy, so the method is invoked on the
            // unwrapped target, whose type declares the non-public method.
            object repo = IocContainer.UnProxy(repository);
            if (repo == null)
                return null;
            // Returns whatever the repository method returns, or null for void methods.
            return method.Invoke(repo, new[] { entity });
        }
        #endregion

        #region Update/Delete

        /// <summary>
        /// Сохранить все расширения представителя.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="entityWithExtenders">Представитель коллекции, с расширениями.</param>
        public static void Update(Type entityType, IEntityWithExtenders entityWithExtenders)
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));
            var repository = GetRepositoryByType(entityType);
            repository?.Update(entityWithExtenders);
        }

        /// <summary>
        /// Сохранить всех представителей.
        /// </summary>
        /// <param name="entity">Представитель коллекции.</param>
        public static void Update(object entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // The runtime type is used, and GetRepositoryByType unwraps proxies before the lookup.
            var repository = GetRepositoryByType(entity.GetType());
            // Unlike the typed overload, a missing repository here is an error rather than a
            // silent no-op.
            if (repository == null)
                throw new InvalidOperationException("No repository for " + entity.GetType().Name + " type.");
            repository.Update(entity);
        }

        /// <summary>
        /// Удалить одного представителя с расширениями.
        /// При удалении отработают каскадные отношения.
        /// Service может при этом вызывать свои обработчики.
        /// </summary>
        /// <param name="entityType">Тип представителя коллекции.</param>
        /// <param name="entityWithExtenders">Представитель коллекции, с расширениями.</param>
        public static void Delete(Type entityType, IEntityWithExtenders entityWithExtenders)
        {
            var repository = GetRepositoryByType(entityType);
            repository?.Delete(entityWithExtenders);
        }

        /// <summary>
        /// Удалить одного представителя.
        /// Service может при этом вызывать свои обработчики.
        /// </summary>
        /// <param name="entity">Представитель коллекции. В отличие от Delete(Type entityType, IEntityWithExtenders entityWithExtenders), не производит проверки, что entity или его прокси IEntityWithExtenders.</param>
        public static void Delete(object entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            var repository = GetRepositoryByType(entity.GetType());
            // When no repository is found, the delete is silently skipped.
            repository?.Delete(entity);
        }
        #endregion

        /// <summary>
        /// Проверить корректность всех расширений сущности. Работает через рефлексию и вызывает
        /// для каждого расширения (IExtender) валидацию.
        /// Скорее всего будет перемещена в базовый репозиторий, сделав открытым сигнатура из
        /// IRepositoryWithTypedId.
        /// Так же необходимо реализовать внутри методы Validate и Save у Repository, использующие
        /// метод IEntity.Validate
        /// (это встроенные в NHibernate хуки на проверку состояния объекта и перехват процесса сохранения
        /// в базу). Их задача - вызывать вышеописанный метод.
        /// </summary>
        public static void Validate(Type entityType, IEntityWithExtenders entityWithExtenders)
        {
            var repository = GetRepositoryByType(entityType);
            repository?.Validate(entityWithExtenders);
        }
    }
}
