/*
 * Contract for the delegation controller helper. It covers lookup lists for operation types and
 * periods, letter queries for one delegation, and a read-only check. It also covers cancel,
 * approve and disapprove actions, plus the current user. Implementations must also be disposable.
 */
using System;
using System.Collections.Generic;

using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;

using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
	public interface IAccAuthControllerHelper: IControllerHelper, IDisposable
	{
		IReadOnlyCollection<object> GetOperationTypes();
		IReadOnlyCollection<object> GetPeriods();

		IReadOnlyCollection<AccAuthLetter> GetLettersFor(AccAuth delegation);
		IReadOnlyCollection<AccAuthLetter> GetNoneDraftLettersFor(AccAuth delegation, bool includeLapsed = true);
		bool IsAccAuthReadOnly(AccAuth delegation);

		void CancelDelegation(long[] ids);
		/// <summary>
		/// Approve and disapprove each come in an array overload and a single-id overload returning
		/// a string, while cancel accepts only an array and returns nothing.
		/// </summary>
		string ApproveForUser(long[] ids);
		string ApproveForUser(long id);
		string DisapproveForUser(long[] ids);
		string DisapproveForUser(long id);

		User CurrentUser { get; }
	}
}
