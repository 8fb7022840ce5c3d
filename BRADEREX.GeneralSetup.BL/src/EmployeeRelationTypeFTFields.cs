/*
 * Empty subclass of FullTextFieldsContainer for EmployeeRelationType, with no members added.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeRelationTypeFTFields : FullTextFieldsContainer<EmployeeRelationType>
	{
	}
}
