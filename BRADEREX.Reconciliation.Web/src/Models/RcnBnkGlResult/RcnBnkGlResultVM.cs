/*
 * Provides the edit view model of a bank/GL reconciliation result and its AutoMapper profile. The
 * view model extends the entity itself, adds absolute-value and sign helpers for Sum1 and Sum2,
 * and exposes the statements of both sides as sets. Initialize fills it from an entity through the
 * profile, which flattens the link collections to their Ent values. MapToModel writes it back into
 * Owner, where an after-map step removes links whose statement is no longer in the sets.
 */
using AutoMapper;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult
{
    [DisplayEntityName("ReconciliationResult", typeof(SR))]
    public class RcnBnkGlResultVM : BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, IViewModel<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult>
    {
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;

        #region calc properties

        /// <summary>
        /// Example: a Sum1 of -150.25 gives 150.25 here and makes IsSum1Debit true, while zero
        /// counts as not debit.
        /// </summary>
        public decimal Sum1Abs
        {
            get { return Math.Abs(Sum1); }
        }

        public decimal Sum2Abs
        {
            get { return Math.Abs(Sum2); }
        }

        public bool IsSum1Debit
        {
            get { return Sum1 < 0; }
        }

        public bool IsSum2Debit
        {
            get { return Sum2 < 0; }
        }

        #endregion

        /// <summary>
        /// Filled from Entities1 by the profile. On mapping back, only statements left in this set
        /// keep their link, and adding to it creates no new link.
        /// </summary>
        public ISet<BnkStatement> BnkStatements { get; set; }

        public ISet<GlStatement> GLStatements { get; set; }


        #region IViewModel members

        public bool UseVMValidationOnModelBind { get; set; }

        public MiroLin.BL.IEntity Owner { get; set; }

        public void Initialize(MiroLin.BL.IEntity entity)
        {
            // The 'as' cast yields null when the entity is not a RcnBnkGlResult.
            ViewModelHelper.Mapper.Map(entity as BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, this);
        }

        public void MapToModel()
        {
            // Owner must already hold the target entity, and the profile's after-map step then
            // trims its link collections.
            ViewModelHelper.Mapper.Map(this, Owner as BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult);
        }

        #endregion
    }

    public class RcnBnkGlResultVMProfile : BaseViewModelProfile<BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult, RcnBnkGlResultVM>
    {
        public RcnBnkGlResultVMProfile()
        {
            MapEntitytoVM
                .ForMember(vm => vm.BnkStatements, opt => opt.MapFrom(e => e.Entities1.Select(x => x.Ent)))
                .ForMember(vm => vm.GLStatements, opt => opt.MapFrom(e => e.Entities2.Select(x => x.Ent)));

            // The link collections are ignored here so AutoMapper does not overwrite them, and
            // AfterMap reconciles them instead.
            MapVMtoEntity
                .ForMember(e => e.Entities1, opt => opt.Ignore())
                .ForMember(e => e.Entities2, opt => opt.Ignore())
                .AfterMap((vm, e) =>
                          {
                              // Both sets must be non-null. When both counts equal the entity's
                              // link counts, the removal pass is skipped.
                              if (vm.BnkStatements.Count == e.Entities1.Count && vm.GLStatements.Count == e.Entities2.Count)
                                  return;

                              // Except uses the statements' own equality, while the removal below
                              // matches links by Ent.Id. ToList takes a snapshot so that Entities1
                              // can be changed inside the loop.
                              var bnksToRemove = e.Entities1.Select(i => i.Ent).Except(vm.BnkStatements).ToList();
                              var glsToRemove = e.Entities2.Select(i => i.Ent).Except(vm.GLStatements).ToList();

                              foreach (var ent in bnksToRemove)
                                  e.Entities1.Remove(e.Entities1.FirstOrDefault(x => x.Ent.Id == ent.Id));

                              foreach (var ent in glsToRemove)
                                  e.Entities2.Remove(e.Entities2.FirstOrDefault(x => x.Ent.Id == ent.Id));
                          });
        }
    }
}
