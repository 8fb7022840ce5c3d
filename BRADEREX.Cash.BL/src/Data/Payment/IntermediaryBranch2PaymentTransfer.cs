/*
 * Stores intermediary bank details for one payment transfer as an extender row, along with its
 * rights definition, NHibernate mapping, validator and tree comparer. The mapping writes these
 * rows to table INTBNK2PAY and caps the BIC column at 12 characters. The validator registers one
 * instance-level rule with two branches, chosen by whether the BIC has any non-whitespace text.
 * With no BIC it requires every branch and address field; with a BIC it checks only the BIC's
 * length. The comparer lists all seven properties in one group that comes before the other
 * properties.
 */
using System;
using System.Text.RegularExpressions;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Intermediary bank details attached to a payment transfer: either a BIC or a full branch name
    /// and address.
    /// </summary>
    [DisplayResource(typeof(SR), typeof(SR))]
    [DisplayEntityName("IntermediaryBranch2PaymentTransfer", typeof(SR))]
    [EntityCategory(typeof(MainDataCategoryCash), EntityUsage.None, false, 100)]
    [ClassId("B02ED9B0-B98C-4B6D-84F6-54A50C7264EC")]
    public class IntermediaryBranch2PaymentTransfer : EntityExtender<PaymentTransfer, long>, IPaymentTransferIntermediaryBranch
    {
        /// <summary>
        /// Either this BIC alone, or all six fields below it together, must be filled for the
        /// validator to accept the entity.
        /// </summary>
        public virtual string IntrmBnkBIC { get; set; }
        public virtual string IntrmBnkBranchName { get; set; }
        public virtual string IntrmBnkZIP { get; set; }
        public virtual Country IntrmBnkCountry { get; set; }
        public virtual string IntrmBnkCity { get; set; }
        public virtual string IntrmBnkAddr1 { get; set; }
        public virtual string IntrmBnkAddr2 { get; set; }
    }

    /// <summary>
    /// Uses PaymentTransferRights as its rights type argument.
    /// </summary>
    public class IntermediaryBranch2PaymentTransferRightDef : RepositoryFunctionalRightDef<IntermediaryBranch2PaymentTransfer, long, MiroLin.Tech.BL.IRepositoryExtended<IntermediaryBranch2PaymentTransfer, long>, PaymentTransferRights>
    {
    }

    public class IntermediaryBranch2PaymentTransferNhibMap : EntityExtenderNhibMap<IntermediaryBranch2PaymentTransfer, PaymentTransfer, long>
    {
        public IntermediaryBranch2PaymentTransferNhibMap()
        {
            // The table name goes through MappingConvention rather than a plain Table call.
            MappingConvention.TableName(this, "INTBNK2PAY");
            

            // Column length 12 matches the longest BIC form the validator accepts.
            Property(x => x.IntrmBnkBIC, opt =>
            {
                opt.Length(12);
            });
        }
    }

    public class IntermediaryBranch2PaymentTransferValidator : ValidationDefEx<IntermediaryBranch2PaymentTransfer>
    {

        /// <summary>
        /// All checks live in a single ValidateInstance rule, so they see the whole entity at once.
        /// </summary>
        public IntermediaryBranch2PaymentTransferValidator()
        {
            ValidateInstance.By((ent, validationContext) =>
            {
                // The two blocks below test exact opposite conditions on the BIC, so exactly one
                // of them runs for each entity.
                bool isValid = true;

                // Without a BIC, every branch and address field plus the country becomes
                // mandatory.
                if (String.IsNullOrWhiteSpace(ent.IntrmBnkBIC))
                {
                    // These fields use IsNullOrEmpty, so a value of only spaces counts as filled.
                    // Example: with the BIC null, all fields set and IntrmBnkAddr2 null, all seven
                    // messages are added and the rule returns false.
                    if (String.IsNullOrEmpty(ent.IntrmBnkBranchName) ||
                        String.IsNullOrEmpty(ent.IntrmBnkZIP) ||
                        String.IsNullOrEmpty(ent.IntrmBnkCity) ||
                        String.IsNullOrEmpty(ent.IntrmBnkAddr1) ||
                        String.IsNullOrEmpty(ent.IntrmBnkAddr2)||
                        ent.IntrmBnkCountry == null)
                    {
                        // The same message is attached to every field so each input is flagged,
                        // not only the first empty one.
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR
                                .ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty, x => x.IntrmBnkBIC);
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR
                                .ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty, x => x.IntrmBnkBranchName);
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR
                                .ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty, x => x.IntrmBnkZIP);
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR
                                .ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty, x => x.IntrmBnkCountry.Id);
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR
                                .ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty, x => x.IntrmBnkCity);
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR
                                .ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty, x => x.IntrmBnkAddr1);
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR
                                .ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty, x => x.IntrmBnkAddr2);
                        // Set only after all seven messages are recorded; the messages, not this
                        // flag, show the user which fields to fill.
                        isValid = false;
                    }
                }

                // Uses IsNullOrWhiteSpace, like the check above, so a BIC of only spaces is
                // handled by the mandatory-address check.
                if (!String.IsNullOrWhiteSpace(ent.IntrmBnkBIC))
                {
                    // Accepts exactly 8, 11 or 12 non-whitespace characters; \S already covers the
                    // letter and digit classes.
                    var match = Regex.Match(ent.IntrmBnkBIC, @"^([a-zA-Z0-9\S]{12})$|^([a-zA-Z0-9\S]{11})$|^([a-zA-Z0-9\S]{8})$");
                    // Examples: "ABCDEFGH" (8) and "ABCDEFGH123" (11) match. "ABCDEFGH12" (10)
                    // fails, and so does "ABCD EFGH" (9), because a space is not \S.
                    if (!match.Success)
                    {
                        isValid = false;
                        // Only the BIC field gets this message, since the address fields play no
                        // part when a BIC is given.
                        validationContext
                            .AddInvalid<IPaymentTransferIntermediaryBranch, string>(SR.ErrBicIdentifierHasWrongLength, x => x.IntrmBnkBIC);
                    }
                        
                }
                

                // Returns false if either block added an error. The messages are already in
                // validationContext by this point.
                return isValid;
            });
        }
    }

    /// <summary>
    /// Orders intermediary-branch properties in their own group ahead of the other entity
    /// properties when comparing trees.
    /// </summary>
    public class IntermediaryBranch2PaymentTransferTreeComparer : EntityTreeComparer<IntermediaryBranch2PaymentTransfer>
    {
        /// <summary>
        /// The group is built and registered before base.Init is called.
        /// </summary>
        protected override void Init()
        {
            // Properties are added in the order they should appear within the group.
            var sameType = new EntityTreeSortGroup<IntermediaryBranch2PaymentTransfer>();
            sameType.AddProperty(e => e.IntrmBnkBIC);
            sameType.AddProperty(e => e.IntrmBnkBranchName);
            sameType.AddProperty(e => e.IntrmBnkZIP);
            sameType.AddProperty(e => e.IntrmBnkCountry);
            sameType.AddProperty(e => e.IntrmBnkCity);
            sameType.AddProperty(e => e.IntrmBnkAddr1);
            sameType.AddProperty(e => e.IntrmBnkAddr2);
            // Places this group ahead of all properties not listed in it.
            AddBeforeOtherGroup(sameType);
            base.Init();
        }
    }
}
