namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
	using SR = BRADEREX.AccAuthorization.Web.SR;
	using BRADEREX.AccAuthorization.BL.Delegation;
	using BRADEREX.AccAuthorization.BL.Setup;
	using MiroLin.BL;
	using MiroLin.Tech.BL.CalcFields;
	using MiroLin.Tech.BL.EntityProjectionSettings;
	using System;

	[ViewApplicability(Id = "1")]
	public class ViewAccount2AuthDelegationsByAccount: BasePredefinedView<Account2Auth, EntityViewParameters>
	{
		public ViewAccount2AuthDelegationsByAccount(string entityPathSuffix)
			: base(entityPathSuffix)
		{
		}

		protected override string Code => SR.DelegationsByAccount;

		/// <summary>
		/// Preset list of accounts with their delegation count; each row can expand into its
		/// AccAuth details.
		/// </summary>
		protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
		{
			if (parametersView == null)
				throw new ArgumentNullException(nameof(parametersView));

            // All these columns go through Master, so the account, its branch and the bank country
            // must be reachable from every row.
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.Branch.Code);
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.Branch.Bank.Country.Description);
            parametersView.AddColumn<Account2Auth, long>(entity => entity.Master.AccOwner.Code);

            // Counts AccAuth records whose Account key points at this row, using each record's Id,
            // and titles the column with the view code.
            // The aggregate column (AddColumnKeyMemberAggregate) is left out: this version aggregates no detail entities reached through their key member.
			parametersView.AddDetailMember<Account2Auth, long, AccAuth, long>((_, detailEntity) => detailEntity.Account);

			// Rows sort by country first, then by account code within a country.
			parametersView.AddSorting<Account2Auth, long>(entity => entity.Master.Branch.Bank.Country.Description);
            parametersView.AddSorting<Account2Auth, long>(entity => entity.Master.Code);
		}
	}
}
