/*
 * Maps general-ledger statements to table STMGL with NHibernate. The Results set is inverse, so
 * the other side of that relation owns it. The composite I_ACC_* indexes are declared across
 * Account, GlTp, ValueDate and TrnDate. Audit registration leaves out RecState, Origin and
 * OriginFlags.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementNhibMap : ClassMapping<GlStatement>
	{
		public GlStatementNhibMap()
		{
			this.TableName("STMGL");

			Set(t => t.Results, m =>
			{
				m.Inverse(true);
			});

			this.ManyToOne(x => x.Account, c =>
			{
				// Each column lists every index it belongs to; for example, I_ACC_TP_BD joins
				// Account, GlTp and TrnDate, while I_ACC_VD joins Account and ValueDate.
				c.Index("I_ACC_VD" + ", " + "I_ACC_BD" + ", " + "I_ACC_TP_VD" + ", " + "I_ACC_TP_BD");
			});

			this.ManyToOne(x => x.GlTp, c =>
			{
				c.Index("R_RC_STMGL_2_GLSTTP" + ", " + "I_ACC_TP_VD" + ", " + "I_ACC_TP_BD");
			});

			this.Property(x => x.ValueDate, m =>
			{
				m.Index("I_ACC_VD" + ", " + "I_ACC_TP_VD");
			});
			this.Property(x => x.TrnDate, m =>
			{
				m.Index("I_ACC_BD" + ", " + "I_ACC_TP_BD");
			});
			this
				.ManyToOne(x => x.ModifiedBy, c =>
				{
					c.Index(null);
				});
			MappingConvention
				.ModuleRegisterToAuditEntity<GlStatement>()
				.ExcludeProperty(x => x.RecState)
				.ExcludeProperty(x => x.Origin)
				.ExcludeProperty(x => x.OriginFlags)
				;
			this.NotMapped(x => x.Currency);
		}
	}
}
