namespace RALRENEX.Web.Controllers
{
    using System;
    using System.Linq.Expressions;
    using MiroLin.BL;
    using MiroLin.Tools;
    using MiroLin.Web.ViewModelConfiguration.Metadata;

    /// <summary>
    /// The DI cards' script helper: the id of a card field as its editor renders it, for any entity (as the edit
    /// controllers' own helper gives it for their view model).
    /// </summary>
    public class TransactionControllerHelper : ITransactionControllerHelper
    {
        /// <summary>
        /// The optional posting dialog's body: the maturity period (maturityFrom, maturityTo) whose cash flows
        /// PostCashFlowsSingle/FromGrid post, after the explanation when withMessage.
        /// </summary>
        public static string GetOptionalPostingDialogMsg(bool withMessage) =>
            (withMessage ? $"<p>{RALRENEX.Web.SR.OptionalFlowsGenerationMsg}</p>" : string.Empty) +
            $"<table><tr><td><span class=\"dialog-label\">{RALRENEX.Web.SR.MaturityDatesFrom}</span></td><td><input type=\"date\" id=\"maturityFrom\" name=\"maturityFrom\"></td></tr>" +
            $"<tr><td><span class=\"dialog-label\">{RALRENEX.Web.SR.MaturityDatesTo}</span></td><td><input type=\"date\" id=\"maturityTo\" name=\"maturityTo\"></td></tr></table>";

        public string HtmlIdSelector<T>(Expression<Func<T, object>> exp, string wildCardSelector = "", string elementType = "")
            where T : class, IEntity
        {
            var selector = PooledStringBuilder.Get(512);
            if (!string.IsNullOrEmpty(wildCardSelector))
                selector.Append(elementType).Append("[id").Append(wildCardSelector).Append("='");
            else
                selector.Append('#');

            var property = PropertyPathInfo.New(exp);
            selector.Append(BasePropertyHelper.GetEntityNameOfEntityWithExtenders()).Append('_').Append(property.PropertyPathFromRoot.Replace('.', '_'));
            if (property.PropertyType.IsSingleSelectLookup())
                selector.Append("_SSL_Id");
            if (!string.IsNullOrEmpty(wildCardSelector))
                selector.Append("']");

            return PooledStringBuilder.GetStringAndRelease(selector);
        }
    }
}
