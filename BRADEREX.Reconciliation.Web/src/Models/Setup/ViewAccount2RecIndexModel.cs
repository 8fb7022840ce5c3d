/*
 * Defines view "1", the general Account2Rec list, with a fixed code string where the other views
 * use a localized one. It shows the master account code, branch code and owner code, sorted by
 * master code. It adds no calculated columns, so calcFieldsConfig goes unused. It also adds a
 * Count aggregate of BnkStatement rows whose Account matches the entity's Id, captioned
 * SR.StatementsNumber. For example, an account with three statements shows 3.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using System;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{

    [ViewApplicability(Id = "1")]
    public class ViewAccount2RecIndexModel : BasePredefinedView<Account2Rec, EntityViewParameters>
    {
        public ViewAccount2RecIndexModel(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code
        {
            get { return "Account2Rec"; }
        }

        protected override Type CalcFieldsConfigType
        {
            get { return typeof(Account2RecCalcFieldConfig); }
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }


            //#> Columns

            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.Code);
            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.Branch.Code);
            parametersView.AddColumn<Account2Rec, long>(entity => entity.Master.AccOwner.Code);


            //#> Sorting

            parametersView.AddSorting<Account2Rec, long>(entity => entity.Master.Code);


            //#> AggregateFunction

            parametersView.AddColumnKeyMemberAggregate<Account2Rec, long, BnkStatement, long>((_, detailEntity) => detailEntity.Account,
                entity => entity.Id, SR.StatementsNumber, AggregateFunction.Count);
        }
    }
}
