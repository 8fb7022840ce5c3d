/*
 * Defines the shared shape of bank flow statements: an abstract entity with account, amount,
 * statement type, flow code, transaction and value dates and a results link. A generic mapping
 * base gives derived NHibernate mappings common setup, and a validator base accepts every non-null
 * filter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Helpers
{
    [DisplayResource(typeof(BRADEREX.Cash.BL.SR), typeof(SR))]
    [DisplayEntityName("BnkFlowStatement", typeof(SR))]
    public abstract class BnkFlowBaseStatement : Entity<long>
    {
        public virtual Account2Cash Account
        {
            get;
            set;
        }

        public virtual decimal Amount
        {
            get;
            set;
        }

        public virtual BnkStatementType BTC
        {
            get;
            set;
        }

        public virtual FlowCode FlowCode
        {
            get;
            set;
        }

        /// <summary>
        /// Only the transaction date carries an explicit display label.
        /// </summary>
        [Display(Name = "BnkFlowTrnDate", ResourceType = typeof(SR))]
        public virtual DateTime TrnDate
        {
            get;
            set;
        }

        public virtual DateTime ValueDate
        {
            get;
            set;
        }

        public virtual RcnBnkFlow2Bnk Results
        {
            get;
            set;
        }

        protected BnkFlowBaseStatement()
        {

        }
    }

    /// <summary>
    /// The constraint lets the lambdas below reach Account.Master on any derived statement type.
    /// </summary>
    public abstract class BnkFlowBaseStatementNhibMap<TBnkGLBaseStatement> : ClassMapping<TBnkGLBaseStatement> where TBnkGLBaseStatement : BnkFlowBaseStatement
    {
        protected BnkFlowBaseStatementNhibMap()
        {
            this.NotMapped();
            this.ExcludeFromTreeByRoot(t => t.Account.Master.Id);
            this.ExcludeFromTreeByRoot(t => t.Account.Master.Code);
        }
    }
    public abstract class BnkGLBaseStatementFilterValidator : IFilterValidator
    {
        public bool Validate(EntityFilterParameters filter, out string message)
        {
            // A null filter throws before the out parameter is assigned.
            if (filter == null)
                throw new ArgumentNullException("filter");

            // Validate is not virtual, so derived validators keep this accept-all result with a
            // null message.
            message = null;

            return true;
        }
    }
}
