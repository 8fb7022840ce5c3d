/*
 * The send right is an operation-category SimpleRight with the fixed name R_Send, a label from
 * SR.FR_Send and the value 20.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.AccAuthorization.BL.Letters {
	[NotConditionable]
	[CheckTypes(CheckTypes.Custom)]
	public class SendRight:SimpleRight<SendRight> {
		public override string Name { get { return "R_Send"; } }
		public override string LocalizedName { get { return SR.FR_Send; } }
		public override short Value { get { return 20; } }
		public override FunctionalRightCategory Category {
			get { return FunctionalRightCategory.Operation; }
		}
	}
}
