/*
 * Limits NumCode to 40 characters, matching the NVARCHAR(40) parameter in the numbering SQL.
 */
using MiroLin.BL.Validation;

namespace BRADEREX.GeneralSetup.BL
{
	public class EntityEnumeratorValidator : ValidationDefEx<EntityEnumerator>
	{
		public EntityEnumeratorValidator()
		{
			Define(x => x.NumCode).MaxLength(40);
		}
	}
}
