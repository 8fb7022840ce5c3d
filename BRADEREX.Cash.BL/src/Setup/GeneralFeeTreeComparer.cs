/*
 * Defines the sort order of GeneralFee objects in an entity tree. It builds one sort group over
 * currency, subcategory, cost fields, calculation type and steps, and registers that group ahead
 * of other groups.
 */
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Компаратор для сравнения двух объектов GeneralFee
	/// </summary>
	public class GeneralFeeTreeComparer : EntityTreeComparer<GeneralFee>
	{
		/// <summary>
		/// Инициализировать
		/// </summary>
		protected override void Init()
		{
			var group = new EntityTreeSortGroup<GeneralFee>();
			group.AddProperty(e => e.Currency);
			group.AddProperty(e => e.FlowSubcategory);
			group.AddProperty(e => e.FixedCost);
			group.AddProperty(e => e.UnitCost);
			group.AddProperty(e => e.MinimumCost);
			group.AddProperty(e => e.MaximumCost);
			group.AddProperty(e => e.CalculationType);
			group.AddProperty(e => e.FeeSteps);

			AddBeforeOtherGroup(group);
		}
	}
}
