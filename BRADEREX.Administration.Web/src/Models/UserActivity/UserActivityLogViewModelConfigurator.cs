/*
 * Sets the card layout for a user activity log entry. The card has no actions, and its fields are
 * numbered in display order from EventDateTime through ExceptionStackTrace. Event and
 * AdditionalData are shown as HTML. Those two, plus the request and exception fields, get the
 * "textbox" HTML attribute.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.UserActivity
{
	public class UserActivityLogViewModelConfigurator : ViewModelConfigurator<UserActivityLog, int>
	{
		#region Overrides

		/// <summary>
		/// Empty, so the card gets no actions.
		/// </summary>
		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			// Pre-incremented on every Define, so EventDateTime gets 1 and ExceptionStackTrace
			// gets 10; inserting a line shifts the numbers of all later fields.
			int orderId = 0;
			Define(e => e.Entity.EventDateTime).SetPropertyOrder(++orderId);
			Define(e => e.Entity.User).SetPropertyOrder(++orderId);
			Define(e => e.Entity.UserIP).SetPropertyOrder(++orderId);

			Define(e => e.Entity.EventDuration).SetPropertyOrder(++orderId);
			Define(e => e.Entity.Status).SetPropertyOrder(++orderId);

			Define(e => e.Entity.Event).SetPropertyOrder(++orderId).SetDataType(DataType.Html).SetAdditionalHtmlAttributes("textbox");
			Define(e => e.Entity.AdditionalData).SetPropertyOrder(++orderId).SetDataType(DataType.Html).SetAdditionalHtmlAttributes("textbox");
			Define(e => e.Entity.RequestParams).SetPropertyOrder(++orderId).SetAdditionalHtmlAttributes("textbox");
			Define(e => e.Entity.ExceptionMessage).SetPropertyOrder(++orderId).SetAdditionalHtmlAttributes("textbox");
			Define(e => e.Entity.ExceptionStackTrace).SetPropertyOrder(++orderId).SetAdditionalHtmlAttributes("textbox");
		}

		#endregion
	}
}
