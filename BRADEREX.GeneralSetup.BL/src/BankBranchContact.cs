/*
 * Configures which nested contact data of a BankBranchContact take part in export and import, and
 * declares its UDF validator with a long key. The constructor registers two parallel sets of
 * paths, one for Contact.Phones and one for Contact.NetAddresses, each built the same way.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;
using NHibernate.Linq;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.UDF;
using NHibernate.Validator.Cfg;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.FullText;
using MiroLin.BL.Modularity;
using MiroLin.BL.EntityUsage;
using NHibernate.Envers;
using BRADEREX.GeneralSetup.BL.Modularity;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.Validation;
using NHibernate.Criterion;

namespace BRADEREX.GeneralSetup.BL
{
    #region Validation
    public class BankBranchContactUDFValidator : EntityUDFValidator<BankBranchContactUDF, BankBranchContact, long>
    { }
    #endregion

    #region ExportImport

    public class BankBranchContactExportImportFields : ExportImportFieldsConfig<BankBranchContact>
    {
        public BankBranchContactExportImportFields()
        {
            this.Include(e => e.Contact.Phones, ImpExpPropExcuded.Imp);
            // Each collection is included together with its Type reference.
            // PropertyPathInfo.Create builds the two-step path from the BankBranchContact to a
            // property of one element. The Type.Code step is then marked NotRequired rather than
            // included.
            this.Include(PropertyPathInfo.Create<BankBranchContact, long, ContactPhoneBBC, long>(e => e.Contact.Phones, c => c.Type), ImpExpPropExcuded.Imp);
            this.NotRequired(PropertyPathInfo.Create<BankBranchContact, long, ContactPhoneBBC, long>(e => e.Contact.Phones, c => c.Type.Code));

            this.Include(e => e.Contact.NetAddresses, ImpExpPropExcuded.Imp);
            this.Include(PropertyPathInfo.Create<BankBranchContact, long, NetAddressBBC, long>(e => e.Contact.NetAddresses, c => c.Type), ImpExpPropExcuded.Imp);
            this.NotRequired(PropertyPathInfo.Create<BankBranchContact, long, NetAddressBBC, long>(e => e.Contact.NetAddresses, c => c.Type.Code));
        }
    }

    #endregion ExportImport
}
