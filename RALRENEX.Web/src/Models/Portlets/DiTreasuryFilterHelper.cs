/*
 * Builds a prefilter that limits AccountBaseCompany entities to the ids found in the Account2Cash
 * and Account2DI repositories. It can return the filter as an object or as JSON. Both repositories
 * are queried on every call, and nothing is stored between calls.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.Web.Models.Portlets
{
	public static class DiTreasuryFilterHelper
	{
		#region methods
		public static EntityFilterParameters GetEntityFilterParameterForAccs()
		{
			return CreatePrefilter( GetPrefilterdAccIds() );
		}

		public static string GetPrefilteredIdsForAccount()
		{
			return GetEntityFilterParameterForAccs().SerializeJson();
		}

		private static IEnumerable<long> GetPrefilterdAccIds()
		{
			// ToList runs each query at once, so later calls see current repository contents.
			var accIds = IocContainer.Get<IRepository<Account2Cash, long>>( ).Queryable.Select( x => x.Id ).NCacheable( ).ToList( );

			var diAccIds = IocContainer.Get<IRepository<Account2DI, long>>( ).Queryable.Select( x => x.Id ).NCacheable( ).ToList( );

			// The union keeps each id only once. For example, cash ids {1,2} and DI ids {2,3} give
			// {1,2,3}.
			return accIds.Union(diAccIds).Distinct().ToArray();
		}

		private static EntityFilterParameters CreatePrefilter( IEnumerable<long> ids )
		{
			var paramBuilder = new EntityFilterParametersBuilder<AccountBaseCompany, long>( );

			// The ids are joined with semicolons for the Contains operator. For example, {1,2,3}
			// becomes "1;2;3".
			paramBuilder.Add( entity => entity.Id, FilterOperator.Contains, string.Join( ";", ids ) );
			return paramBuilder;
		}
		#endregion
	}
}
