/*
 * Assigns a Calendar to a scope given by up to four optional references: branch country, bank
 * branch, bank country and bank. The validator requires Code and Calendar and keeps Code unique.
 * For new records it rejects a second calendar whose four scope references match an existing one
 * exactly, where a missing reference matches only another missing one.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.BL.EntityConfiguration.Attributes;
using NHibernate.Linq;

namespace BRADEREX.GeneralSetup.BL
{
    
        #region Entity
    [DisplayResource(typeof(SR))]   
    [DisplayEntityName("BranchCalendar", typeof(SR))]  
    [ClassId("7CB3429B-C886-4987-99F0-B683A169ADA7")]
    [LookupEntity()]
    [EntityCategory(typeof(SetupCategoryStp), EntityUsage.AllPossible)]
    public class BranchCalendar : EntityVersioned<long>, IListEntity
    {
        /// <summary> Code is intended to be filtering criteria in list view </summary>
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }

        /// <summary>
        /// Each of the four scope references may be null, and the validator's duplicate check
        /// treats null as its own value.
        /// </summary>
        public virtual Country BranchCountry { get; set; }
        public virtual BankBranch Branch { get; set; }

        public virtual Country BankCountry { get; set; }
        public virtual Bank Bank { get; set; }

        public virtual Calendar Calendar { get; set; }
    }
    #endregion

   #region Security
    [ClassId("5C4B3A16-948F-40DF-BDC2-A0D08625969D")]
    public class BranchCalendarRights : MiroLin.Tech.BL.Security.Rights.CrudRights<BranchCalendar>
    {
        public override string NodeName
        {
            get
            {
                return SR.BranchCalendar;
            }
        }
    }

    public class BranchCalendarRightDef : MiroLin.Tech.BL.Security.RepositoryFunctionalRightDef<BranchCalendar, long, BranchCalendarRepository, CalendarRights>
    {
    }
    #endregion Security

    #region NHibernate
    public class BranchCalendarNhibMap : ClassMapping<BranchCalendar>
    {
        public BranchCalendarNhibMap()
        {
            this.TableName("BRNCHCAL");
            // Both Country references get their own base name, BRNCNTR and BNKCNTR, so the two
            // properties of the same type are mapped apart.
            this.BasePropName<BranchCalendar, Country>(e => e.BranchCountry, "BRNCNTR");
            this.BasePropName<BranchCalendar, Country>(e => e.BankCountry, "BNKCNTR");

            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }
    #endregion

    #region Validation
    public class BranchCalendarValidator : ValidationDefEx<BranchCalendar>
    {
        public BranchCalendarValidator()
        {
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.Calendar).NotNullable();
            // The scope check is registered through ByForBusinessLogicOnly, separately from the
            // property rules above.
            ValidateInstance.ByForBusinessLogicOnly(regAreaValidate);
        }

        private bool regAreaValidate(BranchCalendar newBranchCalendar, NHibernate.Validator.Engine.IConstraintValidatorContext validationContext)
        {
            bool valid = true;

            var repo = IocContainer.Get<IBranchCalendarRepository>();
            // Only unsaved entities with Id 0 are checked; editing the scope of an existing
            // calendar skips the check.
            if (newBranchCalendar.Id.Equals(0))
            {
                var query = repo.Queryable;

                // Each ternary narrows the query on one reference: by Id when it is set, and to
                // null when it is not. Example: a new calendar with Bank 3 and nothing else
                // conflicts with an existing Bank 3 row that has no branch or countries. It does
                // not conflict with an existing row for Bank 3 and Branch 8.
                query = newBranchCalendar.Branch == null ? query.Where(x => x.Branch == null) : query.Where(x => x.Branch.Id == newBranchCalendar.Branch.Id);
                query = newBranchCalendar.Bank == null ? query.Where(x => x.Bank == null) : query.Where(x => x.Bank.Id == newBranchCalendar.Bank.Id);
                query = newBranchCalendar.BranchCountry != null ? query.Where(x => x.BranchCountry.Id == newBranchCalendar.BranchCountry.Id) : query.Where(x => x.BranchCountry == null);
                query = newBranchCalendar.BankCountry != null ? query.Where(x => x.BankCountry.Id == newBranchCalendar.BankCountry.Id) : query.Where(x => x.BankCountry == null);

                valid = !query.Any();
                if (!valid)
                {
                    validationContext.AddInvalid(SR.BranchCalendarAlreadyExists);
                }
            }

            return valid;
        }
    }
    #endregion Validation
}
