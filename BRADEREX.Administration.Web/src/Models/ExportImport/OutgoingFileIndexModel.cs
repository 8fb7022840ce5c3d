/*
 * Configures the read-only grid for outgoing export files and renders one column as a download
 * link. FillPredefinedSettingsView registers FileStore.Id under the name "Link".
 * IsDownloadProperty recognises that same path, and both template overrides replace the normal
 * rendering for it. The client template builds an anchor whose fileId is a per-row #=...# template
 * expression. The server template reuses that markup and substitutes the row's actual value, read
 * by reflection. Every other column falls back to the base templates.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    public class OutgoingFileIndexModel : BaseReadOnlyModel<OutgoingFile, long>
    {
        public OutgoingFileIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<FileFieldsConfig<OutgoingFile>, object>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.ImportStructure.Code);

            // The "as" cast yields null instead of throwing when CalcFieldsConfig is not a
            // FileFieldsConfig<OutgoingFile>.
            parametersView.AddCalcColumn(
                CalcFieldsConfig as FileFieldsConfig<OutgoingFile>, b => b.EntityName);

            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.FileStore.Name);
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.FileStore.FileSize);
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.FileStore.LastModifiedDateTime);
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.FileState);
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.NumberOfEntitiesExported);
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.ErrorMessage);
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.Log);
            // This path must stay in step with IsDownloadProperty, because only that match turns
            // the column into a download link.
            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.FileStore.Id, "Link");

            parametersView.AddColumn<OutgoingFile, long>((OutgoingFile entity) => entity.CreationDateTime);

            // Rows can open their EntityFileLink records, matched through the link's File
            // reference downcast to OutgoingFile.
            parametersView.AddDetailMember<OutgoingFile, long, EntityFileLink, long>((OutgoingFile _, EntityFileLink fileLink) => (OutgoingFile)fileLink.File);

            //По умолчанию сортировать по дате создания файла по убыванию(сначала последний)
            parametersView.AddSorting<OutgoingFile, long>((OutgoingFile entity) => entity.CreationDateTime, OrderDirection.Desc);
        }

        /// <summary>
        /// Builds a new path from the same FileStore.Id expression and compares it using
        /// PropertyPathInfo's == operator.
        /// </summary>
        private static bool IsDownloadProperty(PropertyPathInfo propertyPath)
        {
            return propertyPath == (PropertyPathInfo)PropertyPathInfo.Create((OutgoingFile f) => f.FileStore.Id);
        }

        protected override string GetGridColumnClientTemplate(string linkToEntity, string content, PropertyPathInfo propertyPathInfo, string linkDataAttr, ViewColumnModifier modifier, Type propertyType)
        {
            if (!IsDownloadProperty(propertyPathInfo))
            {
                return base.GetGridColumnClientTemplate(linkToEntity, content, propertyPathInfo, linkDataAttr, modifier, propertyType);
            }

            // The expression only names the DownloadFile action of AttachmentsController. The file
            // id is appended afterwards as the fileId query string, not taken from the 0 argument.
            var controllerActionUrl = TypeReflection.GetControllerActionUrl((AttachmentsController c) => c.DownloadFile(0), null);
            // For a field name F, the href ends in "?fileId=#=F#", which the grid evaluates per
            // row. The title comes from the localized SR.DownloadFile text.
            return "<a class='card-link grid-details-link glyphicon glyphicon-download' href='" + controllerActionUrl + "?fileId=#=" + content + "#' title='" +
                   SR.DownloadFile + "'></a>";
        }


        protected override string GetColumnServerTemplate(object template, PropertyPathInfo propertyPathInfo, Type propType)
        {
            // The check comes first because the field name is read from propertyPathInfo straight
            // after it.
            if (propertyPathInfo is null)
            {
                throw new ArgumentNullException("propertyPathInfo");
            }
            var fieldName = propertyPathInfo.PropertyPath_AsFieldName;

            // Builds the client markup with the field name as content, then swaps the "#=F#"
            // placeholder for the formatted value of the public field F on the row object. If no
            // such field exists, the "?." passes null to FormatGridValueServer.
            if (IsDownloadProperty(propertyPathInfo))
            {
                return GetGridColumnClientTemplate(null, fieldName, propertyPathInfo, null, ViewColumnModifier.None, null)
                    .Replace("#=" + fieldName + "#", FormatGridValueServer(template.GetType().GetField(fieldName)?.GetValue(template), propertyPathInfo));
            }

            // Any column other than FileStore.Id keeps the base server rendering.
            return base.GetColumnServerTemplate(template, propertyPathInfo, propType);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException("parametersFilter");
            }

            //Фильтры

            parametersFilter.AddFilter<OutgoingFile, long>((OutgoingFile entity) => entity.ImportStructure.Code);
            // The quick filters mirror those of the incoming-file grid: structure code, entity
            // path and file state.
            parametersFilter.AddFilter<OutgoingFile, long>((OutgoingFile entity) => entity.ImportStructure.EntityPath);
            parametersFilter.AddFilter<OutgoingFile, long>((OutgoingFile entity) => entity.FileState);
        }
    }
}
