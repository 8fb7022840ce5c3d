/*
 * Defines CRUD rights for EmployeeRelationType, shown under the localized EmployeeRelationType
 * text as node name.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[ClassId("F6F87573-EC1B-45FE-8231-E59FF1C13DAB")]
	public class EmployeeRelationTypeRights : CrudRights<EmployeeRelationType>
	{
		public override string NodeName => SR.EmployeeRelationType;
	}
}
