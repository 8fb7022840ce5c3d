/*
 * Builds a batch-edit grid model for one date that has one interest-rate row for each index rate.
 * GetModelPerDate loads every index rate and the interest rates stored for that exact date. For
 * each index rate it creates a new rate for that date, and when a stored rate exists for the index
 * rate it copies over Id, Borrower, Lender and Ver. It then fills a view model from that rate. The
 * view model copies an entity into itself with Initialize and writes itself back into the entity
 * held in Owner with MapToModel.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.GeneralSetup.Web.Models.InterestRate
{
    public class InterestRateBatchEditGridModel : BaseGridModel
    {

        public List<InterestRateBatchEditVM> InterestRates { get; set; }

        /// <summary>
        /// Wraps the value template for property name on InterestRateBatchEditVM, with no column
        /// modifier, in the grid column template for type; name is passed both as the property and
        /// as the field.
        /// </summary>
        public string GetColumnClientTemplate(string name, Type type)
        {
            return GetGridColumnTemplate(
                    type,
                    GetValueClientTemplateStr(
                        name,
                        type,
                        typeof(InterestRateBatchEditVM),
                        name,
                        ViewColumnModifier.None));
        }

        public InterestRateBatchEditGridModel(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        public static InterestRateBatchEditGridModel GetModelPerDate(string entityPathSuffix, DateTime date)
        {
            // Index rates are not filtered, but interest rates are matched on Date with exact
            // equality, so any time part of date must match the stored value.
            var indexRates = IocContainer.Get<IRepository<BL.IndexRate, int>>().GetAll();
            var interestRates = IocContainer.Get<IRepository<BL.InterestRate, long>>().Queryable
                .Where(x => x.Date == date)
                .ToList();

            var model = new InterestRateBatchEditGridModel(entityPathSuffix)
            {
                InterestRates = new List<InterestRateBatchEditVM>()
            };

            foreach (var indexRate in indexRates)
            {
                // A row is built for every index rate even if nothing is stored, so the row count
                // equals the index-rate count; unmatched rows keep default Id, Borrower, Lender
                // and Ver.
                var interestRate = new BL.InterestRate
                {
                    IndexRate = indexRate,
                    Date = date,
                };

                // Find returns the first match, so if several stored rates share this index rate
                // and date, only the first is used.
                var interestRateInDB = interestRates.Find(x => x.IndexRate.Id == indexRate.Id);

                if (interestRateInDB != null)
                {
                    // Copying Id and Ver ties the row to the stored record instead of leaving it
                    // as a new one.
                    interestRate.Id = interestRateInDB.Id;
                    interestRate.Borrower = interestRateInDB.Borrower;
                    interestRate.Lender = interestRateInDB.Lender;
                    interestRate.Ver = interestRateInDB.Ver;
                }

                var interestRateVM = new InterestRateBatchEditVM();
                interestRateVM.Initialize(interestRate);

                model.InterestRates.Add(interestRateVM);
            }

            return model;
        }

        /// <summary>
        /// This grid has no quick filters; every call throws.
        /// </summary>
        public override EntityFilterParameters GetQuickFilter(long filterId)
        {
            throw new NotSupportedException();
        }
    }

    public class InterestRateBatchEditVM : BL.InterestRate, IViewModel<BL.InterestRate>
    {
        public string IdStr { get; set; }

        public decimal? BorrowerNullable { get; set; }

        public decimal? LenderNullable { get; set; }

        public decimal? AverageNullable { get; set; }

        public bool Default { get; set; }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        /// <summary>
        /// Mapped entity
        /// </summary>
        public IEntity Owner { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as BL.InterestRate, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as BL.InterestRate);
        }

        public InterestRateBatchEditVM()
        {
        }
    }
}
