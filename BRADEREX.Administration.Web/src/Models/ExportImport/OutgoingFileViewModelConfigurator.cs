/*
 * Sets out the display card for an OutgoingFile, with one page group holding two pages. The first
 * page is selected and has a general group and a processing group; the second page holds the
 * creation and modification times. All shown fields are read-only except the file attachment, and
 * Hash and Id go to the form as hidden inputs. A shared counter numbers the fields in the order
 * they are defined.
 */
using System.Linq.Expressions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    public class OutgoingFileViewModelConfigurator : ViewModelConfigurator<OutgoingFile, long>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs first, and the definitions below are applied after it.
            base.InitializeCustomDisplay();

            // Each later Define pre-increments order, so the fields are numbered 1 for
            // ImportStructure up to 9 for ModificationDateTime.
            var order = 1;

            var pgMain = new PageGroup(0);
            // The main page gets index 0 and the additional page gets 1 through the pre-increment.
            var pgMainPageIndex = 0;
            var pgMainPage = new Page(() => ALRIMEX.Web.Main.SR.GeneralInformation, pgMainPageIndex, selected: true);
            var pgMainAdditional = new Page(()=>MiroLin.Web.SR.AdditionalInfo, ++pgMainPageIndex);
            var groupGeneral = new PropertyGroup(() => ALRIMEX.Web.Main.SR.GeneralInformation, true);


            // The structure lookup shows its Code, and the field cannot be edited.
            Define(x => x.Entity.ImportStructure)
                .SetLookupDisplayProperty((Structure x) => x.Code)
                .SetDisabled()
                .SetGroup(groupGeneral).SetPageToGroup(pgMain, pgMainPage)
                .SetPropertyOrder(order);


            // This is the only shown field without SetDisabled, so the attached file is the one
            // value a user can change.
            Define(x => x.Entity.FileStore)
                .SetSingleFileAttachment()
                .SetGroup(groupGeneral).SetPageToGroup(pgMain, pgMainPage)
                .SetPropertyOrder(++order);

            // The processing values fill this second group on the same main page, in order 3 to 7.
            var groupProcessing = new PropertyGroup(() => SR.Processing, true);

            Define(x => x.Entity.FileState)
                .SetDisabled()
                .SetGroup(groupProcessing).SetPageToGroup(pgMain, pgMainPage)
                .SetPropertyOrder(++order);
            Define(x => x.Entity.ErrorCode)
                .SetDisabled()
                .SetGroup(groupProcessing).SetPageToGroup(pgMain, pgMainPage)
                .SetPropertyOrder(++order);
            Define(x => x.Entity.ErrorMessage)
                .SetDisabled()
                .SetGroup(groupProcessing).SetPageToGroup(pgMain, pgMainPage)
                .SetPropertyOrder(++order);
            Define(x => x.Entity.Log)
                .SetDisabled()
                .SetGroup(groupProcessing).SetPageToGroup(pgMain, pgMainPage)
                .SetPropertyOrder(++order);
            Define(x => x.Entity.NumberOfEntitiesExported)
                .SetDisabled()
                .SetGroup(groupProcessing).SetPageToGroup(pgMain, pgMainPage)
                .SetPropertyOrder(++order);


            // The timestamps are put on the additional page with no property group, in order 8 and
            // 9.
            Define(x => x.Entity.CreationDateTime)
                .SetPageToGroup(pgMain, pgMainAdditional)
                .SetPropertyOrder(++order)
                .SetDisabled();
            Define(x => x.Entity.ModificationDateTime)
                .SetPageToGroup(pgMain, pgMainAdditional)
                .SetPropertyOrder(++order)
                .SetDisabled();

            // Hash and Id are given no page or order; they only carry their values through the
            // form.
            Define(x => x.Entity.Hash)
                .SetHiddenInput();
            Define(x => x.Entity.Id)
                .SetHiddenInput();

        }
    }
}
