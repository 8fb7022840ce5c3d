/*
 * Stores a general-purpose address broken into postal parts: type, ZIP, country, province, city,
 * street, building, apartment, two free lines and a phone number. A validator requires only the
 * country.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;
using System.Linq.Expressions;


namespace BRADEREX.GeneralSetup.BL
{
	/// <summary>
	/// Адрес вообще (не нетовый, не географический и т.д.)
	/// </summary>
	[DisplayResource(typeof(SR))]
	public class Address : Cmp
	{
	    public virtual AddressType Type { get; set; }
		public virtual String Zip { get; set; }
		public virtual Country Country { get; set; }
		public virtual String Province { get; set; }
		public virtual String City { get; set; }
		public virtual String Street { get; set; }
		public virtual String Building { get; set; }
       /// <summary>
       /// Квартира/офис/Делопроизводство
       /// </summary>
		public virtual String Appartment { get; set; }
		public virtual String Line1 { get; set; }
		public virtual String Line2 { get; set; }
        /// <summary>
        /// Контактный телефон
        /// </summary>
	    public virtual String PhoneNumber { get; set; }
	}

	public class AddressValidator : NHibernate.Validator.Cfg.Loquacious.ValidationDef<Address>
	{

		public AddressValidator()
		{
			// Country is the only rule defined here, so an address whose text fields and type are
			// all empty still passes validation.
			Define(x => x.Country).NotNullable();
		}
	}
}
