/*
 * Holds a person's name as a component with title, first, middle, last and suffix parts. Its
 * validator defines no rules of its own.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using NHibernate.Validator.Cfg.Loquacious;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("PersonName", typeof(SR))]
	public class PersonName : Cmp
	{
		public virtual string Title { get; set; }
		public virtual string First { get; set; }
		public virtual string Middle { get; set; }
		public virtual string Last { get; set; }
		public virtual string Suffix { get; set; }
	}
	public class PersonNameValidator : ValidationDef<PersonName>
	{
	}
}
