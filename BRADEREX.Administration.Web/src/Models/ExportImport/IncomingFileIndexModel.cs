/*
 * Configures the read-only grid for incoming import files: its columns, the related records opened
 * as details, the default order and the quick filters. GetCalcFieldsConfigFactory asks for a
 * FileFieldsConfig<IncomingFile>, and FillPredefinedSettingsView casts CalcFieldsConfig to that
 * same type to add its calculated column. The columns mix direct IncomingFile properties with
 * nested FileStore, ImportStructure and ParentFolder properties.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    public class IncomingFileIndexModel : BaseReadOnlyModel<IncomingFileViewModel, long>
    {
        public IncomingFileIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The type requested here has to match the explicit cast in FillPredefinedSettingsView.
        /// That cast throws InvalidCastException if CalcFieldsConfig holds any other type.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<FileFieldsConfig<IncomingFile>, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The guard runs before any column is added, so a null argument leaves the view
            // parameters untouched.
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            // Columns are registered in this order, starting with the import structure code and
            // then the calculated entity name.
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.ImportStructure.Code);

            // This column takes its value from the EntityName member of the calc-field config
            // instead of a mapped entity property.
            parametersView.AddCalcColumn(
                (FileFieldsConfig<IncomingFile>)CalcFieldsConfig, b => b.EntityName);

            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.FileStore.Name);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.FileStore.FileSize);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.FileStore.LastModifiedDateTime);
            // The state is followed by five per-outcome entity counters: deleted, ignored,
            // updated, imported and rejected.
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.FileState);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.NumberOfEntitiesDeleted);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.NumberOfEntitiesIgnored);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.NumberOfEntitiesUpdated);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.NumberOfEntitiesImported);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.NumberOfEntitiesRejected);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.ErrorMessage);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.Log);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.ParentFolder.FldrPath);
            parametersView.AddColumn<IncomingFile, long>((IncomingFile entity) => entity.CreationDateTime);

            // Detail members link child records back to the file row. File links are matched
            // through their File reference, downcast to IncomingFile. The first lambda parameter
            // is unused.
            parametersView.AddDetailMember<IncomingFile, long, EntityFileLink, long>((IncomingFile _, EntityFileLink fileLink) => (IncomingFile)fileLink.File);
            // Import rejects are matched through their own IncomingFile reference.
            parametersView.AddDetailMember<IncomingFile, long, ImportReject, long>((IncomingFile _, ImportReject impReject) => impReject.IncomingFile);

            //По умолчанию сортировать по дате создания файла по убыванию(сначала последний)
            parametersView.AddSorting<IncomingFile, long>((IncomingFile entity) => entity.CreationDateTime, OrderDirection.Desc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            //Фильтры

            parametersFilter.AddFilter<IncomingFile, long>((IncomingFile entity) => entity.ImportStructure.Code);
            // The quick filters cover the structure code, its entity path and the file state.
            parametersFilter.AddFilter<IncomingFile, long>((IncomingFile entity) => entity.ImportStructure.EntityPath);
            parametersFilter.AddFilter<IncomingFile, long>((IncomingFile entity) => entity.FileState);
        }
    }
}
