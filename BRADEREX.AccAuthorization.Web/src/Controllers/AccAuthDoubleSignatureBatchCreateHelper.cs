/*
 * Turns one double-signature batch request into individual authorization records, one for each
 * combination of account, delegatee and operation type. Records for the first signature are built
 * first, then records for the second signature are appended, each pass using either explicit
 * delegatee lists or employee groups depending on the request's delegatee mode. Every record
 * copies the shared dates, notes, document, pack code and delegators from the request and starts
 * in Submitted status. The combined list is passed to the inherited GetBatch, and its result is
 * what the caller receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// Specializes the shared batch-creation helper for the double-signature entity. The only logic
    /// it adds is the record expansion in BatchCreate.
    /// </summary>
    public class AccAuthDoubleSignatureBatchCreateHelper : BaseAccAuthSignatureBatchCreateHelper<AccAuthBatchDoubleSignature>
    {
        /// <summary>
        /// Forwards all three lazily resolved repositories to the base class unchanged. This type
        /// keeps no state of its own.
        /// </summary>
        public AccAuthDoubleSignatureBatchCreateHelper(Lazy<BL.Delegation.IAccAuthRepository> accAuthRepository, Lazy<IRepository<AccAuthBatchDoubleSignature, long>> accAuthBatchCreaorRepository, Lazy<IRepository<BL.Setup.BatchCreationTemplate, long>> batchCreationTemplateRepository) : base(accAuthRepository, accAuthBatchCreaorRepository, batchCreationTemplateRepository)
        {
        }

        /// <summary>
        /// The record count is a product of list sizes. For example, 2 accounts, 3 first-signature
        /// delegatees and 2 types give 12 records, and 2 second-signature delegatees add 8 more,
        /// for 20 in total.
        /// </summary>
        public override BL.Delegation.AccAuthBatchResult BatchCreate(EntityWithExtenders<AccAuthBatchDoubleSignature, long> entity)
        {
            if (entity == null)
            {
                // Rejects a missing wrapper up front so that the later entity.Entity access cannot
                // fail with a less clear error.
                throw new ArgumentNullException(nameof(entity));
            }

            // Receives both signature passes in order, so first-signature records come before
            // second-signature records.
            var accauths = new List<BL.Delegation.AccAuth>();
            var ent = entity.Entity;
            // Without accounts no combination exists, so GetBatch receives an empty list.
            if (ent.Accounts != null)
            {
                // Only the Delegatee mode reads the explicit delegatee lists. Any other mode falls
                // through to the employee-group branch.
                if (ent.DelegateeMode == BatchDelegateeMode.Delegatee)
                {
                    if (ent.DelegateesFirstSingature != null)
                    {
                        // Each account is paired with each first-signature delegatee and then with
                        // each operation type. A type's own Signature takes precedence, and
                        // FirstSignatureType is used only when that value is null. CreationDate is
                        // read from DateTimeHelper.UtcNow separately for every record.
                        accauths.AddRange(ent.Accounts.SelectMany(account => ent.DelegateesFirstSingature,
                                (account, delegatee) => new { account, delegatee })
                            .SelectMany(c => ent.Types,
                                (c, operationType) => new BL.Delegation.AccAuth()
                                {
                                    PackCode = ent.PackCode,
                                    Account = c.account,
                                    CreationDate = DateTimeHelper.UtcNow,
                                    Delegatee = c.delegatee,
                                    Signature = operationType.Signature ?? ent.FirstSignatureType,
                                    Delegators = ent.Delegators,
                                    StartDate = ent.StartDate,
                                    LimitMax = operationType.LimitMax,
                                    LimitMin = operationType.LimitMin,
                                    Period = operationType.Period,
                                    Status = BL.Delegation.AccAuthStatus.Submitted,
                                    Notes = ent.Notes,
                                    Document = ent.Document,
                                    EndDate = ent.EndDate,
                                    OperationType = operationType.OperationType,
                                    Currency = operationType.Currency
                                }).ToList());
                    }
                }
                else if (ent.DelegateeFirstSignGroup != null)
                {
                    // In group mode the expansion is groups × accounts × types × that group's
                    // employees. For example, one group of 3 employees with 2 accounts and 1 type
                    // yields 6 records. EmpGroup stores the originating group on each record.
                    accauths.AddRange(ent.DelegateeFirstSignGroup.SelectMany(grp => ent.Accounts,
                            (grp, account) => new { grp, account }).SelectMany(c => ent.Types,
                            (c, operationType) => new { c, operationType })
                        .SelectMany(c => c.c.grp.Employees,
                            (c, delegatee) => new BL.Delegation.AccAuth
                            {
                                EmpGroup = c.c.grp,
                                PackCode = ent.PackCode,
                                Account = c.c.account,
                                CreationDate = DateTimeHelper.UtcNow,
                                Delegatee = delegatee,
                                Signature = c.operationType.Signature ?? ent.FirstSignatureType,
                                Delegators = ent.Delegators,
                                StartDate = ent.StartDate,
                                LimitMax = c.operationType.LimitMax,
                                LimitMin = c.operationType.LimitMin,
                                Period = c.operationType.Period,
                                Status = BL.Delegation.AccAuthStatus.Submitted,
                                Notes = ent.Notes,
                                Document = ent.Document,
                                EndDate = ent.EndDate,
                                OperationType = c.operationType.OperationType,
                                Currency = c.operationType.Currency
                            }).ToList());
                }

                // The mode is checked again so that the second pass can choose between lists and
                // groups independently of the first pass's null checks.
                if (ent.DelegateeMode == BatchDelegateeMode.Delegatee)
                {
                    if (ent.DelegateesSecondSignature != null)
                    {
                        // Mirrors the first-signature list expansion, except that a null per-type
                        // Signature falls back to SecondSignatureType.
                        accauths.AddRange(ent.Accounts.SelectMany(account => ent.DelegateesSecondSignature,
                                (account, delegatee) => new { account, delegatee })
                            .SelectMany(c => ent.Types,
                                (c, operationType) => new BL.Delegation.AccAuth()
                                {
                                    PackCode = ent.PackCode,
                                    Account = c.account,
                                    CreationDate = DateTimeHelper.UtcNow,
                                    Delegatee = c.delegatee,
                                    Signature = operationType.Signature ?? ent.SecondSignatureType,
                                    Delegators = ent.Delegators,
                                    StartDate = ent.StartDate,
                                    LimitMax = operationType.LimitMax,
                                    LimitMin = operationType.LimitMin,
                                    Period = operationType.Period,
                                    Status = BL.Delegation.AccAuthStatus.Submitted,
                                    Notes = ent.Notes,
                                    Document = ent.Document,
                                    EndDate = ent.EndDate,
                                    OperationType = operationType.OperationType,
                                    Currency = operationType.Currency
                                }).ToList());
                    }
                }
                else if (ent.DelegateeSecondSignGroup != null)
                {
                    // Mirrors the first-signature group expansion, using the second-signature
                    // groups and the SecondSignatureType fallback.
                    accauths.AddRange(ent.DelegateeSecondSignGroup.SelectMany(grp => ent.Accounts,
                            (grp, account) => new { grp, account }).SelectMany(c => ent.Types,
                            (c, operationType) => new { c, operationType })
                        .SelectMany(c => c.c.grp.Employees,
                            (c, delegatee) => new BL.Delegation.AccAuth
                            {
                                EmpGroup = c.c.grp,
                                PackCode = ent.PackCode,
                                Account = c.c.account,
                                CreationDate = DateTimeHelper.UtcNow,
                                Delegatee = delegatee,
                                Signature = c.operationType.Signature ?? ent.SecondSignatureType,
                                Delegators = ent.Delegators,
                                StartDate = ent.StartDate,
                                LimitMax = c.operationType.LimitMax,
                                LimitMin = c.operationType.LimitMin,
                                Period = c.operationType.Period,
                                Status = BL.Delegation.AccAuthStatus.Submitted,
                                Notes = ent.Notes,
                                Document = ent.Document,
                                EndDate = ent.EndDate,
                                OperationType = c.operationType.OperationType,
                                Currency = c.operationType.Currency
                            }).ToList());
                }
            }

            // The records are not saved here; the base class's GetBatch receives the full list and
            // produces the returned result.
            return GetBatch(accauths);
        }
    }
}
