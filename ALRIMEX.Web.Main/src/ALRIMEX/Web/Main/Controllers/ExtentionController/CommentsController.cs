/*
 * Serves the comment actions of an entity controller: reading, adding, editing and deleting
 * comments on one or many entities, with each answer sent as a JSON string. The storage path is
 * fixed by the closed generic type. When TCommentEntity is exactly EntityComment, calls go to a
 * shared ICommentRepository that keys comments by EntityType and the entity id as a string.
 * Otherwise they go to an IEntityCommentRepository resolved from the IoC container. Each changing
 * action runs its work in a delegate given to DoActionWithJsonStatus, uses the session's current
 * user, and usually reloads the comments to build CommentsModel or MultipleCommentsModel.
 * ConfigSecurityRepo ties each action to a comment functional right.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.Comments;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Models.CardModel;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
	/// <summary>
	/// Действия с комментариями
	/// </summary>
	public class CommentsController<TCommentEntity, TEntity, TId, TFRContainer, TModel, TCardModel> : BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>
        , ICommentsController<TId>, IBaseCommentsController<TId>
        where TCommentEntity : CommentBase
        where TEntity: MiroLin.BL.Entity<TId>, new()
        where TId: IEquatable<TId>
        where TFRContainer : FunctionalRightsContainer, ICommentsRights, IReadRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
        {
        /// <summary>
        /// Only one of these two lazy fields is assigned in the constructor, according to
        /// IsCommonComments; the other stays null, so reading the property for the other mode
        /// throws NullReferenceException.
        /// </summary>
        private readonly Lazy<ICommentRepository> _commentsRepo;
        private readonly Lazy<IEntityCommentRepository<TCommentEntity, TId>> _commentsEntityRepo;

        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            // The local function registers every expression in the list for the runtime type
            // GetType(), so a derived controller gets these rules too, each requiring the right
            // type r.
            if (configurator == null) throw new ArgumentNullException(nameof(configurator));

            void _setRights(IEnumerable<Expression<Func<CommentsController<TCommentEntity, TEntity, TId, CommentRights
                , TModel, TCardModel>, object>>> expressions, Type r)
            {
                foreach (var expression in expressions)
                {
                    configurator
                        .For(GetType(), expression).RequireFunctionalRight<CommentRights>(r);
                }
            }

            // The base controller's rules are set up first, and the comment actions are then added
            // by group.
            base.ConfigSecurityRepo(configurator);

            //Чтение
            List<Expression<Func<CommentsController<TCommentEntity, TEntity, TId, CommentRights, TModel, TCardModel>, object>>> expressions =
                new List<Expression<Func<CommentsController<TCommentEntity, TEntity, TId, CommentRights, TModel, TCardModel>, object>>>
                {
                    x => x.GetComments(default(TId)),
                    x => x.GetLastComment(default(TId)),
                };
            // The list is reused for each group, so it must be cleared after each registration;
            // without Clear, the next group would register the earlier actions again under a
            // different right.
            _setRights(expressions, typeof(CommentReadRight));
            expressions.Clear();

            //Создание
            expressions.Add(x => x.AddComment(default(TId), null));
            expressions.Add(x => x.AddComments(null, null));
            _setRights(expressions, typeof(CommentCreateRight));
            expressions.Clear();

            //Обновление
            expressions.Add(x => x.UpdateComment(default(TId), default(long), null));
            // Deleting single or selected comments needs the update right; only ClearAllComments
            // is tied to CommentDeleteAllRight.
            expressions.Add(x => x.DeleteComment(default(TId), default(long)));
            expressions.Add(x => x.UpdateMultipleComments(null, null));
            expressions.Add(x => x.DeleteMultipleComments(null));
            _setRights(expressions, typeof(CommentUpdateRight));
            expressions.Clear();

            //Удаление
            expressions.Add(x => x.ClearAllComments(null));
            _setRights(expressions, typeof(CommentDeleteAllRight));
        }

        #region Действия с комментариями

        /// <summary>
        /// Each repository is resolved from the container on first access and then reused for the
        /// controller's lifetime.
        /// </summary>
        protected ICommentRepository CommentsRepo => _commentsRepo.Value;
        protected IEntityCommentRepository<TCommentEntity, TId> CommentsEntityRepo => _commentsEntityRepo.Value;

        /// <summary>
        /// IsCommonComments depends only on the type arguments, so the choice of repository is the
        /// same for every instance of one closed controller type.
        /// </summary>
        public CommentsController()
        {
            if (IsCommonComments())
            {
                _commentsRepo = new Lazy<ICommentRepository>(IocContainer.Get<ICommentRepository>);
            }
            else
            {
                // The closed interface type is built at runtime and resolved by Type; it is the
                // same type the result is cast to, so the cast holds whenever the container
                // returns an implementation of it.
                var cmntEntRepoGen = typeof(IEntityCommentRepository<,>).MakeGenericType(typeof(TCommentEntity), typeof(TId));
                _commentsEntityRepo = new Lazy<IEntityCommentRepository<TCommentEntity, TId>>(() => (IEntityCommentRepository<TCommentEntity, TId>)IocContainer.Get(cmntEntRepoGen));
            }
        }

        /// <summary>
        /// Открытие комментариев к сущности
        /// </summary>
        [ActionTypeActivityLog(ActionType.Modal)]
        [ReadOnlyContext]
        public virtual ActionResult GetLastComment(TId id)
        {
            // Stays as the answer, with Success false and the no-comments text, when the
            // repository finds no last comment.
            var result = new LastCommentResult { Success = false, Message = SR.NoComments };
            // In common mode the entity is identified by EntityType plus id.ToString(); the entity
            // repository takes the typed id and its result is cast up to CommentBase so both
            // branches share one type.
            CommentBase lastComment = IsCommonComments() ? CommentsRepo.GetLastComment(EntityType, id.ToString()) : (CommentBase)CommentsEntityRepo.GetLastComment(id);
            if (lastComment != null)
            {
                result.Success = true;
                // The comment id is written with invariant culture, and the author is sent as the
                // user's Code.
                result.Data = new CommentItem
                {
                    Id = lastComment.Id.ToStringInvariant(),
                    UserName = lastComment.CreatedBy.Code,
                    Message = lastComment.Content
                };
            }
            
            var jsonResult = SerializeJson(result);
            return Content(jsonResult, @"application/json");
        }

        /// <summary>
        /// Открытие комментариев к сущности
        /// </summary>
        [DisplayEntityName(nameof(SR.Comments), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Modal)]
        [ReadOnlyContext]
        public virtual ActionResult GetComments(TId id)
        {
            // The whole comment list for the entity is loaded and wrapped with the entity type's
            // Guid and the URL prefix.
            IReadOnlyCollection<TCommentEntity> cmnts = GetCommentsForEnt(id);

            var jsonResult = SerializeJson(GetCommentsModel(id, cmnts));
            return Content(jsonResult, @"application/json");
        }

        /// <summary>
        /// Add комментариев к сущности
        /// </summary>
        [ActionTypeActivityLog(ActionType.Modal)]
        public virtual ActionResult AddComment(TId id, string message)
        {
            // The delegate returns the finished JSON body; what DoActionWithJsonStatus gives back
            // is sent with the JSON content type.
            return Content(DoActionWithJsonStatus(() => {

                // The current user is read from the session on each call and recorded as the
                // author.
                User currentUser = IocContainer.Get<IUserSession>().CurrentUser.Entity;

                if (IsCommonComments())
                {
                    CommentsRepo.AddComment(EntityType, id.ToString(), message, currentUser);
                }
                else
                {
                    CommentsEntityRepo.AddComment(id, message, currentUser);
                }

                // After the insert, the list is reloaded so the answer holds the updated comments,
                // the new one included.
                IReadOnlyCollection<TCommentEntity> cmnts = GetCommentsForEnt(id);

                return SerializeJson(new { status = "succeed", message = string.Empty, data = GetCommentsModel(id, cmnts) });
            }), "application/json");
        }

        /// <summary>
        /// Удаление комментариев к сущности
        /// </summary>
        [ActionTypeActivityLog(ActionType.Modal)]
        public virtual ActionResult DeleteComment(TId id, long data)
        {
            return Content(DoActionWithJsonStatus(() => {

                User currentUser = IocContainer.Get<IUserSession>().CurrentUser.Entity;

                // Here data is the comment's id, while id is the entity's id and is used only to
                // reload its list; a null result from the repository leads to the failed answer.
                CommentBase cmnt = IsCommonComments() ? CommentsRepo.DeleteComment(data, currentUser) : (CommentBase)CommentsEntityRepo.DeleteComment(data, currentUser);

                if (cmnt != null)
                {
                    IReadOnlyCollection<TCommentEntity> cmnts = GetCommentsForEnt(id);
                    var commentsModel = GetCommentsModel(id, cmnts);

                    // The log line uses the entity name taken from the rebuilt model.
                    Logger.LogDeleteMessage("comment for " + commentsModel.EntityName);

                    return SerializeJson(new { status = "succeed", message = string.Empty, data = commentsModel });
                }

                return SerializeJson(new { status = "failed", message = SR.CommentsDeletingFailedMsg });

            }), "application/json");
        }

        /// <summary>
        /// Обновление комментариев к сущности
        /// </summary>
        [ActionTypeActivityLog(ActionType.Modal)]
        public virtual ActionResult UpdateComment(TId id, long data, string message)
        {
            return Content(DoActionWithJsonStatus(() => {

                User currentUser = IocContainer.Get<IUserSession>().CurrentUser.Entity;
                // The out variable declared in the first branch is in scope for the whole
                // statement, so the second branch writes the same resultMessage; a null message is
                // later sent as an empty string.
                CommentBase cmnt = IsCommonComments() ? CommentsRepo.UpdateComment(data, message, currentUser, out string resultMessage)
                        : (CommentBase)CommentsEntityRepo.UpdateComment(data, message, currentUser, out resultMessage);

                if (cmnt != null)
                {
                    // Unlike the add and delete actions, an update does not reload comments, so a
                    // successful answer carries no data.
                    string entityName = LocalizationHelper.GetEntityCaption(EntityType);
                    Logger.LogUpdateMessage("comment for " + entityName);
                    return SerializeJson(new { status = "succeed", message = resultMessage ?? string.Empty });
                }

                return SerializeJson(new { status = "failed", message = SR.CommentsUpdatingFailedMsg });

            }), "application/json");
        }

        /// <summary>
        /// Adds the comment toolbar and submenu actions on top of the base actions.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            
            base.FillActions(model);

            // Entity types missing from ClassesByIdRegistry.IdByType get no comment actions; the
            // comment models built by these actions call GetIdByTypeAsGuid for EntityType.
            if (!ClassesByIdRegistry.IdByType.ContainsKey(EntityType))
            {
                return;
            }

            // ActionSelectionType.None : this is a mandatory action for executing on some client event
            model.AddToolBarAction(() => GetComments(default(TId))).SetClientFunction("braderex.moduleData[\"braderex.comments\"].showCommentsAction");

            // Adding to many entities works on a multiple selection and is sent by POST.
            model.AddToolBarAction(() => AddComments(default(TId[]), null), ActionSelectionType.Multiple).SetClientFunction("braderex.moduleData[\"braderex.comments\"].showMultipleCommentsAction").SetUsePostMethod();

            // Clearing all comments sits in the More submenu, in the Management subgroup.
            model.AddSubmenuAction(() => ClearAllComments(null), ActionSelectionType.Multiple, MiroLin.Web.SR.More)
                .SetClientFunction("braderex.moduleData[\"braderex.comments\"].clearAllComments")
                .SetSubGroupName(() => MiroLin.Web.SR.Management);
        }
        #endregion


        #region Групповые комментарии

        [DisplayEntityName(nameof(SR.Comments), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Modal)]
        public virtual ActionResult AddComments(TId[] ids, string message)
        {
            return Content(DoActionWithJsonStatus(() => {
                // A null id array gives the failed answer without calling a repository. An empty
                // array is still logged and passed on, and then fails if nothing was added.
                if (ids != null)
                {
                    // Example: ids {5, 7} and message ok give the log text comment "ok" to 2
                    // selected items.
                    Logger.LogCreateMessage("comment \"" + message + "\" to " + ids.Length.ToStringInvariant() + " selected items");
                    User currentUser = IocContainer.Get<IUserSession>().CurrentUser.Entity;
                    IReadOnlyCollection<CommentBase> res;

                    if (IsCommonComments())
                    {
                        res = CommentsRepo.AddComments(EntityType, ids.Select(id => id.ToString()), message, currentUser);
                    }
                    else
                    {
                        res = CommentsEntityRepo.AddComments(ids, message, currentUser);
                    }

                    
                    // At least one added comment is needed for success; an empty result gives the
                    // failed answer.
                    if (res.Count > 0)
                    {
                        // Comments are reloaded for every selected id, giving one model per entity
                        // with its count and latest comment.
                        var cmnts = GetCommentsForEnts(ids);

                        IEnumerable<MultipleCommentsModel<TId>> data = GetMultipleCommentsModel(cmnts);

                        return SerializeJson(new { status = "succeed", message = string.Empty, data });
                    }
                }

                return SerializeJson(new { status = "failed", message = SR.CommentsAddingFailedMsg });

            }), "application/json");
        }
        
        /// <summary>
        /// Обновление комментариев к сущностям
        /// </summary>
        [FRSecurity]
        public ActionResult UpdateMultipleComments(MultipleCommentDTO[] data, string message)
        {
            return Content(DoActionWithJsonStatus(() => {

                User currentUser = IocContainer.Get<IUserSession>().CurrentUser.Entity;

                IReadOnlyCollection<CommentBase> res;
                string resultMessage;
                if (IsCommonComments())
                {
                    // Only comment ids are used here; ToHashSet drops repeats, a DTO with no
                    // CommentId throws InvalidOperationException from Value, and a null array
                    // throws from Select.
                    res = CommentsRepo.UpdateMultipleComments(data.Select(c => c.CommentId.Value).ToHashSet(), message, currentUser, out resultMessage);
                }
                else
                {
                    res = CommentsEntityRepo.UpdateMultipleComments(data.Select(c => c.CommentId.Value).ToHashSet(), message, currentUser, out resultMessage);
                }
                

                // At least one updated comment is needed; otherwise the failed message is sent.
                if (res.Count > 0)
                {
                    Logger.LogUpdateMessage("comment for " + LocalizationHelper.GetEntityCaption(EntityType));
                    return SerializeJson(new { status = "succeed", message = resultMessage ?? "" });
                }

                return SerializeJson(new { status = "failed", message = SR.CommentsUpdatingFailedMsg });

            }), "application/json");
        }

        /// <summary>
        /// Удаление групповых комментариев
        /// </summary>
        [FRSecurity]
        [ActionTypeActivityLog(ActionType.Modal)]
        public ActionResult DeleteMultipleComments(MultipleCommentDTO[] data)
        {
            return Content(DoActionWithJsonStatus(() => {

                User currentUser = IocContainer.Get<IUserSession>().CurrentUser.Entity;
                
                IReadOnlyCollection<CommentBase> res;
                if (IsCommonComments())
                {
                    res = CommentsRepo.DeleteMultipleComments(data.Select(d => d.CommentId.Value).ToHashSet(), currentUser);
                }
                else
                {
                    res = CommentsEntityRepo.DeleteMultipleComments(data.Select(d => d.CommentId.Value).ToHashSet(), currentUser);
                }

                // Success only needs a non-null result, so an empty collection still reloads and
                // returns models.
                if (res != null)
                {
                    // The entity id strings from the DTOs are parsed back to TId with invariant
                    // culture; for an int TId, "42" becomes 42, and text that cannot be parsed
                    // throws.
                    TypeConverter idTpConverter = TypeDescriptor.GetConverter(typeof(TId));
                    TId[] ids = data.Select(c => (TId)idTpConverter.ConvertFromInvariantString(c.EntityId)).ToArray();

                    var cmnts = GetCommentsForEnts(ids);
                    IEnumerable<MultipleCommentsModel<TId>> models = GetMultipleCommentsModel(cmnts);
                    
                    Logger.LogDeleteMessage("comment for " + LocalizationHelper.GetEntityCaption(EntityType));

                    return SerializeJson(new { status = "succeed", message = "", data = models });
                }

                return SerializeJson(new { status = "failed", message = SR.CommentsDeletingFailedMsg });

            }), "application/json");
        }

        [FRSecurity]
        [ActionTypeActivityLog(ActionType.Modal)]
        [DisplayEntityName(nameof(SR.ClearAllComments), typeof(SR))]
        public ActionResult ClearAllComments(TId[] ids)
        {
            return Content(DoActionWithJsonStatus(() => {

                // Any exception from deleting or building the models is passed on to
                // DoActionWithJsonStatus, which handles it as for the other actions.
                try
                {
                    IReadOnlyDictionary<TId, IReadOnlyCollection<TCommentEntity>> cmnts;
                    if (IsCommonComments())
                    {
                        TypeConverter idTpConverter = TypeDescriptor.GetConverter(typeof(TId));
                        // The shared repository keys its result by id string, so each key is
                        // converted back to TId. Each collection is cast to the TCommentEntity
                        // collection type, which in this branch is EntityComment.
                        cmnts = CommentsRepo.DeleteAllComments(EntityType, ids.Select(i => i.ToString()))
                            .ToDictionary(kv => (TId)idTpConverter.ConvertFromInvariantString(kv.Key), kv => (IReadOnlyCollection<TCommentEntity>)kv.Value);
                    }
                    else
                    {
                        cmnts = CommentsEntityRepo.DeleteAllComments(ids);
                    }

                    // The models are built lazily and only enumerated inside SerializeJson, so
                    // mapping errors also arise inside the try block.
                    IEnumerable<MultipleCommentsModel<TId>> data = GetMultipleCommentsModel(cmnts);

                    return SerializeJson(new { status = "succeed", message = "", data });
                }
                catch (Exception)
                {
                    throw;
                }

            }), "application/json");
        }

        #endregion

        /// <summary>
        /// Returns the comments of one entity from the repository for the current mode; in common
        /// mode the list is cast to the TCommentEntity collection, which there is EntityComment.
        /// </summary>
        private IReadOnlyCollection<TCommentEntity> GetCommentsForEnt(TId id)
        {
            if (!IsCommonComments())
                return CommentsEntityRepo.GetComments(id);
            else
                return (IReadOnlyCollection<TCommentEntity>)CommentsRepo.GetComments(EntityType, id.ToString());
        }
        
        /// <summary>
        /// Gives comments grouped by entity id for either mode, always keyed by TId. In common
        /// mode, ToDictionary throws if two string keys convert to the same TId.
        /// </summary>
        private IReadOnlyDictionary<TId, IReadOnlyCollection<TCommentEntity>> GetCommentsForEnts(TId[] ids)
        {
            if (IsCommonComments())
            {
                TypeConverter idTpConverter = TypeDescriptor.GetConverter(typeof(TId));
                return CommentsRepo.GetCommentsForEntities(EntityType, ids.Select(i => i.ToString()))
                    .ToDictionary(kv => (TId)idTpConverter.ConvertFromInvariantString(kv.Key), kv => (IReadOnlyCollection<TCommentEntity>)kv.Value);
            }
            return CommentsEntityRepo.GetCommentsForEntities(ids);
        }
        
        /// <summary>
        /// Builds the model for one entity from the entity type's Guid, the id, the comments mapped
        /// to items and the URL prefix.
        /// </summary>
        private CommentsModel<TId> GetCommentsModel(TId id, IEnumerable<TCommentEntity> cmnts) => new CommentsModel<TId>(
                ClassesByIdRegistry.GetIdByTypeAsGuid(EntityType)
                , id 
                , cmnts.MapToCommentItems<TCommentEntity>().AsReadOnlyCollection()
                , GetUrlPrefix());

        private IEnumerable<MultipleCommentsModel<TId>> GetMultipleCommentsModel(IReadOnlyDictionary<TId, IReadOnlyCollection<TCommentEntity>> entsCmnts)
        {
            // Gives a lazy sequence with one model per dictionary entry, built each time it is
            // enumerated.
            return entsCmnts.Select(kv => GetMultipleCommentsModel(kv.Key, kv.Value));
        }

        private bool IsCommonComments()
        {
            // Compares exact types, not assignability, so a subclass of EntityComment uses the
            // entity-specific repository.
            return typeof(TCommentEntity) == typeof(EntityComment);
        }

        private MultipleCommentsModel<TId> GetMultipleCommentsModel(TId key, IEnumerable<TCommentEntity> cmnts)
        {
            // The model holds the comment count and the last comment in collection order; an empty
            // list gives a count of 0 and a null last comment.
            return new MultipleCommentsModel<TId>(
                ClassesByIdRegistry.GetIdByTypeAsGuid(EntityType)
                , key
                , cmnts.Count()
                , cmnts.LastOrDefault()?.MapToCommentItem<TCommentEntity>()
                , GetUrlPrefix());
        }

        private static string SerializeJson(object model)
        {
            // New settings are made on each call: enums are written by name and property names in
            // camel case, so Success becomes success, while the lowercase names of the anonymous
            // objects stay as they are.
            var settings = new JsonSerializerSettings
            {
                Converters = new List<JsonConverter> { new StringEnumConverter() },
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };
            return JSON.SerializeObject(model, settings);
        }
    }
}
