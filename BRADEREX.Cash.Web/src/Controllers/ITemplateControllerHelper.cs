/*
 * Defines building a new view model from a template by id and, in the derived contract, from the
 * default template, listing templates per action, and saving an entity as a template.
 */
using MiroLin.BL;
using MiroLin.Web.Models;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Controllers
{
    public interface ITemplateControllerHelperBase<TEntityVM>
        where TEntityVM : class, IEntity<long>
    {
        /// <summary>
        /// Template ids are int here, while the entities produced are keyed by long.
        /// </summary>
        EntityWithExtenders<TEntityVM, long> GetNewByTemplate(int id);
    }

    public interface ITemplateControllerHelper<TEntity, TEntityVM> : ITemplateControllerHelperBase<TEntityVM>
        where TEntity : class, IEntity<long>
        where TEntityVM : class, TEntity
    {
        EntityWithExtenders<TEntityVM, long> GetNewByDefaultTemplate();

        List<TemplateList> GetTemplatesModelList(string actionName);

        void SaveAsTemplate(EntityWithExtenders<TEntity, long> entity, string templateCode, string templateDescription, bool isPublic, bool isDefault, bool isOverwriteExistingTemplate, bool isReadOnly);
    }
}
