/*
 * Card model for an entity keyed by TId, using the shared card form layout and default card; its
 * view configuration is the EntityWithExtenders wrapper around that entity.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Web.Models.CardModel
{
    public class DefaultCardModel<TEntity, TId> : DefaultCardModel where TEntity : Entity<TId>, new() where TId : IEquatable<TId>
    {

        public override string GetLayoutName()
        {
            return "_CardFormLayout";
        }

        public override string GetCardName()
        {
            return "DefaultCard";
        }

        public override Type GetViewConfiguration()
        {
            return typeof(EntityWithExtenders<TEntity, TId>);
        }
    }
}
