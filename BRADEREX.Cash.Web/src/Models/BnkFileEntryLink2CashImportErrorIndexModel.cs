using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Представляет модель данных, определяющую настройки визуализации представления **самой сущности** BnkFile_Entry_Link2Cash_Import_Error на странице *Index*
    /// Она описывает схему разбиения на разделы, фильтры сущности и другие параметры обработки данных.    
    /// </summary>
    public class BnkFileEntryLink2CashImportErrorIndexModel : BaseReadOnlyModel<BnkFileEntryLink2CashImportError, long>
    {
        #region Создание модели и заполнение схемы параметров

        /// <summary>  
        /// Создает фабрику расчета вычисляемых полей. /// </summary>
        /// <returns>Фабрика расчета вычисляемых полей</returns>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() =>
            GetCalcFieldsConfig<BnkFileEntryLink2CashImportErrorCalcConfig, object>();

        /// <summary>
        /// Инициализирует модель представления страницы сущности BnkFile_Entry_Link2Cash_Import_Error *Index*
        /// с помощью указанных параметров.
        /// </summary>
        /// <param name="entityPathSuffix">Суффикс пути к данной сущности для любых возможных использований в представлении</param>
        /// <param name="contextDependentFilters">Список контекстно-зависимых фильтров, подлежащих применению к любому получаемому списку сущности</param>
        public BnkFileEntryLink2CashImportErrorIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
           : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Заполняет модель представления настроек визуализации страницы сущности BnkFile_Entry_Link2Cash_Import_Error *Index* с помощью **стандартных** параметров.
        /// </summary>
        /// <param name="parametersView">параметры фильтрации, определенные методами <see cref="FillPredefinedQuickFilter"/>, <see cref="FillPredefinedFilterHorizontal"/> и <see cref="FillPredefinedFilterVertical"/> для быстрых фильтров, горизонтальной и вертикальной панелей фильтрации соответственно</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Fails fast on a missing settings object, before any column is registered.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }
            // Level is the only column taken straight from the error entity. The other two come
            // from the calculated-field config.
            parametersView.AddColumn<BnkFileEntryLink2CashImportError, long>(entity => entity.Level);

            // CalcFieldsConfig comes from GetCalcFieldsConfigFactory above, which builds this
            // type. The "as" cast yields null if that factory is switched to another config type.
            var calcFieldsConfig = CalcFieldsConfig as
            BnkFileEntryLink2CashImportErrorCalcConfig;
            // PropertyName and Description are added as calculated columns, not entity columns, so
            // their values come from the config named above.
            parametersView.AddCalcColumn(calcFieldsConfig,
            config => config.PropertyName);
            parametersView.AddCalcColumn(calcFieldsConfig,
            config => config.Description);
        }


        #endregion
    }
}
