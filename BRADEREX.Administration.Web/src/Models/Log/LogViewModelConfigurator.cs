/*
 * Configures view models for MiroLin.Tech.BL.Logging.Log entities keyed by int, keeping the base
 * configurator's behaviour except for card actions.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.Log
{
	public class LogViewModelConfigurator : ViewModelConfigurator<MiroLin.Tech.BL.Logging.Log, int>
	{
		#region Overrides

		/// <summary>
		/// Left empty and without a base call, so this override adds no actions and ignores both
		/// model and customAvailability.
		/// </summary>
		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
		}

		#endregion
	}
}
