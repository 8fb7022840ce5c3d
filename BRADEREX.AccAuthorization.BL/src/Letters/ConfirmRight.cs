/*
 * Declares four operation-category rights for confirm, archive, make-lapsed and
 * regenerate-by-rule. Each is a SimpleRight over its own type and answers only through constant
 * overrides: a fixed internal name, a display name read from SR, and a short value. The classes
 * share no state and need no call order.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.AccAuthorization.BL.Letters {
	[NotConditionable]
	[CheckTypes(CheckTypes.Custom)]
	public class ConfirmRight:SimpleRight<ConfirmRight> {
		/// <summary>
		/// Name is a fixed R_-prefixed key. LocalizedName is kept separate and comes from the SR
		/// resources on each get.
		/// </summary>
		public override string Name { get { return "R_Confirm"; } }
		public override string LocalizedName { get { return SR.FR_Confirm; } }
		/// <summary>
		/// Together with 31, 32 and 33 below, this makes a consecutive run starting at 30.
		/// SendRight uses 20.
		/// </summary>
		public override short Value { get { return 30; } }
		public override FunctionalRightCategory Category {
			get { return FunctionalRightCategory.Operation; }
		}
	}

#region  ArchiveRight

	[NotConditionable]
	[CheckTypes(CheckTypes.Custom)]
	public class ArchiveRight : SimpleRight<ArchiveRight> {
		public override string Name { get { return "R_Archive"; } }
		public override string LocalizedName { get { return SR.FR_Archive; } }
		public override short Value { get { return 31; } }
		public override FunctionalRightCategory Category {
			get { return FunctionalRightCategory.Operation; }
		}
	}
#endregion

#region  MakeLapsedRight
	[NotConditionable]
	[CheckTypes(CheckTypes.Custom)]
	public class MakeLapsedRight : SimpleRight<MakeLapsedRight> {
		public override string Name { get { return "R_MakeLapsed"; } }
		public override string LocalizedName { get { return SR.FR_MakeLapsed; } }
		public override short Value { get { return 32; } }
		public override FunctionalRightCategory Category {
			get { return FunctionalRightCategory.Operation; }
		}
	}
#endregion

#region  RegenerateByRuleRight
	/// <summary>
	/// Same shape as the rights above; only the name, the resource key and the value 33 differ.
	/// </summary>
	[NotConditionable]
	[CheckTypes(CheckTypes.Custom)]
	public class RegenerateByRuleRight : SimpleRight<RegenerateByRuleRight> {
		public override string Name { get { return "R_RegenerateByRule"; } }
		public override string LocalizedName { get { return SR.FR_RegenerateByRule; } }
		public override short Value { get { return 33; } }
		public override FunctionalRightCategory Category {
			get { return FunctionalRightCategory.Operation; }
		}
	}
	#endregion
}
