/*
 * Card model whose view configuration is its generic argument itself, shown with the shared card
 * form layout and default card; GetEntityTitle returns an empty string unless overridden.
 */
using MiroLin.BL;
using System;

namespace MiroLin.Web.Models.CardModel
{
    public class ConfiguredCardModel<TCardConfiguration> : DefaultCardModel, IConfiguredCardModel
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
            return typeof(TCardConfiguration);
        }

        public virtual string GetEntityTitle() => string.Empty;
    }
}
