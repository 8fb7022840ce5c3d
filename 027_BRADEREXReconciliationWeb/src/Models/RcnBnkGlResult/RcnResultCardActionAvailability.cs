using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Tools;
using FastEnum;
using MiroLin.BL;
using MiroLin.BL.Data;
using MiroLin.BL.Portable.Tools;
using MiroLin.BL.Traslations;
using MiroLin.BL.UI;
using MiroLin.BL.UI.ListTask;
using MiroLin.BL.Validators;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.List.ValueProvider;
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult {
	[Flags]
	public enum RcnResultCardActionAvailability {
		/// <summary>
		/// None is 0, so a flag check with HasFlag(None) is always true.
		/// </summary>
		None = 0,
		InCreationMode = 1 << 0,
		InReadOnlyMode = 1 << 1,
		InEditMode = 1 << 2,
		InPreReconciledState = 1 << 3,
		/// <summary>
		/// Always covers only the first four modes; the pre-canceled and propositions read-only
		/// bits were defined after it and are not part of Always.
		/// </summary>
		Always = InCreationMode | InReadOnlyMode | InEditMode | InPreReconciledState,
		InPreCanceledState = 1 << 4,
		InPropositionsReadOnlyMode = 1 << 5
	}
}
