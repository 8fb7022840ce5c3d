/*
 * Sets up the card for BnkFileStatementLink2CashVm. Its one override, InitializeCustomDisplay,
 * calls the base and then defines display settings for each view-model property in turn. A running
 * counter gives the shown properties consecutive positions, and read-only values are disabled.
 * Import errors get their own titled group and are shown as a three-column table of level,
 * description and property name. The view-model flag properties and Owner are marked to be
 * skipped.
 */
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.BankArea;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    ///  Представляет собой **единственный для системы конфигуратор**, который, в зависимости от конкретного экземпляра отображаемой сущности, 
    ///  в зависимости от состояния последней и в зависимости от пользователя системы,
    ///  предоставляет описание последующей генерации карточки конкретного экземпляра данной сущности
    ///  </summary>
    public class BnkFileStatementLink2CashVmConfigurator : ExtenderVMConfigurator<BnkFileStatementLink2CashVm, long>
    {
        /// <summary>
        /// Производит прототипную инициализацию свойств модели представления, <br/>
        /// которая НЕ зависит от текущего состояния модели данных ЕЕ текущего пользователя.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base runs first, so the definitions below come after whatever the base sets up.
            base.InitializeCustomDisplay();
            Define(m => m.Id)
                .SetAdditionalControllerInfo(title: null);

            // The counter gives State position 0, ImportErrors 1, Run 2, CreationDateTime 3 and
            // ModificationDateTime 4. Putting ++order at a new place shifts every later property
            // down by one.
            int order = 0;
            Define(m => m.State)
                .SetPropertyOrder(order)
                .SetDisabled(true);

            // The group title is passed as a function, so the resource text is fetched when it is
            // needed rather than stored here.
            var groupOfCollection = new PropertyGroup(
                getTextFunc: () => BRADEREX.Cash.BL.SR.ImportErrors,
                layoutBuilder: new ResponsiveGridLayoutBuilder(
                    propertiesLayoutBuilder: new PropertiesLayoutBuilder()));
            Define(m => m.ImportErrors)
                .SetPropertyOrder(++order)
                .SetGroup(groupOfCollection)
                ;

            // The three columns take indexes 0, 1 and 2 with widths of 8, 76 and 16 percent, which
            // add up to 100. If you change one width, change another to keep the total.
            var importErrorsData = DefineTableField<BnkFileStatementLink2CashImportError, ImportErrorLevel>(
                view => view.ImportErrors,
                data => data.Level)

                .SetTableField(MiroLin.Tech.BL.SR.Level, 0, width: 8, widthType: WidthType.PerCent);
            ;
            var importErrorsDescription = DefineTableField<BnkFileStatementLink2CashImportError, string>(
                    view => view.ImportErrors,
                    data => data.Description)
                .SetTableField(MiroLin.Tech.BL.SR.Description, 1, width: 76, widthType: WidthType.PerCent);
            ;
            var importErrorsPropertyName = DefineTableField<BnkFileStatementLink2CashImportError, string>(
                    view => view.ImportErrors,
                    data => data.PropertyName)
                .SetTableField(MiroLin.Tech.BL.SR.PropertyName, 2, width: 16, widthType: WidthType.PerCent);
            ;

            // Run is shown as a read-only lookup that displays the Id of the linked
            // OperationRegistry.
            Define(m => m.Run)
                .SetPropertyOrder(++order)
                .SetLookupDisplayProperty<MiroLin.Tech.BL.RecEngine.OperationRegistry>(data => data.Id)
                .SetDisabled(true);
            ;

            Define(m => m.CreationDateTime)
                .SetPropertyOrder(++order)
                .SetDisabled(true);
            Define(m => m.ModificationDateTime)
                .SetPropertyOrder(++order)
                .SetDisabled(true);
            Define(m => m.AccountRef)
                .SetHiddenInput(false, true);
                ;

            // These four properties are marked to be skipped, so the card generates no fields for
            // them.
            Define(m => m.Default)
                .SetToSkip(true);
            Define(m => m.WithExtenders)
                .SetToSkip(true);
            Define(m => m.UseVMValidationOnModelBind)
                .SetToSkip(true);
            Define(m => m.Owner)
                .SetToSkip(true);

        }
    }
}
