/*
 * Card model for movable leasing that reuses the shared transaction card view and takes its title
 * from a localized resource string.
 */
using AutoMapper;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Validation.Editability;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Models.Transactions
{
    using SR = RALRENEX.BL.SR;

	/// <summary>
	/// The generic base is given MovableLeasingVmConfigurator.
	/// </summary>
	public class MovableLeasingCardModel : WithAttachemntsCardModel<MovableLeasingVmConfigurator>
	{
		public override string GetCardName()
		{
            // This is the common view name, not one specific to leasing.
            return "_CommonTransactionCard";
		}
		public override string GetEntityTitle()
		{
			return SR.MovableLeasing;
		}
	}
}
