/*
 * Empty subclass of FullTextFieldsContainer for EmployeeRelation, with no members added.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL
{
	public class Boss2EmployeeRelationFTFields : FullTextFieldsContainer<EmployeeRelation>
	{
	}
}
