/*
 * Builds link strings for an entity type's detail view, list task or named action.
 */
using System;

namespace MiroLin.BL
{
    public interface IEntityLinksHelper
    {
        string GetDetailLink(Type entityType);
        string GetListTaskLink(string entityTypeName, string urlPrefix);
        string GetLink(string entityTypeName, string urlPrefix, string actionName);
    }
}
