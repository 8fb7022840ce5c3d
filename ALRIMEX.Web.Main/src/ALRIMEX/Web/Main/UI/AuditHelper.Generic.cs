/*
 * Builds audit-history views of one entity type from NHibernate Envers revision data. Every query
 * runs against the business type that GetBusinessType resolves: the entity behind an IViewModel<>
 * implementation, or TTEntity itself. GetRevisionsListForEntity pages the main entity's revisions
 * and merges in revisions of its UDF, pseudo-component and extender types, keyed by revision date.
 * GetAuditedEntity rebuilds a past state. It finds the row for a revision number in the main
 * entity, then in the extenders, then in the UDFs, and otherwise falls back to the revision's
 * date. It then adds pseudo-component collections, extenders and UDF values as of that date. UDF
 * queries run inside HandleUdfAuditLoad, which briefly hooks the shared load listener and uses a
 * per-thread flag to swap proxies of TTEntity for bare instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate;
using NHibernate.Envers;
using NHibernate.Envers.Query;
using NHibernate.Envers.Query.Criteria;
using NHibernate.Event;
using NHibernate.Proxy;
using NHibernate.Validator.Util;
using MiroLin.BL;
using MiroLin.BL.DB.EventListeners;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.AuditModel;

namespace ALRIMEX.Web.Main.UI
{
    /// <summary>
    /// TTEntity is either the audited entity or a view model wrapping it; callers always pass the
    /// view-model-facing type, and the helper works out which case applies through GetBusinessType
    /// and IsBusinessType.
    /// </summary>
    public static class AuditHelper<TTEntity, TTId> where TTEntity : class, IEntity<TTId>, new() where TTId : IEquatable<TTId>
    {
        /// <summary>
        /// The localization key for a revision type label is this prefix followed by
        /// rev[2].ToString(), the Envers revision type of the row.
        /// </summary>
        private const string _AUDIT_TYPE_PREFIX = "AuditType";

        /// <summary>
        /// Read on every access, so it follows the current user's culture; it is used when a caller
        /// passes no format and always for GetRevisionViewModel.
        /// </summary>
        private static string DateTimeFormat => UserCultureLocalizationHelper.ShortDateWithTimeFormat;



        /// <summary> Получить тип, ассоциированный с данной реализацией AuditHelper - версии с прикладными моделями </summary>
        /// <returns> <see cref="Type"/> бизнес-объекта </returns>
        private static Type GetBusinessType()
        {
            // When TTEntity implements IViewModel<X>, X is the audited entity; without such an
            // interface TTEntity is audited directly.
            var impl = typeof (TTEntity).GetImplementedGenericInterface(typeof(IViewModel<>));
            return impl != null ? impl.GetGenericArguments()[0] : typeof (TTEntity);
        }



        private static bool IsBusinessType(Type entityType)
        {
            // Only ever called with GetBusinessType's result, so true means no IViewModel<> was
            // found and audit rows can be cast straight to TTEntity.
            return entityType == typeof (TTEntity);
        }



        /// <summary>
        /// Получить удаленные ревизии состояния Entity
        /// </summary>
        /// <param name="skip">количество записей, которые нужно пропустить</param>
        /// <param name="take">количество записей, которые нужно получить</param>
        /// <param name="count">общее количество записей</param>
        /// <returns>ревизии состояния Entity</returns>
        private static IReadOnlyList<object> GetAuditedDeletedEntities(int skip, int take, out int count)
        {
            // Paging and counting are delegated to the non-generic AuditHelper, given the resolved
            // business type instead of the view model type.
            return AuditHelper.GetAuditedDeletedEntities(GetBusinessType(), skip, take, out count);
        }



        /// <summary>Получить список удаленных записей</summary>
        /// <param name="skip">Количество записей, которые нужно пропустить</param>
        /// <param name="take">Количество записей, которые нужно получить</param>
        /// <param name="count">Общее количество записей</param>
        /// <param name="propsToLoad">Свойства, которые загружаются из записи</param>
        /// <returns>Список массивов свойств сущности, где каждый элемент - сами свойства сущности (никакие маппинги не выполняются, получаем по ходу дела)</returns>
        public static IReadOnlyList<object[]> GetAuditedEntitiesListOfDeleted(int skip,
            int take,
            out int count,
            params Expression<Func<TTEntity, object>>[] propsToLoad)
        {
            var result = GetAuditedDeletedEntities(skip, take, out count);
            // Each deleted entity becomes one array holding one value per expression in
            // propsToLoad, in the same order; with no expressions every row is an empty array.
            // count is already set by the call above.
            return result.Select(e => propsToLoad.Select(p => (object)new PropertyPathInfo(p).GetPropertyValueForEntityObject(e, false)).ToArray())
                         .ToList();
        }



        /// <summary>
        /// Получить список удаленных записей
        /// </summary>
        /// <param name="guiParamsView">Параметры мап-инга из грида</param>
        /// <param name="skip">количество записей, которые нужно пропустить</param>
        /// <param name="take">количество записей, которые нужно получить</param>
        /// <param name="count">общее количество записей</param>
        /// <returns>список Entity (прикладная модель)</returns>
        public static IReadOnlyList<object> GetAuditedEntitiesListOfDeleted(EntityViewParameters guiParamsView,
            int skip,
            int take,
            out int count)
        {
            // Arguments are evaluated before the call, so count is assigned by
            // GetAuditedDeletedEntities before the extender data is attached according to the grid
            // parameters.
            return EntityExtenderHelper.GetWithExtendersUsingOwnData(GetBusinessType(),
                                                                     guiParamsView,
                                                                     GetAuditedDeletedEntities(skip, take, out count), null);
        }



        /// <summary> Получить ревизии сущностей по <paramref name="ids"/> </summary>
        /// <param name="ids"> Id нужных сущностей </param>
        /// <param name="guiParamsView"> Параметры грида с данными </param>
        /// <returns> Список сущностей с расширениями </returns>
        public static IReadOnlyList<object> GetAuditedEntitiesList(TTId[] ids, EntityViewParameters guiParamsView)
        {
            // A null array returns an empty list without touching the database; an empty array
            // still reaches the filter, with an empty joined value.
            if (ids == null)
            {
                return Array.Empty<object>();
            }
            var entityBizType = GetBusinessType();
            var filters = new EntityFilterParameters();
            if (IsBusinessType(entityBizType))
            {
                // Ids are joined with ';' into one value for the In operator, e.g. ids 3, 7 and 9
                // give "3;7;9".
                filters.AddFilter<TTEntity, TTId>(ent => ent.Id, FilterOperator.In, string.Join(";", ids));
            }
            else
            {
                // For a view model the filter has to name the business type's Id, so the lambda x
                // => x.Id over that runtime type is built as an expression tree and wrapped in
                // PropertyPathInfo, with the id type passed so the joined value can be read.
                var revEntity = Expression.Parameter(entityBizType);
                var binMemberExpr = Expression.PropertyOrField(revEntity, nameof(IEntity.Id));
                filters.AddFilter(new PropertyPathInfo((LambdaExpression)Expression.Lambda(binMemberExpr, revEntity)),
                                  FilterOperator.In, string.Join(";", ids), typeof(TTId));
            }
            // The repository is resolved for the runtime business type by closing
            // IRepositoryExtended<,> over it and the id type, then used through the non-generic
            // interface.
            var repo = (IRepositoryExtended)IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(entityBizType, typeof(TTId)));
            return EntityExtenderHelper.GetWithExtendersUsingOwnData(entityBizType, guiParamsView, repo.GetByFilter(filters), null);
        }



        /// <summary>Получить список ревизий на сущность</summary>
        /// <param name="id">ID сущности</param>
        /// <param name="skip">Количество пропускаемых записей</param>
        /// <param name="take">Количество извлекаемых записей</param>
        /// <param name="count">Кол-во записей, которые будут извлечены, если skip = 0, иначе привидется выполнить повторный запрос</param>
        /// <returns>Набор записей на изменения сущности</returns>
        public static IList<RevisionModel> GetRevisionsListForEntity(TTId id,
            int skip,
            int take,
            out int count)
        {
            // A null format makes the overload fall back to the user's date-time format.
            return GetRevisionsListForEntity(id, skip, take, null, out count);
        }



        /// <summary>Получить список ревизий на сущность</summary>
        /// <param name="id">ID сущности</param>
        /// <param name="skip">Количество пропускаемых записей</param>
        /// <param name="take">Количество извлекаемых записей</param>
        /// <param name="dateTimeFormat">Формат вывода даты ревизии (по умолчанию - формат пользователя)</param>
        /// <param name="count">Кол-во записей, которые будут извлечены, если skip = 0, иначе привидется выполнить повторный запрос</param>
        /// <returns>Набор записей на изменения сущности</returns>
        public static IList<RevisionModel> GetRevisionsListForEntity(TTId id,
            int skip,
            int take,
            string dateTimeFormat,
            out int count)
        {
            //для UDF сущности нужно выгружать ревизии отдельно, т.к. атрибут AuditTargetType(Location.Entity.UDF) не означает приписку к аудиту UDF.Location и связанных сущностей, AuditJoinTable нужен(proxy сущности UDF)
            var auditedRevisions = new Dictionary<DateTime,RevisionModel>();

            var ses = IocContainer.Get<ISessionHelper>();

            object objId = id;
            // Null and empty both mean the user's format.
            if (string.IsNullOrEmpty(dateTimeFormat))
                dateTimeFormat = DateTimeFormat;


            Type entityType = GetBusinessType();
            // An entity the mapping doesn't audit has no revisions.
            if (!MappingConvention.IsEntityAudited(entityType))
            {
                count = 0;
                return new List<RevisionModel>();
            }

            //группировка ревизий по дате ревизии
            // (a new query for each run: the projections are added to the query itself)
            IAuditQuery RevisionDates() => ses.AuditReader()
                                   .CreateQuery()
                                   .ForRevisionsOfEntity(entityType, false, true)
                                   .Add(AuditEntity.Id().Eq(objId))
                                   .AddProjection(AuditEntity.RevisionProperty("RevisionDateTime").Distinct())
                                   .AddProjection(AuditEntity.Property("originalId"))
                                   .AddProjection(AuditEntity.RevisionType());

            // Only this main-entity query is sorted ascending by revision date and paged by skip
            // and take. Each row is [revision date, originalId, revision type], where originalId
            // is read as a map with the revision entity under "REV" and the entity id under "Id".
            var min = RevisionDates().AddOrder(AuditEntity.RevisionProperty("RevisionDateTime").Asc())
                                    .SetFirstResult(skip).SetMaxResults(take)
                                    .GetResultList();

            // When skip is 0 and the page came back short, its size is the total and no second
            // query runs; otherwise an unpaged run counts all rows. Example: skip 0, take 20 and 7
            // rows give count 7; skip 20 always runs the second query.
            count = skip == 0 && min.Count < take ? min.Count : RevisionDates().GetResultList().Count;

            foreach (dynamic rev in min)
            {
                // The revision entity is the application's RevisionDataEx, which carries the
                // number, date and optional user shown in each model.
                RevisionDataEx revData = (RevisionDataEx)rev[1]["REV"];
                RevisionModel revision = new RevisionModel
                                         {
                                             RevisionId = revData.Id,
                                             RevisionNumber = revData.Id.ToStringInvariant(),
                                             RevisionDateTime = revData.RevisionDateTime.ToString(dateTimeFormat),
                                             RevisionType = SR.Keys_SR.GetString(_AUDIT_TYPE_PREFIX + rev[2].ToString()),
                                             EntityId = rev[1]["Id"],
                                             UserCode = revData.User != null ? revData.User.Code : string.Empty
                                         };
                
                // Keys must be unique, so a date already present is pushed forward one millisecond
                // at a time until it is free. The shift is made on revData after the display text
                // was formatted, so the shown date keeps its original value, and later sources
                // compare against the shifted key.
                while (auditedRevisions.ContainsKey(revData.RevisionDateTime))
                    revData.RevisionDateTime = revData.RevisionDateTime.AddMilliseconds(1);

                auditedRevisions.Add(revData.RevisionDateTime, revision);
            }

            // The UDF, pseudo-component and extender rows below are not limited by skip and take
            // and are not counted in count. A row whose revision date is already a key is skipped,
            // so the main entity's row and then the earlier source win at a shared date.
            Type entityUdfType = EntityMetaDataManager.GetEntityUdfType(entityType);
            if (entityUdfType != null)
            {
                //ну раз уж сделали так, то реализуем UDF постоянные ревизии, к пустой ревизии теперь не привязываемся
                var auditUdfQuery = ses.AuditReader().CreateQuery().ForRevisionsOfEntity(entityUdfType, false, true);
                // UDF rows are matched on the owner id inside the composite Id. The projected
                // owner id becomes EntityId at rev[2], the revision type moves to rev[3], and each
                // added UDF row is labelled Modified.
                var entityUdf = auditUdfQuery.AddProjection(AuditEntity.RevisionProperty("RevisionDateTime").Distinct())
                                             .Add(AuditEntity.Property("Id.UDFOwnr.Id").Eq(objId))
                                             .AddProjection(AuditEntity.Property("originalId"))
                                             .AddProjection(AuditEntity.Property("Id.UDFOwnr.Id"))
                                             .AddProjection(AuditEntity.RevisionType())
                                             .GetResultList();
                    foreach (dynamic rev in entityUdf)
                    {
                        RevisionDataEx revData = (RevisionDataEx)rev[1]["REV"];
                        if (auditedRevisions.ContainsKey(revData.RevisionDateTime))
                            continue;

                        RevisionModel revision = new RevisionModel
                                                 {
                                                     RevisionId = revData.Id,
                                                     RevisionNumber = revData.Id.ToStringInvariant(),
                                                     RevisionDateTime = revData.RevisionDateTime.ToString(dateTimeFormat),
                                                     RevisionType = RevisionType.Modified.ToStringEnum(),
                                                     EntityId = rev[2],
                                                     UserCode = revData.User != null ? revData.User.Code : string.Empty
                                                 };

                        auditedRevisions.Add(revData.RevisionDateTime, revision);
                    }
            }
            // Pseudo-component types point to the entity through Owner.Id; unaudited types are
            // skipped, and each row found is labelled Modified and given the owner's id.
            var pseudoCmpTypes = entityType.GetPseudoCmpTypes();
            foreach (Type ct in pseudoCmpTypes)
            {
                if (!MappingConvention.IsEntityAudited(ct)) continue;

                var auditPseudoCmpQuery = ses.AuditReader().CreateQuery().ForRevisionsOfEntity(ct, false, true);
                var pseudoCmpRevisions = auditPseudoCmpQuery.Add(AuditEntity.Property("Owner.Id").Eq(objId))
                                                            .AddProjection(AuditEntity.RevisionProperty("RevisionDateTime").Distinct())
                                                            .AddProjection(AuditEntity.Property("originalId"))
                                                            .AddProjection(AuditEntity.RevisionType())
                                                            .GetResultList();
                foreach (dynamic rev in pseudoCmpRevisions)
                {
                    RevisionDataEx revData = (RevisionDataEx)rev[1]["REV"];
                    if (auditedRevisions.ContainsKey(revData.RevisionDateTime))
                        continue;

                    RevisionModel revision = new RevisionModel
                                             {
                                                 RevisionId = revData.Id,
                                                 RevisionNumber = revData.Id.ToStringInvariant(),
                                                 RevisionDateTime = revData.RevisionDateTime.ToString(dateTimeFormat),
                                                 RevisionType = RevisionType.Modified.ToStringEnum(),
                                                 EntityId = objId,
                                                 UserCode = revData.User != null ? revData.User.Code : string.Empty
                                             };

                    auditedRevisions.Add(revData.RevisionDateTime, revision);
                }
            }
            // Extenders share the entity's id, so they are matched on AuditEntity.Id just like the
            // main query.
            foreach (Type extType in entityType.GetExtendesTypes())
            {
                if (!MappingConvention.IsEntityAudited(extType)) continue;

                var extRevQuery = ses.AuditReader().CreateQuery().ForRevisionsOfEntity(extType, false, true);
                var extRevisions = extRevQuery.Add(AuditEntity.Id().Eq(objId)).AddProjection(AuditEntity.RevisionProperty("RevisionDateTime").Distinct())
                                              .AddProjection(AuditEntity.Property("originalId"))
                                              .AddProjection(AuditEntity.RevisionType())
                                              .GetResultList();
                foreach (dynamic rev in extRevisions)
                {
                    RevisionDataEx revData = (RevisionDataEx)rev[1]["REV"];
                    if (auditedRevisions.ContainsKey(revData.RevisionDateTime))
                        continue;

                    RevisionModel revision = new RevisionModel
                                             {
                                                 RevisionId = revData.Id,
                                                 RevisionNumber = revData.Id.ToStringInvariant(),
                                                 RevisionDateTime = revData.RevisionDateTime.ToString(dateTimeFormat),
                                                 RevisionType = RevisionType.Modified.ToStringEnum(),
                                                 EntityId = rev[1]["Id"],
                                                 UserCode = revData.User != null ? revData.User.Code : string.Empty
                                             };

                    auditedRevisions.Add(revData.RevisionDateTime, revision);
                }
            }

            // The newest revision comes first by RevisionId, and serial numbers count down from
            // skip plus list size. For example, skip 10 with 5 items gives 15, 14, 13, 12 and 11.
            var resultList = auditedRevisions.Values.OrderByDescending(r => r.RevisionId).ToList();
            int revisionNumber = skip + resultList.Count;
            resultList.ForEach(a => a.SerialNumber = (revisionNumber--).ToStringInvariant());
            return resultList;
        }



        /// <summary>Получить ревизию по идентификатору и ID ревизии</summary>
        /// <param name="id">ID сущности</param>
        /// <param name="revisionId">ID ревизии</param>
        /// <param name="serialNumber">Порядковый номер ревизии</param>
        /// <param name="isSourceRevision">Ревизия это исходная</param>
        /// <returns>ViewModel для аудита сущности</returns>
        public static RevisionViewModel<TTEntity, TTId> GetRevisionViewModel(TTId id, int revisionId, int serialNumber, bool isSourceRevision = false)
        {
            // revInfo is the Envers row [entity, revision entity, revision type] that
            // GetAuditedEntity settled on. For an extender or UDF match it is the main entity's
            // latest row at or before that revision's date.
            var auditedEntity = GetAuditedEntity(id, revisionId, out var revDateTime, out var revInfo);

            var revView = new RevisionViewModel<TTEntity, TTId>
                          {
                              AuditedEntity = auditedEntity,
                              RevisionInfo = new RevisionModel{ RevisionDateTime = revDateTime.ToString(DateTimeFormat),
                                                                SerialNumber = serialNumber.ToStringInvariant(),
                                                                RevisionType = ((RevisionType)((dynamic)revInfo)[2]).ToStringEnum(),
                                                                UserCode = ((RevisionDataEx)((dynamic)revInfo)[1]).User != null ? ((RevisionDataEx)((dynamic)revInfo)[1]).User.Code : string.Empty },
                              IsSourceRevision = isSourceRevision
                          };
            return revView;
        }



        /// <summary>Получить объект ревизии для сущности</summary>
        /// <param name="id">ID сущности</param>
        /// <param name="revisionId">ID ревизии</param>
        /// <param name="revDateTime">Дата доступа к ревизии</param>
        /// <param name="revInfo">Обратный параметр для получения списка ревизий по дате доступа</param>
        /// <returns>Ревизия-Модель</returns>
        public static ViewEntityWithExtenders<TTEntity, TTId> GetAuditedEntity(TTId id, int revisionId, out DateTime revDateTime, out object revInfo)
        {
            var ses = IocContainer.Get<ISessionHelper>();
            string entExtType = null;
            object extEntityRev = null;
            // MinValue marks that no date has been found yet; only the direct main-entity match
            // leaves it unset, which is checked after the lookups.
            revDateTime = DateTime.MinValue;
            // Boxed once because the Envers criteria take object values.
            object objId = id, objRevisionId = revisionId;
            Type entityType = GetBusinessType();

            //Проверка версии сущности
            //Хитрожопая конструкция, нырнули глубоко - пришли с результатом - вернулись в основной блок обработки
            revInfo = ses.AuditReader()
                         .CreateQuery()
                         .ForRevisionsOfEntity(entityType, false, true)
                         .Add(AuditEntity.Id().Eq(objId))
                         .Add(AuditEntity.RevisionNumber().Eq(objRevisionId))
                         .GetSingleResult();

            //Если сами трогали Ext сущность
            if (revInfo == null)
            {
                // The first audited extender with a row at this revision number wins. Its entity
                // and type name are kept for the extender loop further down, and the main row
                // becomes the latest main revision at or before that revision's date.
                foreach (var iterType in entityType.GetExtendesTypes())
                {
                    //Проверка наличия историзации
                    if (!MappingConvention.IsEntityAudited(iterType))
                        continue;

                    revInfo = ses.AuditReader()
                                 .CreateQuery()
                                 .ForRevisionsOfEntity(iterType, false, true)
                                 .Add(AuditEntity.Id().Eq(objId))
                                 .Add(AuditEntity.RevisionNumber().Eq(objRevisionId))
                                 .GetSingleResult();

                    if (revInfo != null)
                    {
                        entExtType = iterType.FullName;
                        extEntityRev = ((dynamic)revInfo)[0];
                        revDateTime = ((RevisionDataEx)((dynamic)revInfo)[1]).RevisionDateTime;
                        revInfo = GetLastAppropriateRevision(entityType, ses, objId, "RevisionDateTime", revDateTime);
                        break;
                    }
                }
            }

            //Трогали UDF сущность
            Type entityUdfType = EntityMetaDataManager.GetEntityUdfType(entityType);            
            if (revInfo == null && entityUdfType != null)
            {
                // The lookup runs through HandleUdfAuditLoad so that proxies of TTEntity loaded by
                // the query are replaced. Only the first matching UDF row supplies the entity and
                // the date.
                var entityUdf = HandleUdfAuditLoad(() => ses.AuditReader()
                                                            .CreateQuery()
                                                            .ForRevisionsOfEntity(entityUdfType, false, true)
                                                            .Add(AuditEntity.Property("Id.UDFOwnr.Id").Eq(objId))
                                                            .Add(AuditEntity.RevisionNumber().Eq(objRevisionId))
                                                            .GetResultList());
                if (entityUdf != null && entityUdf.Any())
                {
                    dynamic udfRev = entityUdf[0];
                    extEntityRev = udfRev[0];
                    revDateTime = ((RevisionDataEx)udfRev[1]).RevisionDateTime;
                    revInfo = GetLastAppropriateRevision(entityType, ses, objId, "RevisionDateTime", revDateTime);
                }
            }


            #region stuff

            //Если атрибуты на тип виртуальные, то эти проверки можно не делать.
            //Чтобы получить удаленную ревизию, нам следует подтянуть ревизию на дату удаления, это и так будет вычислено в FillPseudoCmpProperties
            if (revInfo == null)
            {
                // This is the last resort when nothing matched the revision number directly: the
                // date of the revision number itself, with the main entity read as it stood at
                // that moment.
                revDateTime = ses.AuditReader().GetRevisionDate((long)revisionId);
                revInfo = GetLastAppropriateRevision(entityType, ses, objId, "RevisionDateTime", revDateTime);
            }

            // revDateTime is still MinValue only when the main entity matched directly, so the
            // date is read from that row's revision entity.
            if (revDateTime == DateTime.MinValue)
                revDateTime = ((RevisionDataEx)((dynamic)revInfo)[1]).RevisionDateTime;

            #endregion

            #region try it

            var revModel = new ViewEntityWithExtenders<TTEntity, TTId>();
            
            if (IsBusinessType(entityType))
            {
                // For the business type, element 0 of the row is already a TTEntity and receives
                // the pseudo-component sets itself.
                revModel.Entity = (TTEntity)((dynamic)revInfo)[0]; 

                FillPseudoCmpProperties(revModel.Entity, ses, revDateTime);
            }
            else
            {
                var revEntity = (IEntity)((dynamic)revInfo)[0];
                var revBizModel = (IViewModel)Activator.CreateInstance(typeof(TTEntity));
                // Pseudo-components are filled on the audited entity before Initialize, so the
                // view model is built from the completed state.
                FillPseudoCmpProperties(revEntity, ses, revDateTime);

                revBizModel.Initialize(revEntity);
                revModel.Entity = revBizModel as TTEntity;
            }

            #endregion

            // Each extender is read as of revDateTime, except the one that matched the revision
            // number, whose loaded row is reused. Extenders that are unaudited or have no revision
            // by that date are left out.
            foreach (Type iterType in entityType.GetExtendesTypes())
            {
                dynamic temp;
                IEntityExtender rev;

                // With entExtType null, Equals is false for every type, so every extender takes
                // the dated lookup.
                if (!iterType.FullName.Equals(entExtType, StringComparison.InvariantCulture))
                {
                    //Проверка версии ExtEntity
                    temp = GetLastAppropriateRevision(iterType, ses, objId, "RevisionDateTime", revDateTime);
                    if (temp == null)
                        continue;
                    rev = (IEntityExtender)temp[0];
                }
                else
                {
                    rev = (IEntityExtender)extEntityRev;
                }

                ViewEntityWithExtenders<TTEntity, TTId>.AddExtenderToEntityVM(revModel, iterType, rev);
            }

            if (entityUdfType != null)    //Записи отдельно не ищем, они будут только не пустыми и только в случае создания/изменения записи
            {
                //UDF [необходимо исправить, т.к. значения UDF не актуальны на дату]
                var auditUdfQuery = ses.AuditReader().CreateQuery().ForRevisionsOfEntity(entityUdfType, false, true);
                // Copied into a local because out parameters such as revDateTime cannot be
                // captured by a lambda.
                var udfRevDateTime = revDateTime;
                // Every UDF row of the owner up to revDateTime is loaded, oldest first, and each
                // row is added, so later revisions of a UDF follow earlier ones in the list passed
                // to SetUdf.
                var entityUdf = HandleUdfAuditLoad(() => auditUdfQuery.Add(AuditEntity.Property("Id.UDFOwnr.Id").Eq(objId))
                                                                      .Add(AuditEntity.RevisionProperty("RevisionDateTime").Le(udfRevDateTime))
                                                                      .AddOrder(AuditEntity.RevisionProperty("RevisionDateTime").Asc())
                                                                      .GetResultList());
                List<IEntityUDF> udfList = new List<IEntityUDF>();

                if (entityUdf != null)
                {
                    foreach (dynamic itemUDF in entityUdf)
                    {
                        var rev = (IEntityUDF)itemUDF[0];

                        // A row recorded as Deleted stays in the list, but its Value is set to
                        // null.
                        if ((RevisionType)itemUDF[2] == RevisionType.Deleted)
                            ((IEntityUDFBase)rev).Value = null;

                        udfList.Add(rev);
                    }

                    revModel.SetUdf(udfList);
                }
            }

            return revModel;
        }



        /// <summary>
        /// Rebuilds each audited pseudo-component collection as of revDateTime by replaying its
        /// rows, oldest first, into a new HashSet of the component type. Added inserts the row,
        /// Deleted removes it, and Modified removes then re-adds it so the newer instance replaces
        /// an equal one. Example: Added A, Added B and Deleted A leave {B}. Types come from
        /// GetBusinessType, not from entity's runtime type.
        /// </summary>
        private static void FillPseudoCmpProperties(IEntity entity, ISessionHelper ses, DateTime revDateTime)
        {
            var pseudoCmpTypes = MappingConvention.GetPseudoCmpTypesByPropName(GetBusinessType());
            foreach (KeyValuePair<string, Type> pseudoCmpType in pseudoCmpTypes)
            {
                var propName = pseudoCmpType.Key;
                var cType = pseudoCmpType.Value;
                if (MappingConvention.IsEntityAudited(cType))
                {
                    //Ищем ревизии в пределах выбранной
                    dynamic auditPseudoCmpQuery = ses.AuditReader().CreateQuery().ForRevisionsOfEntity(cType, false, true);
                    var cmpRevisions = auditPseudoCmpQuery.Add(AuditEntity.Property("Owner.Id").Eq(entity.Id))
                                                          .Add(AuditEntity.RevisionProperty("RevisionDateTime").Le(revDateTime))
                                                          .AddOrder(AuditEntity.RevisionProperty("RevisionDateTime").Asc())
                                                          .GetResultList();
                    // The set is assigned even when no rows were found, so the property becomes an
                    // empty set.
                    if (cmpRevisions != null)
                    {
                        dynamic cmpProp = Activator.CreateInstance(typeof(HashSet<>).MakeGenericType(cType));
                        foreach (dynamic cmpRevision in cmpRevisions)
                        {
                            switch ((RevisionType)cmpRevision[2])
                            {
                                case RevisionType.Added:
                                    cmpProp.Add(cmpRevision[0]);
                                    break;
                                case RevisionType.Deleted:
                                    cmpProp.Remove(cmpRevision[0]);
                                    break;
                                case RevisionType.Modified:
                                    cmpProp.Remove(cmpRevision[0]);
                                    cmpProp.Add(cmpRevision[0]);
                                    break;
                                default:
                                    // Any other revision type stops the whole load with this
                                    // exception.
                                    throw new ArgumentException("Unknown revision type");
                            }
                        }

                        // A dotted name is walked from the entity to the last owner, e.g. "A.B"
                        // reads property A and sets B on the object it returns.
                        if (propName.Contains('.'))
                        {
                            var split = propName.Split('.');
                            var owner = (object) entity;
                            for (int i = 0; i < split.Length - 1; i++)
                            {
                                owner = owner.GetType().GetPropertyOrRaise(split[i]).GetValue(owner);
                            }
                            owner.GetType().GetPropertyOrRaise(split[split.Length-1]).SetValue(owner, cmpProp);
                        }
                        else
                        {
                            entity.GetType().GetPropertyOrRaise(propName).SetValue(entity, cmpProp);
                        }
                    }
                }
            }
        }



        /// <summary>Получить последнюю ревизию данного типа до входящего DateTime</summary>
        /// <param name="eType">Тип, по которому нужно извлечь ревизию</param>
        /// <param name="ses">Сессия обращения к БД сущности</param>
        /// <param name="id">ID сущности</param>
        /// <param name="revDateProp">Свойство ревизии, по которому нужно извлечь ревизию</param>
        /// <param name="revDateTime">Дата, до которой нужно извлечь последнюю ревизию (включительно)</param>
        /// <returns> доступная ревизия по условию, либо <see langword="null"/>) </returns>
        private static object GetLastAppropriateRevision(Type eType, ISessionHelper ses, object id, string revDateProp, DateTime revDateTime)
        {
            // Unaudited types yield null, which the extender loop treats as having no revision.
            if (!MappingConvention.IsEntityAudited(eType))
                return null;

            // First the latest revision date at or before revDateTime is found. The row with
            // exactly that date is then read, sorted by id descending and limited to one so that a
            // single result is returned.
            dynamic lastRevDateTime = ses.AuditReader().CreateQuery().ForRevisionsOfEntity(eType, false, true)
                                         .Add(AuditEntity.Id().Eq(id))
                                         .Add(AuditEntity.RevisionProperty(revDateProp).Le(revDateTime))
                                         .AddProjection(AuditEntity.RevisionProperty(revDateProp).Max())
                                         .GetSingleResult();
            return ses.AuditReader().CreateQuery().ForRevisionsOfEntity(eType, false, true)
                      .Add(AuditEntity.Id().Eq(id))
                      .Add(AuditEntity.RevisionProperty(revDateProp).Eq(lastRevDateTime))
                      .AddOrder(AuditEntity.Id().Desc())
                      .SetMaxResults(1)
                      .GetSingleResult();
        }



        /// <summary>
        /// Both branches build AuditModel&lt;TTEntity, TTId&gt; with "*" and null and set
        /// EntitiesIds to ids; for a view model the instance is created by reflection and used
        /// through IAuditModel.
        /// </summary>
        internal static IAuditModel GetAuditModel(TTId[] ids)
        {
            var entityBizType = GetBusinessType();
            if (IsBusinessType(entityBizType))
            {
                return new AuditModel<TTEntity, TTId>("*", null)
                       {
                           EntitiesIds = ids
                       };
            }
            var amodel = (IAuditModel)Activator.CreateInstance(typeof(AuditModel<,>).MakeGenericType(typeof(TTEntity), typeof(TTId)), "*", null);
            amodel.EntitiesIds = ids;            
            return amodel;
        }



        /// <summary>
        /// ThreadStatic gives each thread its own flag, which ReplaceToNonproxyResult checks before
        /// anything else.
        /// </summary>
        [ThreadStatic]
        private static bool _udfAuditLoadActive;

        private static IList HandleUdfAuditLoad(Func<IList> action)
        {
            try
            {
                // The handler is attached only while the action runs and is removed in finally,
                // even when the action throws. LoadListener.Load is shared, so a load on another
                // thread during this time also passes through the handler, which ignores it.
                _udfAuditLoadActive = true;
                LoadListener.Load += ReplaceToNonproxyResult;
                return action();
            }
            finally
            {
                LoadListener.Load -= ReplaceToNonproxyResult;
                _udfAuditLoadActive = false;
            }
        }
        /// <summary>
        /// Acts only while this thread's flag is set and only on a proxy result whose entity class
        /// name equals TTEntity's full name. That proxy is replaced by a new TTEntity carrying just
        /// the event's id, so TTEntity must derive from Entity&lt;TTId&gt; for the cast to succeed.
        /// </summary>
        private static void ReplaceToNonproxyResult(LoadEvent @event)
        {
            if (!_udfAuditLoadActive || !NHibernateProxyHelper.IsProxy(@event.Result) || @event.EntityClassName != typeof (TTEntity).FullName)
                return;

            var entity = (Entity<TTId>) Activator.CreateInstance(typeof (TTEntity));
            entity.Id = (TTId) @event.EntityId;
            @event.Result = entity;
        }
    }
}
