using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL.BankArea;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Представляет модель данных, определяющую настройки визуализации представления **самой сущности** BnkFile_Entry_Link2Cash на странице *Index*
    /// Она описывает схему разбиения на разделы, фильтры сущности и другие параметры обработки данных.    
    /// </summary>
    public class BnkFileEntryLink2CashVmIndexModel : BaseReadOnlyModel<BnkFileEntryLink2CashVm, long>
    {
        #region Создание модели и заполнение схемы параметров
        /// <summary>
        /// Инициализирует модель представления страницы сущности BnkFile_Entry_Link2Cash *Index*
        /// с помощью указанных параметров.
        /// </summary>
        /// <param name="entityPathSuffix">Суффикс пути к данной сущности для любых возможных использований в представлении</param>
        /// <param name="contextDependentFilters">Список контекстно-зависимых фильтров, подлежащих применению к любому получаемому списку сущности</param>
        public BnkFileEntryLink2CashVmIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
           : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Заполняет модель представления настроек визуализации страницы сущности BnkFile_Entry_Link2Cash *Index* с помощью **стандартных** параметров.
        /// </summary>
        /// <param name="parametersView">параметры фильтрации, определенные методами <see cref="FillPredefinedQuickFilter"/>, <see cref="FillPredefinedFilterHorizontal"/> и <see cref="FillPredefinedFilterVertical"/> для быстрых фильтров, горизонтальной и вертикальной панелей фильтрации соответственно</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Fails fast on a missing settings object, before any column is registered.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            // Columns are registered in the order of these calls. State and ModificationDateTime
            // belong to the link record itself.
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.State);
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.ModificationDateTime);
            // From here on, the columns are read through Master, the bank statement entry this
            // link record points to.
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.Master.BankTransactionCode);
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.Master.Currency);
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.Master.Amount);
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.Master.CreditIndicator);
            // This column goes two hops, Master and then ParentStatement, so it shows the
            // identifier of the statement that contains the entry.
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.Master.ParentStatement.StatementId);
            // StatementEntryId is the entry's own identifier, so each row can be matched to both
            // its statement and its position.
            parametersView.AddColumn<BnkFileEntryLink2Cash, long>(entity => entity.Master.StatementEntryId);
        }


        #endregion
    }
}
