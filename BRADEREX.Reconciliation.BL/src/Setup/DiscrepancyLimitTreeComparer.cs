/*
 * Orders discrepancy limits in the entity tree. It places one sort group ahead of the others, and
 * that group sorts by the listed limit fields in the order they are added.
 */
using MiroLin.Tech.BL.EntityTree;


namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Компараратор для сравнения лимитов, с учётом порядка сортировки полей
	/// </summary>
	public class DiscrepancyLimitTreeComparer : EntityTreeComparer<DiscrepancyLimit>
	{
		#region Методы

		/// <summary>
		/// Инициализация
		/// </summary>
		protected override void Init()
		{
			// Properties are compared in the order added, starting with currency and then account,
			// company, branch and bank.
			var groupBefore = new EntityTreeSortGroup<DiscrepancyLimit>();
			groupBefore.AddProperty(e => e.Currency);
			groupBefore.AddProperty(e => e.Account);
			groupBefore.AddProperty(e => e.Company);
			groupBefore.AddProperty(e => e.BankBranch);
			groupBefore.AddProperty(e => e.Bank);
			groupBefore.AddProperty(e => e.ApplicableIn);
			groupBefore.AddProperty(e => e.AmntCcy);
			groupBefore.AddProperty(e => e.Amount);
			groupBefore.AddProperty(e => e.IsPercentage);
			groupBefore.AddProperty(e => e.BalancingGlType);
			AddBeforeOtherGroup(groupBefore);
		}

		#endregion Методы
	}
}
