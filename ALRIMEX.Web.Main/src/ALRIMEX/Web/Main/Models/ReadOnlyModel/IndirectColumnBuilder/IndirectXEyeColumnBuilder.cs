/*
 * Column builder for XEye tickets: an eye icon linked to the active process description, plus the
 * URL of the latest XEye statuses passed as extra data.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.XEye;
using ALRIMEX.Web.Main.Controllers.ExtentionController;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder
{
	public class IndirectXEyeColumnBuilder : BaseIndirectColumnBuilder<XEyeTicket, IXEyesController<int>>
	{
		// The 0 only satisfies the signature; the row's id is appended to the link as a template.
		public IndirectXEyeColumnBuilder() : base("glyphicon-eye-open", x => x.GetActiveProcessDescription(0))
		{
		}

		/// <summary>
		/// The base data is extended with the "GetLastXEyeStatuses" URL; Dictionary.Add throws if
		/// the base already holds that key.
		/// </summary>
		protected override Dictionary<string, object> GetAdditionalData(Type entityType, BaseModelContext modelContext)
		{
			var dict = base.GetAdditionalData(entityType, modelContext);
			var url = GetLinkOnExtensionControllerAction<IXEyesController<int>>(entityType, modelContext,
				x => x.GetLastXEyeStatuses(null));
			
			dict.Add("GetLastXEyeStatuses", url);

			return dict;
		}
	}
}
