/*
 * Adds a flows-information page to the editor layout of editable cash-flow generators. On that
 * page the entity's CashFlowsModel property is shown through the custom "CashFlowsEditor" data
 * type, inside a group laid out as a table. The property and page counters are passed by
 * reference, so each call carries on the numbering where the last one stopped.
 */
using System.Web;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Models.CashGrid;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    public class EditableCashFlowGeneratorVmConfigurator<T> : BaseCashFlowGeneratorVmConfigurator<T> where T : CashFlowsGenerator, IEntity<long>, IEditableCashFlowsGeneratorVM
    {


        protected virtual void ConfigureFlowsInformationPage(ref int i, ref int pi, PageGroup pageGroup)
        {
            // The post-increment gives this page the current index and leaves the next index for
            // any later page.
            var page = new Page(()=>SR.FlowsInformation, pi++);
            var groupFlows = new PropertyGroup(()=>SR.Flows, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), string.Empty, true, true, null, true, null);

            this.ConfigureFlowsTable(ref i, pageGroup, page, groupFlows);
        }

        protected void ConfigureFlowsTable(ref int i, PageGroup pageGroup, Page page, PropertyGroup groupFlows)
        {

            this.Define(e => e.Entity.CashFlowsModel)
                .SetPropertyOrder(i++)
                .SetGroup(groupFlows)
                .SetPageToGroup(pageGroup, page)
                .SetCustomDataType("CashFlowsEditor");
        }

    }
}
