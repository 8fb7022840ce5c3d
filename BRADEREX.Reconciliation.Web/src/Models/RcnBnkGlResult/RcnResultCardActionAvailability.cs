/*
 * A flags enum of modes and states in which a result card action is available, with one bit per
 * member.
 */
using BRADEREX.Reconciliation.BL.Data;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models;
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult {
	[Flags]
	public enum RcnResultCardActionAvailability {
		None = 0,
		InCreationMode = 1 << 0,
		InReadOnlyMode = 1 << 1,
		InEditMode = 1 << 2,
		InPreReconciledState = 1 << 3,
		/// <summary>
		/// Always is 1|2|4|8 = 15, so InPreCanceledState (16) and InPropositionsReadOnlyMode (32)
		/// are not included in it.
		/// </summary>
		Always = InCreationMode | InReadOnlyMode | InEditMode | InPreReconciledState,
		InPreCanceledState = 1 << 4,
		InPropositionsReadOnlyMode = 1 << 5
	}
}
