/*
 * Declares the script-writing steps that an edit controller calls one after another on a single
 * StringBuilder to build the client config of the condition-pair editor, on top of the usual edit
 * helper members.
 */
using System;
using System.Text;
using MiroLin.BL;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>Edit helper of the policy cards (security and X-Eye policies): writes the scripts of their condition editor.</summary>
    public interface IPolicyControllerHelper<TEntity, TVMEntity, TId> : IBaseEditControllerHelper<TEntity, TVMEntity, TId>
        where TEntity : class, IEntity<TId>, new() where TVMEntity : Entity<TId>, new() where TId : IEquatable<TId>
    {
        /// <summary>
        /// SecurityPolicyController calls this before it writes the opening of
        /// window.condsPairsConfig, so this text lands outside the object literal.
        /// </summary>
        void AddCondsLocale(StringBuilder sb);
        void AddAdvancedConditionTypes(StringBuilder sb);
        void AddCheckTypes<TCheckType>(StringBuilder sb) where TCheckType : struct, Enum;
        void AddCheckTypeHints<TCheckType>(StringBuilder sb) where TCheckType : struct, Enum;
        void AddApplicabilityHint(StringBuilder sb);
        void AddAvailabilityHint(StringBuilder sb);
        void AddCondsModalUrl(StringBuilder sb, string setupCondsModalAct);
    }
}
