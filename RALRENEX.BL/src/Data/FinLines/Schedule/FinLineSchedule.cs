/*
 * Defines a schedule row owned by an entity of type T, holding dates, amounts, a currency and a
 * set of cash flows, together with its NHibernate mapping and validation rules. Each owner type
 * gets subclasses that pass a table prefix to the mapping constructor. The constructor derives
 * both the row table and the many-to-many link table to cash flows from that prefix.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using NHibernate;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;

namespace RALRENEX.BL.Data.FinLines.Schedule
{
    [DisplayResource(typeof(SR))]
    public class FinLineSchedule<T> : CmpPsevdoOwned<long, T>, IFinLineScheduleData where T : IEntity
    {
        /// <summary>
        /// Reading CashFlows never yields null: a null field, including one assigned null through
        /// the setter, is replaced by an empty HashSet on first read.
        /// </summary>
        private ISet<CashFlow> _cashFlows;

        public virtual DateTime MaturityDate { get; set; }

        public virtual BRADEREX.GeneralSetup.BL.Currency Ccy { get; set; }

        public virtual decimal OneTimeAmount { get; set; }

        public virtual decimal PeriodicAmount { get; set; }

        public virtual decimal AuthorizationAmount { get; set; }

        public virtual decimal UtilizationAmount { get; set; }

        public virtual decimal NonUtilizationAmount { get; set; }

        public virtual DateTime PaymentDate { get; set; }

        public  virtual ISet<CashFlow> CashFlows
        {
            get { return _cashFlows ?? (_cashFlows = new HashSet<CashFlow>()); }
            set { _cashFlows = value; }
        }
    }

    public class FinLineScheduleNhibMap<T, TOwner> : ClassMapping<T> where T : FinLineSchedule<TOwner> where TOwner : IEntity
    {
        protected FinLineScheduleNhibMap(string tablePrefix)
        {
            // For prefix "CL" the row table is "CL_SCHDL", while the link table named below has no
            // underscore and becomes "CLSCHDL_2CSFL".
            string tableName = tablePrefix + "_SCHDL";
            this.TableName(tableName);

            Set(x => x.CashFlows, colmap =>
            {
                // Inverse(false) makes this side own the association, so NHibernate writes the
                // join rows when CashFlows changes.
                colmap.Inverse(false);

            }, map =>
            {
                map.ManyToMany();
            });
           
            this.TableName(x => x.CashFlows, tablePrefix + "SCHDL_2CSFL");
        }
    }

    public class FinLineScheduleValidator<T, TOwner> : ValidationDefEx<T> where T : FinLineSchedule<TOwner> where TOwner : IEntity
    {
        public FinLineScheduleValidator()
        {
            // A schedule without a currency fails validation.
            Define(x => x.Ccy).NotNullable();

            ValidateInstance.By((x, _) =>
           {
               return true;
           });
        }
    }
}
