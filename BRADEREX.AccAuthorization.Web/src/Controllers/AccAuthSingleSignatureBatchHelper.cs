/*
 * Expands one batch-creation form into individual AccAuth delegation records and submits them
 * together. BatchCreate builds every combination of the form's accounts, recipients and operation
 * types, then passes the list to the inherited GetBatch, which sends it to the repository in a
 * single DelegationsBatchCreate call. A null entity is rejected before any work starts.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Setup;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// Binds the shared batch helper to AccAuthBatchCreator and adds only the expansion logic; the
    /// repositories pass straight through to the base constructor.
    /// </summary>
    public class AccAuthSingleSignatureBatchHelper : BaseAccAuthSignatureBatchCreateHelper<AccAuthBatchCreator>
	{
        public AccAuthSingleSignatureBatchHelper(Lazy<IAccAuthRepository> accAuthRepository, 
                                    Lazy<IRepository<AccAuthBatchCreator, long>> accAuthBatchCreaorRepository,
                                    Lazy<IRepository<BatchCreationTemplate, long>> batchCreationTemplateRepository)
            : base (accAuthRepository, accAuthBatchCreaorRepository, batchCreationTemplateRepository)
        {
        }

        /// <summary>
        /// Returns the repository's batch result. If any source collection is empty, the list is
        /// empty and is still passed to GetBatch.
        /// </summary>
        public override AccAuthBatchResult BatchCreate(EntityWithExtenders<AccAuthBatchCreator, long> entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            var newSigns = entity.Entity;

            // DelegateeMode 0 crosses accounts × delegatees × types, so 2 accounts, 3 delegatees
            // and 2 types give 12 records. Any other mode crosses accounts × groups × types × each
            // group's employees, so 2 accounts, one group of 4 employees and 2 types give 16.
            var delegations = newSigns.DelegateeMode == 0 ?
            (from account in newSigns.Accounts
             from delegatee in newSigns.Delegatees
             from operationType in newSigns.Types
             select new AccAuth
             {
                // Form-level values such as PackCode, dates, Delegators and Notes go onto every
                // record. Limits, period, signature and currency come from the operation type.
                // CreationDate is read again for each record.
                PackCode = newSigns.PackCode,
                Account = account,
                CreationDate = DateTimeHelper.UtcNow,
                Delegatee = delegatee,
                Signature = operationType.Signature,
                Delegators = newSigns.Delegators,
                StartDate = newSigns.StartDate,
                LimitMin = operationType.LimitMin,
                LimitMax = operationType.LimitMax,
                Period = operationType.Period,
                Status = AccAuthStatus.Submitted,
                Notes = newSigns.Notes,
                Document = newSigns.Document,
                EndDate = newSigns.EndDate,
                OperationType = operationType.OperationType,
                Currency = operationType.Currency,
                OriginTemplateDescription = newSigns.Description

              }).ToList()
             :
              (from account in newSigns.Accounts
               from delegateeGroup in newSigns.DelegateeGroups
               from operationType in newSigns.Types
               from empByGroup in delegateeGroup.Employees

               select new AccAuth
               {
                   // In group mode each employee becomes the Delegatee, and EmpGroup records which
                   // group produced the record.
                   EmpGroup = delegateeGroup,
                   PackCode = newSigns.PackCode,
                   Account = account,
                   CreationDate = DateTimeHelper.UtcNow,
                   Delegatee = empByGroup,
                   Signature = operationType.Signature,
                   Delegators = newSigns.Delegators,
                   StartDate = newSigns.StartDate,
                   LimitMin = operationType.LimitMin,
                   LimitMax = operationType.LimitMax,
                   Period = operationType.Period,
                   Status = AccAuthStatus.Submitted,
                   Notes = newSigns.Notes,
                   Document = newSigns.Document,
                   EndDate = newSigns.EndDate,
                   OperationType = operationType.OperationType,
                   Currency = operationType.Currency,
                   OriginTemplateDescription = newSigns.Description
               }).ToList();

            // Completed and failed delegations are both reported in the returned result, not by an
            // exception.
            return this.GetBatch(delegations);
        }
    }
}
