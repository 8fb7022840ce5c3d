/*
 * A generic contact entity holding a person name, notes, picture, department, job title and two
 * detail sets, phones and net addresses, plus its validator. Both sets are exposed through evented
 * wrappers set up as master-detail relations whose owner is Container, so Container should be
 * assigned before either set is read. The validator requires a valid Person and valid elements,
 * and allows at most one main entry per set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.GeneralSetup.BL
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("Contact", typeof(SR))]
	public class Contact<TDetailId, TDetailOwner, TNat, TCpt> : Cmp
		where TDetailId : IEquatable<TDetailId>
		where TDetailOwner : class
		where TNat : NetAddress<TDetailId, TDetailOwner>
		where TCpt : ContactPhone<TDetailId, TDetailOwner>
	{
		private PersonName _person;
		protected ISet<TCpt> _phones = new HashSet<TCpt>();
		private EventedSetWrapper<TCpt> _wrappedPhones;
		protected ISet<TNat> _netAddresses = new HashSet<TNat>();
		private EventedSetWrapper<TNat> _wrappedNetAddresses;

		/// <summary>
		/// The owner passed to both sets' master-detail setup and SetContainer calls.
		/// </summary>
		protected internal virtual TDetailOwner Container { get; set; }

		public virtual PersonName Person
		{
			// Assigning null is harmless: the next read creates an empty PersonName, so the getter
			// never returns null.
			get { return _person ?? (_person = new PersonName()); }
			set { _person = value; }
		}

		public virtual string Notes { get; set; }

		public virtual byte[] Picture { get; set; }

		 public virtual string Department { get; set; }

		public virtual string JobTitle { get; set; }

		public virtual ISet<TCpt> Phones
		{
			// The backing set and its wrapper are passed by ref so the helper can create or reuse
			// the wrapper.
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TCpt, TDetailId, TDetailOwner>(ref _phones, ref _wrappedPhones, Container); }
			set { EventedCollectionExtensions.SetContainer(ref _phones, ref _wrappedPhones, value, Container); }
		}

		public virtual ISet<TNat> NetAddresses
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TNat, TDetailId, TDetailOwner>(ref _netAddresses, ref _wrappedNetAddresses, Container); }
			set { EventedCollectionExtensions.SetContainer(ref _netAddresses, ref _wrappedNetAddresses, value, Container); }
		}
	}

	public class ContactValidator<T, TDetailId, TDetailOwner, TNat, TCpt> : ValidationDef<T>
		where T : Contact<TDetailId, TDetailOwner, TNat, TCpt>
		where TDetailId : IEquatable<TDetailId>
		where TDetailOwner : class
		where TNat : NetAddress<TDetailId, TDetailOwner>
		where TCpt : ContactPhone<TDetailId, TDetailOwner>
	{
		public ContactValidator()
		{
			Define(x => x.Person).NotNullable().And.IsValid();
			// A null set passes. Otherwise main items are counted: two main phones fail with
			// validator.hasOneMain, while zero or one pass.
			Define<TCpt>(x => x.Phones).Satisfy(s => s == null || s.Count(i => i.Main) <= 1).WithMessage("{validator.hasOneMain}").And.HasValidElements();
			Define<TNat>(x => x.NetAddresses).Satisfy(s => s == null || s.Count(i => i.Main) <= 1).WithMessage("{validator.hasOneMain}").And.HasValidElements();
		}
	}
}
