/*
 * Declares the three lookups every card model supplies: layout name, card view name and the type
 * that configures the view model. SimpleCardModel answers with the shared card form layout, the
 * default card and its own type argument.
 */
using MiroLin.BL;
using System;

namespace MiroLin.Web.Models.CardModel
{
    public abstract class DefaultCardModel
    {
        public abstract string GetLayoutName();
        public abstract string GetCardName();

        /// <summary>
        /// Возвращает тип определяющий конфигурацию веб-модели представления.
        /// </summary>
        public abstract Type GetViewConfiguration();
    }

    public class SimpleCardModel<TEntity> : DefaultCardModel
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
            return typeof(TEntity);
        }
    }
}
