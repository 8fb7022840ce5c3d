/*
 * Declares three functional rights for creating, updating and deleting one-time counterparties,
 * and the payment transfer rights node that adds them to the rights it inherits. Two static
 * delegates decide per entity whether a right must be checked. The create check applies to new
 * transfers and the update/delete check to saved ones, both only when IsCreOccPrty is set.
 * Is1CTPSwitchRO asks the rights processor from the IoC container whether the one-time
 * counterparty switch must be read-only for the current user.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.RightPolicy;

namespace BRADEREX.Cash.BL.Data.Payment
{
	[NotConditionable(Policy.SecPolicy | Policy.XEyePolicy)]
	[CheckTypes(CheckTypes.RUD)]
	public class CreateOneTimeCTPRight : SimpleRight<CreateOneTimeCTPRight>
	{
		/// <summary>
		/// The name will be displayed on localization in GUI for select, and will be stored inside Rights Catalog
		/// </summary>
		public override string Name => "R_CreateOneTimeCTP";
		public override string LocalizedName { get => SR.RightCreateOneTimeCTP; }
		public override short Value { get { return 93; } }
		public override FunctionalRightCategory Category { get { return FunctionalRightCategory.Modification; } }
	}

	[NotConditionable(Policy.SecPolicy | Policy.XEyePolicy)]
	[CheckTypes(CheckTypes.RUD)]
	public class UpdateOneTimeCTPRight : SimpleRight<UpdateOneTimeCTPRight>
	{
		/// <summary>
		/// The name will be displayed on localization in GUI for select, and will be stored inside Rights Catalog
		/// </summary>
		public override string Name => "R_UpdateOneTimeCTP";
		public override string LocalizedName { get => SR.RightUpdateOneTimeCTP; }
		public override short Value { get { return 94; } }
		public override FunctionalRightCategory Category { get { return FunctionalRightCategory.Modification; } }
	}

	[NotConditionable(Policy.SecPolicy | Policy.XEyePolicy)]
	[CheckTypes(CheckTypes.RUD)]
	public class DeleteOneTimeCTPRight : SimpleRight<DeleteOneTimeCTPRight>
	{
		/// <summary>
		/// The name will be displayed on localization in GUI for select, and will be stored inside Rights Catalog
		/// </summary>
		public override string Name => "R_DeleteOneTimeCTP";
		public override string LocalizedName { get => SR.RightDeleteOneTimeCTP; }
		public override short Value { get { return 95; } }
		public override FunctionalRightCategory Category { get { return FunctionalRightCategory.Modification; } }
	}

	[ClassId("46F7F5A1-FCFB-4346-80DB-17A3DA3B3616")]
	public class PaymentTransferRights : PaymentTransferBaseRights<PaymentTransfer>
	{
		/// <summary>
		/// Cache for ManageByUserRights; it is static, so it is filled once and shared by every
		/// instance.
		/// </summary>
		private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;
		public override string NodeName => SR.PaymentTransfer;

		/// <summary>
		/// The cast assumes a PaymentTransfer, so any other non-null entity type throws; &amp;&amp;
		/// binds tighter than ?:, so the result is Check only when all three conditions hold.
		/// </summary>
		public static readonly System.Func<IEntity, CheckRightsMode> NeedCheck1CTPRightOnCreate = (ent) => ent != null && ent.IsTransient() && ((PaymentTransfer)ent).IsCreOccPrty ? CheckRightsMode.Check : CheckRightsMode.NoCheck;
		public static readonly System.Func<IEntity, CheckRightsMode> NeedCheck1CTPRightOnUpdateDelete = (ent) => ent != null && !ent.IsTransient() && ((PaymentTransfer)ent).IsCreOccPrty ? CheckRightsMode.Check : CheckRightsMode.NoCheck;



		/// <summary>
		/// Returns true, meaning read-only, when the needed right is missing: the create right for
		/// a new transfer, the delete right for a saved one with an occasional counterparty, and
		/// the create right for a saved one without it. Anything that is not a PaymentTransfer
		/// gives false.
		/// </summary>
		public static bool Is1CTPSwitchRO(object entity)
		{
			var ent = entity as PaymentTransfer;
			if (ent == null)
				return false;

			var rightProc = IocContainer.Get<IFunctionalRightProcessor>();
			var isTransient = ent.IsTransient();

			if (isTransient)
			{
				return !rightProc.IsRightGranted<PaymentTransferRights>(typeof(CreateOneTimeCTPRight)).Granted;
			}
			else
			{
				if (ent.IsCreOccPrty)
				{
					if (!rightProc.IsRightGranted<PaymentTransferRights>(typeof(DeleteOneTimeCTPRight)).Granted)
						return true;
				}
				else
				{
					if (!rightProc.IsRightGranted<PaymentTransferRights>(typeof(CreateOneTimeCTPRight)).Granted)
						return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Built on first access from the base rights plus the three one-time counterparty rights,
		/// then reused from the static cache.
		/// </summary>
		public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manageByUserRights ?? (_manageByUserRights = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights,
			  new ISimpleRight[]
			  {
				  CreateOneTimeCTPRight.Inst,
				  UpdateOneTimeCTPRight.Inst,
				  DeleteOneTimeCTPRight.Inst
			  }));
	}

}
