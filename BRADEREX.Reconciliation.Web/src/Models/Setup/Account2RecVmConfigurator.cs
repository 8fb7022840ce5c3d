/*
 * Sets up the editor view model for Account2Rec: the Notes field, a GL account picker narrowed by
 * several filter rules, and a lock-state field whose visibility depends on a debug setting. The
 * base display setup runs first and these definitions are layered on top of it. One running
 * counter fixes the order of the visible fields.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
    public class Account2RecVmConfigurator : ExtenderVMConfigurator<Account2Rec, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The counter starts at 0, so Notes comes first, GlAccounts second and, in debug mode,
            // LockState third.
            int orderNr = 0;
            Define(e => e.Notes).SetPropertyOrder(orderNr).SetKendoEditor();

            PropertyPathInfo MasterAccountOwnertIdColumn = null;
            var glAccountsDefinition = Define(e => e.GlAccounts).SetPropertyOrder(++orderNr).SetReadOnly(false).SetDisplayName(SR.GlAccounts);
            // Each tuple is one filter rule, built from entity property paths on Account and
            // GlAccount2Rec, an optional operator string and two flags.
            // MasterAccountOwnertIdColumn is still null when these tuples are built, so every slot
            // that uses it holds null.
            var filters = new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>() {
                Tuple.Create(PropertyPathInfo.Create<Account,int>(e=>e.AccOwner.Id),PropertyPathInfo.Create<GlAccount2Rec,int>(e=>e.Master.AccOwner.Id), (string)null, (PropertyPathInfo)MasterAccountOwnertIdColumn, false, false), 
                Tuple.Create(MasterAccountOwnertIdColumn,PropertyPathInfo.Create<GlAccount2Rec,long>(e=>e.Account.Id),FilterOperator.Null.ToStringEnum(),MasterAccountOwnertIdColumn,false,true),
                Tuple.Create(PropertyPathInfo.Create<Account,long>(e=>e.Id),PropertyPathInfo.Create<GlAccount2Rec,long>(e=>e.Account.Master.Id),(string)null,(PropertyPathInfo)MasterAccountOwnertIdColumn,false,true),
            };
            glAccountsDefinition.SetPropertyFilteredBy(filters);

            // The setting is read each time this setup runs. When it is off, LockState is kept as
            // a hidden input instead of being removed from the model.
            if (IocContainer.Get<DebugElementsSetting>().Value)
                Define(e => e.LockState).SetPropertyOrder(++orderNr).SetDisplayName("Global lock state (!Debug only!)");
            else
                Define(e => e.LockState).SetHiddenInput();
        }
    }
}
