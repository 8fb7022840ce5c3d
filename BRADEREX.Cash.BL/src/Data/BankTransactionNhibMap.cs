/*
 * Maps BankTransaction to the BKTRN table. It declares indexes that combine account, statement
 * type and either date. It makes the reconciliation link set inverse and registers auditing
 * without the reconciliation and origin fields.
 */
using System;
using System.Linq;

using MiroLin;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;


using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using DatabaseNaming = BRADEREX.Cash.BL.DatabaseNaming;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionNhibMap : ClassMapping<BankTransaction>
	{
		public BankTransactionNhibMap()
		{
			this.TableName("BKTRN");
            // Inverse means the link side owns the association, so it is written through each
            // link's Ent property, which the Results getter keeps set.
            Set(t => t.Results, m => m.Inverse(true));
            // A comma-joined list of names places the column in several indexes. Account takes
            // part in all four: account plus each date, and account plus type plus each date.
            ManyToOne(x => x.Account, c => c.Index(DatabaseNaming.I_ACC_VD + ", " + DatabaseNaming.I_ACC_TD + ", " + DatabaseNaming.I_ACC_BT_VD + ", " + DatabaseNaming.I_ACC_BT_TD));
            ManyToOne(x => x.BTC, c => c.Index(DatabaseNaming.R_CS_BKTRN_2_BNKSTTP + ", " + DatabaseNaming.I_ACC_BT_VD + ", " + DatabaseNaming.I_ACC_BT_TD));
            

            // Each date joins the account-only index and the account-plus-type index for its own
            // date kind.
            Property(x => x.ValueDate, m => m.Index(DatabaseNaming.I_ACC_VD + ", " + DatabaseNaming.I_ACC_BT_VD));
            Property(x => x.TrnDate, m => m.Index(DatabaseNaming.I_ACC_TD + ", " + DatabaseNaming.I_ACC_BT_TD));


            ManyToOne(x => x.ModifiedBy, c => c.Index(null));


            // These three fields are left out of audit history, so changing only them records no
            // audited difference.
            MappingConvention.ModuleRegisterToAuditEntity<BankTransaction>().ExcludeProperty(x => x.RecState).ExcludeProperty(x => x.Origin).ExcludeProperty(x => x.OriginFlags);
            this.ExcludePropertyFromSByCheckPath(x => x.BnkFileEntryDetails);
		}
	}
}
