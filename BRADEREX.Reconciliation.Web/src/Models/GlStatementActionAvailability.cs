/*
 * A flags enum with one member, IsBalancingOrigin, which uses bit value 8.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.BL;
using MiroLin.Tech.BL.Data;
using MiroLin.Tools;
using System;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models {
	[Flags]
	public enum GlStatementActionAvailability {
		IsBalancingOrigin = 8,
	}
}
