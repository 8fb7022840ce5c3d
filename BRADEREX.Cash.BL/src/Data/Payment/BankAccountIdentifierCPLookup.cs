/*
 * Binds the account lookup to BankAccountIdentifierCP and CounterPartyAccount, and adds one
 * generated field that exposes the currency of the transfer's AccToCr account on export.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.ExportImport;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Payment
{
    #region BankAccountIdentifierCPLookup

    /// <summary>
    /// The mapping lookup class of accounts.
    /// </summary>
    /// 
    [DisplayEntityName("BankAccountIdentifierCPLookup", typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class BankAccountIdentifierCPLookup : BankAccountIdentifierBaseLookup<BankAccountIdentifierCP, CounterPartyAccount>
    {
        public override IReadOnlyList<LookupGeneratedField> GeneratedFields
        {
            get
            {
                // The array is built on first read, cached in _fieldsGenerated and reused
                // afterwards. Its single field follows AccToCr.Master.Currency.Id from
                // PaymentTransferParticipants, is labelled "LOOKUP_GENERATED_FIELD==" plus this
                // lookup's Name, and is exported but never imported.
                return _fieldsGenerated ??
                       (_fieldsGenerated = new[] { new LookupGeneratedField(
                       new PropertyPathInfo((Expression<Func<PaymentTransferParticipants, string>>)
                                            (e => e.AccToCr.Master.Currency.Id), "LOOKUP_GENERATED_FIELD==" + Name),
                                                Export: true, Import: false)});
            }
        }
    }

    #endregion
}
