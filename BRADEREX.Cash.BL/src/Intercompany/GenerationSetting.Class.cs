using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
	[ClassId( "F03BC5DC-CAF2-45CC-84DB-7930818E35D3" )]
	[DisplayResource( typeof( SR ) )]
	[DisplayEntityName( nameof( GenerationSetting ), typeof( SR ) )]
	public class GenerationSetting : IntercoRouteSetting<IntercoFlowsGenerationRule>
	{
		/// <summary>
		/// Account
		/// </summary>
		[Display( Name = nameof( SR.Account ), ResourceType = typeof( SR ) )]
		public virtual Account2Cash Acc { get; set; }

		/// <summary>
		/// Comment part that can identify the transaction
		/// </summary>
		public virtual string StringToSearch { get; set; }

		/// <summary>
		/// Intercompany counterparty company
		/// </summary>
		[Display( Name = nameof( SR.IntercoCntrpCmp ), ResourceType = typeof( SR ) )]
		public virtual Company Company { get; set; }

		/// <summary>
		/// Intercompany account
		/// </summary>
		[Display( Name = nameof( SR.IntercoAccount ), ResourceType = typeof( SR ) )]
		public virtual Account2Cash IAcc { get; set; }

		/// <summary>
		/// Intercompany counterparty account
		/// </summary>
		[Display( Name = nameof( SR.IntercoCntrpAccount ), ResourceType = typeof( SR ) )]
		public virtual Account2Cash ICAcc { get; set; }

		/// <summary>
		/// Intercompany credit flow code
		/// </summary>
		[Display( Name = nameof( SR.CreditFlowCode ), ResourceType = typeof( SR ) )]
		public virtual FlowCode ICrCd { get; set; }

		/// <summary>
		/// Intercompany debit flow code
		/// </summary>
		[Display( Name = nameof( SR.DebitFlowCode ), ResourceType = typeof( SR ) )]
		public virtual FlowCode IDbCd { get; set; }	

		/// <inheritdoc />
		protected override Company GetCompanyFrom()
		{
			// The route starts at the company owning the setting's account, so Acc must be set
			// before the route is built.
			return Acc.Master.AccOwner;
		}

		/// <summary>
		/// Get route's string representation
		/// </summary>
		/// <param name="isReverse">Whether to iterate through the route in reverse</param>
		/// <returns></returns>
		public virtual string GetRouteStr( bool isReverse )
		{
			// Company Ids joined by ";", e.g. route A→B→C with Ids 5, 9, 2 gives "5;9;2", reversed
			// "2;9;5".
			var routeCmps = GetRoute().Select( x => x.Id );
			return string.Join( ";", isReverse ? routeCmps.Reverse() : routeCmps );
		}

		/// <summary>
		/// Get virtual route's string representation
		/// </summary>
		/// <param name="isReverse">Whether to iterate through the virtual route in reverse</param>
		/// <returns></returns>
		public virtual string GetVirtualRouteStr( bool isReverse )
		{
			// For a route of n companies this yields n−1 entries, one per hop, in route order or
			// reversed.
			var cmps = GetRoute();

			if ( isReverse )
				cmps = cmps.Reverse().ToArray();

			List<string> accs = new List<string>();
			for ( int i = 0;i < cmps.Count - 1; i++ )
			{
				// A pair matches a hop in either direction, so a pair stored as B→A still serves
				// hop A→B.
				var p = IntercoPairs.FirstOrDefault(
					x => x.From.Master.AccOwner.Id == cmps[i].Id && x.To.Master.AccOwner.Id == cmps[i + 1].Id ||
						x.To.Master.AccOwner.Id == cmps[ i ].Id && x.From.Master.AccOwner.Id == cmps[i + 1].Id );
				if ( p == null )
				{
					// A hop with no matching pair keeps an empty slot so positions stay aligned
					// with hops, e.g. ";ACC2".
					accs.Add( string.Empty );
					continue;
				}

				// The account taken is the one owned by the hop's starting company.
				var accPair = 
					p.From.Master.AccOwner.Id == cmps[ i ].Id
						? p.From : p.To;

				accs.Add( accPair.Master.Code );
			}

			return string.Join( ";", accs );
		}
	}

	/// <summary>
	/// Metadata
	/// </summary>
	public class GenerationSettingNhibMap : ClassMapping<GenerationSetting>
	{
		/// <summary>
		/// Metadata
		/// </summary>
		public GenerationSettingNhibMap()
		{
			// Pairs are a many-to-many list in their own table with no cascade: they belong to the
			// chart, and saving or deleting a setting never changes them.
			this.TableName( x => x.IntercoPairs, "INGENRL_S_P" );
			List( x => x.IntercoPairs, colmap =>
			{
				colmap.Cascade( NHibernate.Mapping.ByCode.Cascade.None );
			}, map => map.ManyToMany() );

			Cache( c => c.Usage( NHibernate.Mapping.ByCode.CacheUsage.ReadWrite ) ); 
		}
	}
}
