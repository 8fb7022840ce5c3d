/*
 * Saves an entity, together with its extenders, as a template of type TEntityTemplate, either
 * overwriting the template with a given code or creating a new one. Both repositories and the
 * current user are resolved from the IoC container. The entity may first be reloaded from storage.
 * A template card is then loaded or created, filled from the entity, stamped with its code,
 * description, default flag and owner, and written through the template repository.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;
using MiroLin.Tech.BL.EntityTemplates;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Controllers
{
    public static class EntityCreatedByTemplateControllerHelper
    {
        public static void SaveAsTemplate<TEntity, TId, TEntityTemplate, TTId>(EntityWithExtenders<TEntity, TId> entity, string templateCode, string templateDescription, bool isPublic, bool isDefault, bool isOverwriteExistingTemplate, bool isReadOnly)
            where TEntity : class, IEntity<TId>
            where TId : IEquatable<TId>
            where TEntityTemplate : class, IEntityTemplate<TEntity, TId>, IEntity<TTId>
            where TTId : IEquatable<TTId>
        {
            if (entity == null) { throw new ArgumentNullException("entity"); }
            var templateRepository = IocContainer.Get<IRepository<TEntityTemplate, TTId>>();

            //Если недоступно изменение твердых значений, то перзагружаем сущность с экстендерами.
            if (isReadOnly)
            {
                // In read-only mode, the values passed in are replaced by the stored entity with
                // the same id, loaded with cascaded details and first-level relations.
                entity = IocContainer.Get<IRepository<TEntity, TId>>().GetWithExtenders(entity.Entity.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            }

            // Если заменяем существующий шаблон и при этом не был задан код, то перейдем к созданию нового шаблона
            EntityWithExtenders<TEntityTemplate, TTId> templateCardContent = null;
            if (isOverwriteExistingTemplate)
            {
                var existingTemplate = templateRepository.Queryable
                    .FirstOrDefault(t => t.Code == templateCode);
                // When no template has this code, default(TTId) (0 for an int key) is used as the
                // id. A new template is created below only if that lookup returns null.
                var templateId = existingTemplate != null ? ((IEntity<TTId>)existingTemplate).Id : default(TTId);
                templateCardContent = templateRepository.GetWithExtenders(templateId, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            }
            if (templateCardContent == null)
            {
                templateCardContent = templateRepository.CreateNewTemplateWithAllExtenders(false);
            }

            // Code, description, default flag and owner are assigned after this call, so they take
            // precedence over any values it writes to those fields.
            EntityTemplateHelper.GetTemplateFromEntityWithExtenders<TEntityTemplate, TEntity, TId>(entity, templateCardContent);
            var entityTemplate = templateCardContent.Entity;
            entityTemplate.Code = templateCode;
            entityTemplate.Description = templateDescription;
            entityTemplate.IsDefault = isDefault;
            // A public template has no user, while a private one is bound to the current session's
            // user.
            entityTemplate.TemplateUser = isPublic ? null : IocContainer.Get<IUserSession>().CurrentUser.Entity;

            // The same Update call saves both newly created and overwritten templates.
            templateRepository.Update(templateCardContent);
        }
    }
}
