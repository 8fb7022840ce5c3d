/*
 * Sets the card layout for an ImportReject2SBy so that the master's state, line number and reasons
 * appear in the general information group, in that order.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;

namespace BRADEREX.GeneralSetup.Web.Models.ImportExport
{
    public class ImportReject2SByViewModelConfigurator : ViewModelConfigurator<ImportReject2SBy, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // startOrder is pre-incremented for each later property, giving orders 0, 1 and 2. A
            // property placed between them needs its own ++startOrder step to keep the sequence.
            var startOrder = 0;
            var generalInfoGroup = new PropertyGroup(()=>ALRIMEX.Web.Main.SR.GeneralInformation);

            Define(e=>e.Entity.Master.State)
                .SetPropertyOrder(startOrder)
                .SetGroup(generalInfoGroup);

            Define(e=>e.Entity.Master.LineNumber)
                .SetPropertyOrder(++startOrder)
                .SetGroup(generalInfoGroup);

            
            // Reasons is shown as a table field inside the group, using the same resource string
            // for both the display name and the table title.
            Define(e=>e.Entity.Master.Reasons)
                .SetDisplayName(MiroLin.Tech.BL.SR.Reasons)
                .SetTableField(MiroLin.Tech.BL.SR.Reasons, 
                    order: ++startOrder)
                .SetGroup(generalInfoGroup);
        }
    }
}
