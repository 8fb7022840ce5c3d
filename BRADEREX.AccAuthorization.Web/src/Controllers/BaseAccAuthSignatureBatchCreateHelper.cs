/*
 * Shared service behind the batch controllers. It creates blank or template-based batch forms,
 * stamps each form with a pack code, lists and saves templates, and forwards expanded delegations
 * to the AccAuth repository. Its three repositories are resolved on first use through Lazy
 * wrappers. BatchCreate returns null here, so subclasses override it and build the list themselves
 * before calling GetBatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using BRADEREX.AccAuthorization.Web.Models.AccountAuthorization;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.BL.Delegation;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
    /// <summary>
    /// Uses the same constraint as the controller, so one helper instance serves one kind of batch
    /// form.
    /// </summary>
    public class BaseAccAuthSignatureBatchCreateHelper<T> : IAccAuthSignatureBatchCreateHelper<T> where T : class, IEntity<long>, IBatchCreator
    {
        protected IAccAuthRepository AccAuthRepository
        {
            get
            {
                return _accAuthRepo.Value;
            }
        }

        protected IRepository<T, long> BatchSignatureRepo
        {
            get
            {
                return _batchSignatureRepo.Value;
            }
        }

        protected IRepository<BatchCreationTemplate, long> BatchCreationTemplateRepo
        {
            get
            {
                return _batchCreationTemplateRepo.Value;
            }
        }



        /// <summary>
        /// The fields are not readonly because Dispose clears them.
        /// </summary>
        private Lazy<IAccAuthRepository> _accAuthRepo;
        private Lazy<IRepository<T, long>> _batchSignatureRepo;
        private Lazy<IRepository<BatchCreationTemplate, long>> _batchCreationTemplateRepo;

        public BaseAccAuthSignatureBatchCreateHelper(Lazy<IAccAuthRepository> accAuthRepository,
                                     Lazy<IRepository<T, long>> batchSignatureRepository,
                                     Lazy<IRepository<BatchCreationTemplate, long>> batchCreationTemplateRepository)
        {
            _accAuthRepo = accAuthRepository;
            _batchSignatureRepo = batchSignatureRepository;
            _batchCreationTemplateRepo = batchCreationTemplateRepository;
        }

        /// <summary>
        /// Only drops the Lazy references, so using a repository property after Dispose throws a
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            _accAuthRepo = null;
            _batchSignatureRepo = null;
            _batchCreationTemplateRepo = null;
        }

        /// <summary>
        /// The pack code is the user name followed by 12 digits of the user's local time, in year,
        /// month, day, hour, minute order. Two batches from the same user within the same minute
        /// therefore get the same code.
        /// </summary>
        protected string GetUserDateTimeStampt(string userName)
        {
            return string.Concat(userName, DateTimeHelper.CurrentUserNow.ToString("yyyyMMddHHmm"));
        }

        public void SaveTemplate(EntityWithExtenders<BatchCreationTemplate, long> entity)
        {
            BatchCreationTemplateRepo.Update(entity);
        }

        /// <summary>
        /// Returns an object so callers get the extender-wrapped form without knowing T.
        /// </summary>
        public object GetEntityForBatchCreate(string userName)
        {
            EntityWithExtenders<T, long> newSignature = BatchSignatureRepo.CreateNewTemplateWithAllExtenders(false);
            newSignature.Entity.PackCode = GetUserDateTimeStampt(userName);
            return newSignature;
        }

        /// <summary>
        /// Starts from the same blank form as GetEntityForBatchCreate and then overlays the
        /// template's values.
        /// </summary>
        public object GetEntityForBatchCreateByTemplate(long id, string userName)
        {
            EntityWithExtenders<T, long> newSignature = BatchSignatureRepo.CreateNewTemplateWithAllExtenders(false);
            newSignature.Entity.PackCode = GetUserDateTimeStampt(userName);
            // The template is loaded without eager loading.
            var batchTempale = BatchCreationTemplateRepo.Get(id, EagerLoadingMode.None);
            // If the id is unknown, the caller gets a blank form with only its pack code, not an
            // error.
            if (batchTempale != null)
            {
                newSignature.Entity.Init(batchTempale);
            }

            return newSignature;
        }

        /// <summary>
        /// Called by subclass BatchCreate overrides once they have expanded the form into records.
        /// </summary>
        protected AccAuthBatchResult GetBatch(List<AccAuth> newDelegations)
        {
            return AccAuthRepository.DelegationsBatchCreate(newDelegations);
        }

        /// <summary>
        /// Placeholder result. Callers receive null unless a subclass overrides this method.
        /// </summary>
        public virtual AccAuthBatchResult BatchCreate(EntityWithExtenders<T, long> entity)
        {
            return null;
        }

        /// <summary>
        /// Lists every stored template and tags each row with actionName so the view can route the
        /// selection.
        /// </summary>
        public List<BatchTemplateListModel> GetTemplatesModelList(string actionName)
        {
            return BatchCreationTemplateRepo.Queryable.Select(templ =>
               new BatchTemplateListModel
               {
                   Id = templ.Id,
                   Description = templ.Description,
                   Action = actionName
               }).ToList();
        }
    }
}
