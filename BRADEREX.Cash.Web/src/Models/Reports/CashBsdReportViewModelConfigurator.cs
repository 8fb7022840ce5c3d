using System.ComponentModel.DataAnnotations;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

using MiroLin.BL;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

using BRADEREX.Cash.BL.Reporting;
using ALRIMEX.Web.Main.Models.ReportModel;

using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Tech.BL;
using BRADEREX.Cash.BL;

namespace BRADEREX.Cash.Web.Models.Reports
{
    public class CashBsdReportViewModelConfigurator : BaseBsdReportViewModelConfigurator<CashBsdReport, long>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity((x) => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            int i = 0;
            PropertyGroup generalGroup = new PropertyGroup(null, layoutBuilder: new TableLayoutBuilder(propertiesLayoutBuilder: new PropertiesLayoutBuilder()));

            Define(m => m.Entity.Code).SetPropertyOrder(i++).SetGroup(generalGroup);
            Define(m => m.Entity.Description).SetPropertyOrder(i++).SetGroup(generalGroup);
            Define(m => m.Entity.MainEntity).SetPropertyOrder(i++).SetGroup(generalGroup);
            Define(m => m.Entity.ChildEntity).SetPropertyOrder(i++).SetGroup(generalGroup);
            this.ConfigureAttachment(e => e.Entity.Files, i, false);
#if !GENERATE_PROPERTIES
            Define(m => m.Entity.Id).SetHiddenInput(false);
#endif
        }

        public static new System.Collections.Generic.IDictionary<string, string> GetIdentifierForBatchUpdate()
        {
            return GetIdentifierForBatchUpdate(new System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<PropertyFunc>, string>()
            {
                {
                    p => p.Entity.Id, BRADEREX.Cash.BL.SR.Id
                },
                {
                    p => p.Entity.Description, null
                }
            });
        }
    }
}
