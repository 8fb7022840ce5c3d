using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	/// <summary>
	/// Optional extender: an identifier type may have no payment row at all.
	/// </summary>
	[OptionalExtender]
	public class IdentifierType2Payment : MiroLin.BL.EntityExtender<IdentifierType, short>
	{
		/// <summary>Код из DTS для регистрации в отчетах </summary>
		public virtual string DtsIdentifierCode
		{
			get;
			set;
		}
	}
}
