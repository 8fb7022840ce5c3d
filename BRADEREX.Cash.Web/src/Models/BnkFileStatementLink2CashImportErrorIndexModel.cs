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
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Представляет модель данных, определяющую настройки визуализации представления **самой сущности** BnkFile_Statement_Link2Cash_Import_Error на странице *Index*
    /// Она описывает схему разбиения на разделы, фильтры сущности и другие параметры обработки данных.    
    /// </summary>
    public class BnkFileStatementLink2CashImportErrorIndexModel : BaseReadOnlyModel<BnkFileStatementLink2CashImportError, long>
    {
        #region Создание модели и заполнение схемы параметров

        /// <summary>  
        /// Создает фабрику расчета вычисляемых полей. /// </summary>
        /// <returns>Фабрика расчета вычисляемых полей</returns>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() =>
            GetCalcFieldsConfig<BnkFileStatementLink2CashImportErrorCalcConfig, object>();

        /// <summary>
        /// Инициализирует модель представления страницы сущности BnkFile_Statement_Link2Cash_Import_Error *Index*
        /// с помощью указанных параметров.
        /// </summary>
        /// <param name="entityPathSuffix">Суффикс пути к данной сущности для любых возможных использований в представлении</param>
        /// <param name="contextDependentFilters">Список контекстно-зависимых фильтров, подлежащих применению к любому получаемому списку сущности</param>
        public BnkFileStatementLink2CashImportErrorIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
           : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Заполняет модель представления настроек визуализации страницы сущности BnkFile_Statement_Link2Cash_Import_Error *Index* с помощью **стандартных** параметров.
        /// </summary>
        /// <param name="parametersView">параметры фильтрации, определенные методами <see cref="FillPredefinedQuickFilter"/>, <see cref="FillPredefinedFilterHorizontal"/> и <see cref="FillPredefinedFilterVertical"/> для быстрых фильтров, горизонтальной и вертикальной панелей фильтрации соответственно</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Fails fast on a missing settings object, before any column is registered.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            // Level is the only column taken straight from the error entity. PropertyName and
            // Description come from the calculated-field config.
            parametersView.AddColumn<BnkFileStatementLink2CashImportError, long>(entity => entity.Level);

            // CalcFieldsConfig comes from GetCalcFieldsConfigFactory in this class, which builds
            // BnkFileStatementLink2CashImportErrorCalcConfig. The "as" cast yields null if that
            // factory returns a different type, so the two must be changed together.
            var calcFieldsConfig = CalcFieldsConfig as
            BnkFileStatementLink2CashImportErrorCalcConfig;
            // The two calculated columns follow Level in the order of these calls: PropertyName
            // first, then Description.
            parametersView.AddCalcColumn(calcFieldsConfig,
            config => config.PropertyName);
            parametersView.AddCalcColumn(calcFieldsConfig,
            config => config.Description);
        }


        #endregion
    }
}
