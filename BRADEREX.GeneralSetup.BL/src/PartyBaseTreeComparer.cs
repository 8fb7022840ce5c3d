/*
 * Configures how parties are compared as entity trees. Init builds two sort groups of property
 * selectors, registering the main group before the other groups and the technical group after
 * them. ConfigureMainGrp adds Notes and the party's Identifiers, Addresses and NetAddresses
 * collections, and ConfigureTechGrp adds PartyType. Both are virtual, so a derived comparer can
 * add or replace selectors before its group is registered.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.GeneralSetup.BL
{
	public abstract class PartyBaseTreeComparer<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress> :
		EntityTreeComparer<TParty>
		where TParty : PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>
		where TOrganizationIdentifier : OrganizationIdentifier<int, TParty>
		where TOrganizationAddress : OrganizationAddress<int, TParty>
		where TNetAddress : NetAddress<long, TParty>
	{
		protected override void Init()
		{
			var mainGrp = new EntityTreeSortGroup<TParty>();
			ConfigureMainGrp(mainGrp);
			this.AddBeforeOtherGroup(mainGrp);
			var techGrp = new EntityTreeSortGroup<TParty>();
			ConfigureTechGrp(techGrp);
			this.AddAfterOtherGroup(techGrp);
		}

		protected virtual void ConfigureMainGrp(EntityTreeSortGroup<TParty> mainGrp)
		{
			if (mainGrp == null)
				throw new ArgumentNullException(nameof(mainGrp));
			// Each selector is built as an expression tree from a getter looked up by name. If a
			// name is not found, GetMethod returns null and Expression.Property throws. Notes is
			// read through the non-generic PartyBase, and the three collections through the closed
			// generic PartyBase.
			var prm = Expression.Parameter(typeof(TParty), "e");
			mainGrp.AddProperty(Expression.Lambda<Func<TParty, object>>(
				Expression.Property(prm, typeof(PartyBase).GetMethod("get_Notes")),
				new ParameterExpression[] { prm }));
			prm = Expression.Parameter(typeof(TParty), "e");
			mainGrp.AddProperty(Expression.Lambda<Func<TParty, object>>(
				Expression.Property(prm, typeof(PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>).GetMethod("get_Identifiers")),
				new ParameterExpression[] { prm }));
			prm = Expression.Parameter(typeof(TParty), "e");
			mainGrp.AddProperty(Expression.Lambda<Func<TParty, object>>(
				Expression.Property(prm, typeof(PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>).GetMethod("get_Addresses")),
				new ParameterExpression[] { prm }));
			prm = Expression.Parameter(typeof(TParty), "e");
			mainGrp.AddProperty(Expression.Lambda<Func<TParty, object>>(
				Expression.Property(prm, typeof(PartyBase<TParty, TOrganizationIdentifier, TOrganizationAddress, TNetAddress>).GetMethod("get_NetAddresses")),
				new ParameterExpression[] { prm }));
		}

		protected virtual void ConfigureTechGrp(EntityTreeSortGroup<TParty> techGrp)
		{
			if (techGrp == null)
				throw new ArgumentNullException(nameof(techGrp));
			// PartyType is a value type, so its getter is wrapped in Expression.Convert to box it.
			// Without the conversion, typing the lambda body as object makes Expression.Lambda
			// throw.
			var prm = Expression.Parameter(typeof(TParty), "e");
			techGrp.AddProperty(
				Expression.Lambda<Func<TParty, object>>(
					Expression.Convert(
						Expression.Property(prm, typeof(PartyBase).GetMethod("get_PartyType")), typeof(object)),
					new ParameterExpression[] { prm }));
		}
	}
}
