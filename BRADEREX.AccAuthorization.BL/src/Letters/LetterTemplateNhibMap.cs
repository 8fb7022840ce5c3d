/*
 * Maps the LetterTemplate entity to the LTTMPL table through NHibernate mapping-by-code.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;

namespace BRADEREX.AccAuthorization.BL.Letters
{
	public class LetterTemplateNhibMap : ClassMapping<LetterTemplate>
	{
		public LetterTemplateNhibMap()
		{
			this.TableName("LTTMPL");
		}
	}
}
