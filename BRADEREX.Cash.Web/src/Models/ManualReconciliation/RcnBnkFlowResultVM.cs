/*
 * Moves one reconciliation result between its stored entity and an editable form that adds
 * unsigned and debit views of its two sums. Initialize copies the entity's fields and both link
 * lists into the view model. MapToModel later writes those values back onto Owner, which must be
 * set first. The link lists are copied item by item, so the two objects never share link
 * instances.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Validation;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
	[DisplayEntityName("ReconciliationResult", typeof(SR))]
	public class RcnBnkFlowResultVM : RcnBnkFlowResult, IViewModel<RcnBnkFlowResult>
	{
		/// <summary>
		/// The amount without its sign, e.g. a Sum1 of -250.00 gives 250.00. The sign is reported
		/// separately by IsSum1Debit.
		/// </summary>
		public decimal Sum1Abs{
			get{
				return Math.Abs(this.Sum1);
			}
			// The setter ignores the value, so a posted Sum1Abs can never change Sum1.
			set{
			}
		}
		public decimal Sum2Abs{
			get{
				return Math.Abs(this.Sum2);
			}
			set{
			}
		}
		
		/// <summary>
		/// A negative sum counts as a debit. Zero and positive sums give false.
		/// </summary>
		public bool IsSum1Debit{
			get{
				return this.Sum1 < 0;
			}
			set{
			}
		}
		
		public bool IsSum2Debit{
			get{
				return this.Sum2 < 0;
			}
			set{
			}
		}

		public bool UseVMValidationOnModelBind { get; set; }

		/// <summary>
		/// Removes from the owner's lists the links the view model no longer holds and adds copies
		/// of the others; a link the owner already holds (same id) is kept, so each stays once.
		/// </summary>
		private void MapTo(IEntity entity)
		{
			// A null entity fails at the first assignment below. An entity that is not an
			// RcnBnkFlowResult fails at this cast.
			RcnBnkFlowResult source = (RcnBnkFlowResult)entity;

			source.Account = Account;

			source.ReconciliationDate = ReconciliationDate;

			source.Discrepancy = Discrepancy;
			source.IsDiscrepancyDebit = IsDiscrepancyDebit;
			source.Sum1 = Sum1;
			source.Sum2 = Sum2;

			source.ResTp = ResTp;
			source.IsManual = IsManual;
			source.Rule = Rule;
			source.Process = Process;
			source.Run = Run;
			source.ResNum = ResNum;

			// ToList takes a snapshot first, because removing items while Except still enumerates
			// the same list would throw.
			foreach (var link in source.Entities1.Except(Entities1).ToList()) source.Entities1.Remove(link);
			foreach ( var childEnt in Entities1)
			{
				// New link objects are built so the owner's list holds its own instances, not the
				// view model's.
				var destEnt = new RcnBnkFlow2Bnk();
				destEnt.Id = childEnt.Id;
				destEnt.Ent = childEnt.Ent;
				destEnt.Result = childEnt.Result;
				source.Entities1.Add(destEnt);
			}
			foreach (var link in source.Entities2.Except(Entities2).ToList()) source.Entities2.Remove(link);
			foreach (var childEnt in Entities2)
			{
				var destEnt = new RcnBnkFlow2Flow();
				destEnt.Id = childEnt.Id;
				destEnt.Ent = childEnt.Ent;
				destEnt.Result = childEnt.Result;
				source.Entities2.Add(destEnt);
			}
		}
		public void Initialize(IEntity entity)
		{
			if (ReferenceEquals(entity, null))
			{
				throw new ArgumentNullException("entity");
			}
			RcnBnkFlowResult destination = (RcnBnkFlowResult)entity;
			this.Account = destination.Account;
			this.ReconciliationDate = destination.ReconciliationDate;
			this.Discrepancy = destination.Discrepancy;
			this.IsDiscrepancyDebit = destination.IsDiscrepancyDebit;
			this.Sum1 = destination.Sum1;
			this.Sum2 = destination.Sum2;
			this.ResTp = destination.ResTp;
			this.IsManual = destination.IsManual;
			this.Rule = destination.Rule;
			this.Process = destination.Process;
			this.Run = destination.Run;
			this.ResNum = destination.ResNum;	
			// Id and Ver come in here, but MapTo never writes them back, so the owner keeps its
			// own identity and version.
			this.Id = destination.Id;
			this.Ver = destination.Ver;			
			foreach (var childEnt in destination.Entities1)
			{
				var destEnt = new RcnBnkFlow2Bnk();
				destEnt.Id = childEnt.Id;
				destEnt.Ent = childEnt.Ent;
				destEnt.Result = childEnt.Result;
				this.Entities1.Add(destEnt);
			}
			foreach (var childEnt in destination.Entities2)
			{
				var destEnt = new RcnBnkFlow2Flow();
				destEnt.Id = childEnt.Id;
				destEnt.Ent = childEnt.Ent;
				destEnt.Result = childEnt.Result;
				this.Entities2.Add(destEnt);
			}
		}

		// IViewModel implementation
		public IEntity Owner { get; set; }

		/// <summary>
		/// Owner must be assigned before this call, usually with the entity passed to Initialize.
		/// </summary>
		public void MapToModel()
		{
			this.MapTo(this.Owner);
		}

		public bool Default { get; set; } = true;

		public bool WithExtenders { get; set; } = true;

		
	}
}
