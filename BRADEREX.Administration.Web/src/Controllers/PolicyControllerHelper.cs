/*
 * Writes client-side script for editing policy conditions into a caller-supplied StringBuilder.
 * AddCondsLocale writes one complete statement that assigns localized strings to
 * window.locale.cnds. The other methods append single properties or enum objects that belong
 * inside an object literal the caller has already opened. Each of those ends with a comma except
 * AddCondsModalUrl, so the caller must call it last or add its own separator before closing the
 * literal.
 */
using FastEnumUtility;
using FluentSecurity;
using MiroLin.Tools;
using System.Text;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.WindsorTools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using MiroLin.Tech.BL.Condition;

namespace BRADEREX.Administration.Web.Controllers
{
    public class PolicyControllerHelper<TEntity, TVMEntity, TId> :
        BaseEditControllerHelper<TEntity, TVMEntity, TId>, IPolicyControllerHelper<TEntity, TVMEntity, TId> where TEntity : class, IEntity<TId>, new() where TVMEntity : Entity<TId>, new() where TId : IEquatable<TId>
    {
        /// <summary>
        /// The helper keeps no state of its own; the constructor only passes the lazily resolved
        /// services to the base helper.
        /// </summary>
        public PolicyControllerHelper(Lazy<ISessionHelper> sessionHelper,
            Lazy<IMvcSessionStorage> mvcSessionStorage, Lazy<IRepository<TEntity, TId>> repository,
            Lazy<IViewRepository<TVMEntity, TId>> viewRepository) : base(sessionHelper, mvcSessionStorage, repository,
            viewRepository)
        {
        }

        public void AddCondsLocale(StringBuilder sb)
        {
            // Properties are joined by commas, and the last one is followed by '}' and ';'
            // instead. A property added at the end must therefore take the comma and leave the
            // closing characters after it. Most texts are fetched from the resource set by key
            // name rather than through typed SR members.
            sb.Append("window.locale.cnds = {")
            .AddJsProperty("conditions", SR.Conditions).Append(',')
            .AddJsProperty("showDetails", SR.ShowDetails).Append(',')
            .AddJsProperty("applyTo", SR.Keys_SR.GetString("ApplyTo")).Append(',')
            .AddJsProperty("applyToLink", SR.Keys_SR.GetString("ApplyToLink")).Append(',')
            .AddJsProperty("rmvLnkTo", SR.Keys_SR.GetString("RemoveLinkTo")).Append(',')
            .AddJsProperty("linkedToCondsOf", SR.Keys_SR.GetString("LinkedToCondsOf")).Append(',')
            .AddJsProperty("refByCondsOfFolRights", SR.Keys_SR.GetString("RefByCondsOfFolRights")).Append(',')
            .AddJsProperty("rightIsAlrdLinkedTo", SR.Keys_SR.GetString("RightIsAlrdLinkedTo")).Append(',')
            .AddJsProperty("rightIsRefByRights", SR.Keys_SR.GetString("RightIsRefByRights")).Append(',')
            .AddJsProperty("rightNotSupportCkTps", SR.Keys_SR.GetString("RightNotSupportCkTps")).Append(',')
            .AddJsProperty("cannotApplyCndsMsg", SR.CannotApplyCondsMsg).Append(',')
            .AddJsProperty("lnkdRghtNotSupportCkTps", SR.Keys_SR.GetString("LinkedRightNotSupportCkTps")).Append(',')
            .AddJsProperty("initVsModCondOnlyBothCkTp", SR.Keys_SR.GetString("initVsModCondOnlyBothCkTp")).Append('}').Append(';');

        }

        public void AddAdvancedConditionTypes(StringBuilder sb)
        {
            // The trailing comma assumes another property follows inside the same literal.
            sb.AddEnumJsObject<EntityConditionAdvancedType>(objectName: "advancedCondsTypes", useEnumNames: false).Append(',');
        }

        public void AddCheckTypes<TCheckType>(StringBuilder sb) where TCheckType : struct, Enum
        {
            sb.AddEnumJsObject<TCheckType>(objectName: "checkTypes", useEnumNames: false).Append(',');
        }

        public void AddCheckTypeHints<TCheckType>(StringBuilder sb) where TCheckType : struct, Enum
        {
            // For each enum entry, the callback writes an object holding a numeric value and a
            // hint. The same key is parsed back to the enum member to read its FieldHintAttribute.
            // A member without that attribute gets a null hint through the null-conditional call.
            sb.AddEnumArrayValues("checkTypesHints", typeof(TCheckType),
                kvp =>
                {
                    sb.AddJsProperty("value", kvp.Key, typeof(int))
                        .Append(',')
                        .AddJsProperty("hint", FastEnum.Parse<TCheckType>(kvp.Key).GetAttribute<FieldHintAttribute, TCheckType>()?.GetLocalizedMessage());
                }).Append(',');
        }

        public void AddApplicabilityHint(StringBuilder sb)
        {
            // Only the exact Environment.NewLine sequence is turned into <br/>, so the hint keeps
            // its line breaks when shown as HTML. Other newline forms in the resource text are
            // left unchanged.
            sb.AddJsProperty("applicabilityHint", SR.Policy_ApplicabilityHint.Replace(Environment.NewLine, "<br/>")).Append(',');
        }

        public void AddAvailabilityHint(StringBuilder sb)
        {
            // Uses the same newline-to-<br/> conversion as the applicability hint, so both hints
            // render alike.
            sb.AddJsProperty("availabilityHint", SR.Policy_AvailabilityHint.Replace(Environment.NewLine, "<br/>")).Append(',');
        }

        public void AddCondsModalUrl(StringBuilder sb, string setupCondsModalAct)
        {
            // Unlike the other property writers, this one adds no trailing comma, so it must be
            // the last entry before the literal is closed.
            sb.AddJsProperty("setupCondsModalUrl", setupCondsModalAct);
        }
    }
}
