/*
 * Orders spot exchange properties into groups for an entity tree. Rate and delivery fields join
 * the base class's main group, while margin, mirror and interco fields form their own group placed
 * before the other group.
 */
using System;
using MiroLin.Tech.BL.EntityTree;
using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL.Data.Exchange
{

	public class SpotExchangePropertiesTreeComparer : TransactionPropertiesTreeComparer<SpotExchangeProperties>
	{
		protected override void Init()
		{
			base.Init();
			var intercoGrp = new EntityTreeSortGroup<SpotExchangeProperties>();
			AddPropsToIntercoGrp(intercoGrp);
			AddBeforeOtherGroup(intercoGrp);
		}

		protected override void AddPropsToMainGrp(EntityTreeSortGroup<SpotExchangeProperties> mainAmtGrp)
		{
			if(mainAmtGrp == null)
				throw new ArgumentNullException("mainAmtGrp");

			base.AddPropsToMainGrp(mainAmtGrp);
			// These are appended after the properties the base class adds to the main group.
			mainAmtGrp.AddProperty(e => e.AppliedRate);
			mainAmtGrp.AddProperty(e => e.QP);
			mainAmtGrp.AddProperty(e => e.RateDate);
			mainAmtGrp.AddProperty(e => e.DeliveryDate);
		}

		/// <summary>
		/// This method is static because it only fills the group it is given; a null group throws
		/// instead of silently adding nothing.
		/// </summary>
		protected static void AddPropsToIntercoGrp(EntityTreeSortGroup<SpotExchangeProperties> intercoGrp)
		{
			if(intercoGrp == null)
				throw new ArgumentNullException("intercoGrp");

			intercoGrp.AddProperty(e => e.Margin);
			intercoGrp.AddProperty(e => e.Mirror);
			intercoGrp.AddProperty(e => e.IntercoAccounts);
			intercoGrp.AddProperty(e => e.IntercoFlowsType);
			intercoGrp.AddProperty(e => e.IntercoCcyType);
			intercoGrp.AddProperty(e => e.IntercoInitialAccountCmp);
			intercoGrp.AddProperty(e => e.IntercoInitialAccountCntrp);
			intercoGrp.AddProperty(e => e.IntercoCntrvAccountCmp);
			intercoGrp.AddProperty(e => e.IntercoCntrvAccountCntrp);
		}
	}
}
