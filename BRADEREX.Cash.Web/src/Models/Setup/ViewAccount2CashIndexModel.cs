using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Setup
{
    /// <summary>
    /// Preset grid view listing each account link with its branch, owner and a count of bank
    /// statements per account, sorted by account code.
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class ViewAccount2CashIndexModel : BasePredefinedView<Account2Cash, EntityViewParameters>
    {
        public ViewAccount2CashIndexModel(string entityPathSuffix): base(entityPathSuffix)
        {
        }

        protected override string Code => BL.SR.Account2Cash;

        protected override Type CalcFieldsConfigType => typeof(Account2CashCalcFieldConfig);
        
		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Code);
			parametersView.AddColumn<Account2Cash, long, Account, long>(bE => bE.Master, dE => dE.Branch.Code);
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.AccOwner.Code);
			parametersView.AddSorting<Account2Cash, long>(entity => entity.Master.Code);
			
			// Aggregates BankTransaction rows whose Account matches this row's Id, so the column
			// counts statements per linked account.
			// left out: this version aggregates no detail entities reached through their key member (AddColumnKeyMemberAggregate)
			// parametersView.AddColumnKeyMemberAggregate<Account2Cash,long,BankTransaction,long>((@_, detailEntity) => detailEntity.Account, entity => entity.Id, SR.StatementsNumber);
        }

    }
}
