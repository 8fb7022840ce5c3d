/*
 * Maps the CashFlow entity to the CSHFL table with NHibernate's by-code mapping, all set up in the
 * constructor. A flow can own fee flows through a self-reference on PARENTCSHFL_ID, several
 * references and dates share named composite indexes, some members are left unmapped, and the
 * entity is registered for auditing.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tech.BL.Users;
using System;
using System.Linq;

namespace BRADEREX.Cash.BL.Data
{
	public class CashFlowNhibMap : ClassMapping<CashFlow>
	{
		internal const string TABLE_PREFIX = "CSHFL";
		private const string _PARENT_FLOW_ID = "PARENTCSHFL_ID";

		public CashFlowNhibMap()
		{
			this.TableName( TABLE_PREFIX );

			this.Set(
				e => e.Fees,
				mapping =>
					{
						// Inverse makes ParentFlow on each fee the side that writes
						// PARENTCSHFL_ID, so both mappings must keep using the same column name.
						mapping.Inverse( true );
						mapping.Key( k =>
						{
							k.Column( _PARENT_FLOW_ID );
						} );
					},
				m => m.OneToMany()
			);

			this.ManyToOne( e => e.ParentFlow, mapping =>
			{
				mapping.Column( _PARENT_FLOW_ID );
			} );

			this.Set(
				t => t.Results,
				m =>
				{
					m.Inverse( true );
				}
			);

			// Each index name groups every column that lists it, so I_ACC_FC_VD spans Account,
			// FlowCode and ValueDate; renaming one entry here splits that index.
			this.ManyToOne( x => x.Account, c => c.Index( "I_ACC_VD, I_ACC_TD, I_ACC_FC_VD, I_ACC_FC_TD, I_ACC_BC_VD, I_ACC_BC_TD" ) );
			this.ManyToOne( x => x.FlowCode, c => c.Index( "R_CS_CSHFL_2_FLOWCDS, I_ACC_FC_VD, I_ACC_FC_TD" ) );
			this.ManyToOne( x => x.BudgetCode, c => c.Index( "R_CS_CSHFL_2_BUDGCDS, I_ACC_BC_VD, I_ACC_BC_TD" ) );

			this.Property( x => x.ValueDate, m => m.Index( "I_ACC_VD, I_ACC_FC_VD, I_ACC_BC_VD" ) );
			this.Property( x => x.TrnDate, m => m.Index( "I_ACC_TD, I_ACC_FC_TD, I_ACC_BC_TD" ) );

			this.ManyToOne( x => x.QuotationPlace, c => c.Index( null ) );
			this.ManyToOne( x => x.ModifiedBy, c => c.Index( null ) );

			this.NotMapped( x => x.Currency );
			this.NotMapped( x => x.IAcc );
			this.NotMapped( x => x.ICntpAcc );
			this.NotMapped( x => x.ICntpCmp );
			this.NotMapped( x => x.IDbCode );
			this.NotMapped( x => x.ICrCode );
			this.NotMapped( x => x.VirtualRoute );
			// Changes to RecState, Origin and OriginFlags are left out of the audit.
			MappingConvention.ModuleRegisterToAuditEntity<CashFlow>().ExcludeProperty( x => x.RecState ).ExcludeProperty( x => x.Origin ).ExcludeProperty( x => x.OriginFlags );

			// The generator's flows set is keyed by TRN_ID (its key's name), as the reconciliation's interco SQL reads it.
			this.ManyToOne( x => x.Generator, c => c.Column( "TRN_ID" ) );
			this.ExcludeFromTreeAlways( x => x.Generator );
			this.ExcludeFromTreeSearch( x => x.Generator );
			this.ExcludeFromBackRefTree( BackReferenceTree.All );
		}
	}
}
