/*
 * Declares controller actions that create an entity from the default template or from a chosen
 * one.
 */
using System.Web.Mvc;



namespace BRADEREX.Cash.Web.Controllers
{
    public interface IEntityCreatedByTemplateController<in TId>
    {
        ActionResult CreateByDefaultTemplate();
        ActionResult CreateBySelectedTemplate(TId id);
    }
}
