/*
 * Builds predefined view 2 for intercompany Account2Cash rows, sorted by master code. Its columns
 * are the master code, the related company code read by treating Master as an IntercoAccount, and
 * the owner code. It declares the calculated-field config type but adds no calculated columns.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Setup
{
	[ViewApplicability(Id = "2")]
	public class ViewAccount2CashInterco : BasePredefinedView<Account2Cash, EntityViewParameters>
    {
        public ViewAccount2CashInterco(string entityPathSuffix): base(entityPathSuffix)
        {
        }

        protected override string Code => SR.IntercoAccounts;

        protected override Type CalcFieldsConfigType => typeof(Account2CashCalcFieldConfig);
        
		protected override void FillView(EntityViewParameters parametersView, MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig calcFieldsConfig)
        {
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
			
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.Code);
			// Where the other views read Branch through Master as an Account, this one reads
			// RelatedCmp through Master as an IntercoAccount.
			parametersView.AddColumn<Account2Cash, long, IntercoAccount, long>(bE => bE.Master, dE => dE.RelatedCmp.Code);
			parametersView.AddColumn<Account2Cash, long>(entity => entity.Master.AccOwner.Code);
			parametersView.AddSorting<Account2Cash, long>(entity => entity.Master.Code);
        }
    }
}
