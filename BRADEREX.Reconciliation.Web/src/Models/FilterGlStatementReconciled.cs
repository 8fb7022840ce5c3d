namespace BRADEREX.Reconciliation.Web.Models
{
	using BRADEREX.Reconciliation.BL.Data;
	using MiroLin.BL;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using MiroLin.Tech.BL.RecEngine;
	using System;
	using System.Linq.Expressions;
	using SR = BRADEREX.Reconciliation.Web.SR;

	/// <summary>
	/// Class to define GlStatement's predefined filter: "Reconciled".
	/// </summary>
	[FilterApplicability(Id = "1")]
	public class FilterGlStatementReconciled : BasePredefinedFilter<GlStatement, EntityFilterParameters>
	{
		/// <summary>
		/// Initializes the <see cref="FilterGlStatementReconciled"/> class.
		/// </summary>
		/// <param name="entityPathSuffix">The entity path suffix.</param>
		public FilterGlStatementReconciled(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Fills the filter.
		/// </summary>
		/// <param name="parametersFilter">The parameters filter.</param>
		/// <exception cref="System.ArgumentNullException">parametersFilter</exception>
		protected override void FillFilter(EntityFilterParameters parametersFilter)
		{
			// The base class fills this object; a missing one is rejected before any filter detail
			// is added.
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			// Code holds the localized caption of the filter, not a key, so its text changes with
			// the UI language.
			parametersFilter.Code = SR.Reconciled;
			// Keeps statements that have at least one linked RcnBnkGl2Gl whose result type equals
			// Reconciled. The "d" format writes the enum as its numeric value, so the comparison
			// is against the number, not the name.
			parametersFilter.AddFilterDetail<GlStatement, long, RcnBnkGl2Gl, long>(e => e.Results,
																		d => d.Result.ResTp, FilterOperator.Equal,
																		RcnType.Reconciliation.ToString("d"));
		}
	}

	/// <summary>
	/// Class to define GlStatement's predefined filter: "Pre Reconciled".
	/// </summary>
	[FilterApplicability(Id = "2")]
	public class FilterGlStatementPreReconciled : BasePredefinedFilter<GlStatement, EntityFilterParameters>
	{
		/// <summary>
		/// Initializes the <see cref="FilterGlStatementPreReconciled"/> class.
		/// </summary>
		/// <param name="entityPathSuffix">The entity path suffix.</param>
		public FilterGlStatementPreReconciled(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Fills the filter.
		/// </summary>
		/// <param name="parametersFilter">The parameters filter.</param>
		/// <exception cref="System.ArgumentNullException">parametersFilter</exception>
		protected override void FillFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			// "Pre reconciled" maps to RcnType.ReconProposition. A proposal that has not been confirmed
			// counts as pre-reconciled.
			parametersFilter.Code = SR.PreReconciled;
			parametersFilter.AddFilterDetail<GlStatement, long, RcnBnkGl2Gl, long>(e => e.Results,
																		d => d.Result.ResTp, FilterOperator.Equal,
																		RcnType.ReconProposition.ToString("d"));
		}
	}

	/// <summary>
	/// Class to define GlStatement's predefined filter: "Cancelled".
	/// </summary>
	[FilterApplicability(Id = "3")]
	public class FilterGlStatementCancelled : BasePredefinedFilter<GlStatement, EntityFilterParameters>
	{
		/// <summary>
		/// Initializes the <see cref="FilterGlStatementCancelled"/> class.
		/// </summary>
		/// <param name="entityPathSuffix">The entity path suffix.</param>
		public FilterGlStatementCancelled(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Fills the filter.
		/// </summary>
		/// <param name="parametersFilter">The parameters filter.</param>
		protected override void FillFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			parametersFilter.Code = SR.Cancelled;
			// This matches on result type Cancelled in the same way the other status filters do. A
			// statement with several results can therefore appear under more than one status
			// filter.
			parametersFilter.AddFilterDetail<GlStatement, long, RcnBnkGl2Gl, long>(e => e.Results, d => d.Result.ResTp,
																		FilterOperator.Equal,
																		RcnType.Cancellation.ToString("d"));
		}
	}

	/// <summary>
	/// Class to define GlStatement's predefined filter: "Cancel Proposal".
	/// </summary>
	[FilterApplicability(Id = "4")]
	public class FilterGlStatementCancellProposal : BasePredefinedFilter<GlStatement, EntityFilterParameters>
	{
		/// <summary>
		/// Initializes the <see cref="FilterGlStatementCancellProposal"/> class.
		/// </summary>
		/// <param name="entityPathSuffix">The entity path suffix.</param>
		public FilterGlStatementCancellProposal(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Fills the filter.
		/// </summary>
		/// <param name="parametersFilter">The parameters filter.</param>
		protected override void FillFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			parametersFilter.Code = SR.CancellProposal;
			// "Cancel proposal" maps to ProposalForCancellation, not to Cancelled. These are
			// separate result types with separate filters.
			parametersFilter.AddFilterDetail<GlStatement, long, RcnBnkGl2Gl, long>(e => e.Results, d => d.Result.ResTp,
																		FilterOperator.Equal,
																		RcnType.CancellProposition.ToString("d"));
		}
	}

	/// <summary>
	/// Class to define GlStatement's predefined filter: "Not Reconciled".
	/// </summary>
	[FilterApplicability(Id = "5")]
	public class FilterGlStatementNotReconciled : BasePredefinedFilter<GlStatement, EntityFilterParameters>
	{
		/// <summary>
		/// Initializes the <see cref="FilterGlStatementNotReconciled"/> class.
		/// </summary>
		/// <param name="entityPathSuffix">The entity path suffix.</param>
		public FilterGlStatementNotReconciled(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		/// <summary>
		/// Fills the filter.
		/// </summary>
		/// <param name="parametersFilter">The parameters filter.</param>
		protected override void FillFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
			{
				throw new ArgumentNullException("parametersFilter");
			}

			parametersFilter.Code = SR.NotReconciled;
			// Keeps only statements with no linked results at all. A statement whose only results
			// are cancelled still has results, so it does not appear here.
			parametersFilter.AddFilter<GlStatement, long>(e => e.Results, FilterOperator.Null, "");
		}
	}
}
