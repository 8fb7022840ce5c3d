/*
 * Declares a predefined master-detail view over AccAuth delegation records. Each row shows the
 * account, the delegatee's name, the operation type, the upper limit, the dates and the status,
 * and rows are grouped by Status. FillView also attaches a detail member that links AccAuthLetter
 * records through their Authorisations.
 */
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Linq;
using System.Web;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [ViewApplicability(Id = "8")]
    public class ViewAccAuthLetterDetails : BasePredefinedView<AccAuth, EntityViewParameters>
    {
        public ViewAccAuthLetterDetails(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        protected override string Code => SR.LetterDetails;

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<AccAuth, long>(entity => entity.Account.Master.Code);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.First);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Delegatee.Master.Contact.Person.Last);
            parametersView.AddColumn<AccAuth, long>(entity => entity.OperationType.Code);
            // Only the upper limit is shown here; LimitMin and the signature description, which
            // the other full delegation views include, are left out.
            parametersView.AddColumn<AccAuth, long>(entity => entity.LimitMax);
            parametersView.AddColumn<AccAuth, long>(entity => entity.StartDate);
            parametersView.AddColumn<AccAuth, long>(entity => entity.EndDate);
            parametersView.AddColumn<AccAuth, long>(entity => entity.Status);
            parametersView.AddGrouping<AccAuth, long>(entity => entity.Status);
            // The type arguments give the master and detail entity types with their key types; the
            // lambda ignores its first parameter and selects Authorisations from the AccAuthLetter
            // side.
            parametersView.AddDetailMember<AccAuth, long, AccAuthLetter, long>((@_, detailEntity) => detailEntity.Authorisations);

        }
    }
}
