/*
 * Validates an organization address by requiring Addr to be set and by running on it the rules
 * defined for the Address object itself.
 */
using System;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
	public class OrganizationAddressValidator<T, TId, TOwner>
		: ValidationDef<T> where T : OrganizationAddress<TId, TOwner> where TId : IEquatable<TId>
	{
		public OrganizationAddressValidator()
		{
		    Define(x => x.Addr).NotNullable().And.IsValid();
		}
	}
}
