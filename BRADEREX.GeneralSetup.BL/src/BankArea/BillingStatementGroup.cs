/*
 * Defines a versioned billing-statement group entity linked to a parent IncomingFile. It holds
 * report and group identifiers, sender and receiver names, postal addresses and identifications, a
 * source type and an import log, and implements IFileStatementBase and IModificationTimeStamps.
 * BillingStatementGroupRights names its permission node with the localized
 * SR.BillingStatementGroup text. BillingStatementGroupRightDef ties together the entity, the long
 * key, the extended repository and that rights class through its generic arguments alone.
 */
using AutoMapper;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("BillingStatementGroup", typeof(SR))]
    [ClassId("3B013F9E-6DA2-408C-B4ED-6086E22E1BB7")]
    [EntityCategory(typeof(BankAreaCategoryStp), EntityUsage.AllPossible, false, 100)]
    public class BillingStatementGroup : MiroLin.BL.EntityVersioned<long>, IFileStatementBase, IModificationTimeStamps
    {


        /// <summary>
        /// BillingStatementGroupProfile ignores this reference, so the link to the file has to be
        /// set separately after mapping.
        /// </summary>
        public virtual IncomingFile ParentFile { get; set; }

        public virtual string ReportIdentification { get; set; }

        public virtual string GroupIdentification { get; set; }

        public virtual string SenderName { get; set; }

        public virtual string SenderLegalName { get; set; }

        public virtual string SenderPostalAddressType { get; set; }

        public virtual string SenderPostalAddressStreetName { get; set; }

        public virtual string SenderPostalAddressPostCode { get; set; }

        public virtual string SenderPostalAddressTownName { get; set; }

        public virtual string SenderPostalAddressCntrSubDiv { get; set; }

        public virtual string SenderPostalAddressCountry { get; set; }

        public virtual string SenderPostalAddressLine { get; set; }

        public virtual string SenderIdentification { get; set; }

        public virtual string ReceiverName { get; set; }

        public virtual string ReceiverLegalName { get; set; }

        public virtual string ReceiverPostalAddressType { get; set; }

        /// <summary>
        /// This name, ReceiverPostalAddressCntSubDv and SenderPostalAddressCntrSubDiv are shortened
        /// forms that differ from the DTS source names, so the profile maps those three explicitly.
        /// </summary>
        public virtual string ReceiverPostalAddressStrName { get; set; }

        public virtual string ReceiverPostalAddressPostCode { get; set; }

        public virtual string ReceiverPostalAddressTownName { get; set; }

        public virtual string ReceiverPostalAddressCntSubDv { get; set; }
        public virtual string ReceiverPostalAddressCountry { get; set; }

        public virtual string ReceiverPostalAddressLine { get; set; }

        public virtual string ReceiverIdentification { get; set; }

        public virtual string SourceType { get; set; }

        /// <summary>
        /// BillingStatementGroupNhibMap sets this column's length to 8000, and the profile also
        /// ignores it.
        /// </summary>
        public virtual string ImportLog { get; set; }

        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }
    }

    [ClassId("5C4B3A16-918F-40DF-BDC2-7DD68F3D9DED")]
    public class BillingStatementGroupRights : CrudRights<BillingStatementGroup>
    {
        public override string NodeName
        {
            get { return SR.BillingStatementGroup; }
        }
    }


    [ClassId("61219914-AD40-4691-996E-AF0BBE19E51A")]
    public class BillingStatementGroupRightDef : RepositoryFunctionalRightDef<BillingStatementGroup, long, IRepositoryExtended<BillingStatementGroup, long>, BillingStatementGroupRights>
    {
    }
}
