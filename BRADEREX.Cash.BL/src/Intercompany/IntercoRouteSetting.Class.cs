/*
 * Base for settings that describe an intercompany route as an ordered list of chart link pairs,
 * starting at a company chosen by the subclass. GetRoute walks the pairs in list order, each pair
 * must touch the current company, and its other end becomes the next company.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
	public abstract class IntercoRouteSetting<TOwner> : CmpPsevdoOwned<int, TOwner>, IIntercoRouteSetting
	{
		/// <summary>
		/// Get route
		/// </summary>
		/// <returns></returns>
		public virtual IReadOnlyList<Company> GetRoute()
		{
			// With no pairs the route is empty and GetCompanyFrom is not called.
			if ( !IntercoPairs.Any() )
			{
				return new Company[0];
			}

			var res = new List<Company>();
			var company = GetCompanyFrom();
			res.Add( company );

			foreach ( var p in IntercoPairs )
			{
				Company nextCmp;
				// For example, start A, pair A→B gives B, then pair C→B matches through To and
				// gives C, so the route is A, B, C.
				if ( p.From.Master.AccOwner.Id == company.Id )
				{
					nextCmp = p.To.Master.AccOwner;
				}
				else if ( p.To.Master.AccOwner.Id == company.Id )
				{
					nextCmp = p.From.Master.AccOwner;
				}
				else
				{
					throw new ArgumentException( "From or To pair's account company must be pivot account company or From or To account company of the previous pair" );
				}
				res.Add( nextCmp );
				company = nextCmp;
			}
			return res;
		}

		protected abstract Company GetCompanyFrom();

		/// <inheritdoc />
		public virtual IList<IntercoChartLinkPair> IntercoPairs { get; set; } = new List<IntercoChartLinkPair>();
	}
}
