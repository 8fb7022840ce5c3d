/*
 * Form model for a portlet's main filter that converts between string fields edited in the UI and
 * an ImportStatusPortletFilter entity. SetRegularValues copies an entity into the strings: period
 * as enum text, folders as an id list, and the entity path with its localized caption.
 * FillFilterEntity goes the other way: it parses Period, resolves the typed entity name back to a
 * path and adds a proxy per comma-separated folder id. GetFilterItemsForFill appends folder,
 * period and entity-name fields, all in row group 1, after the base items.
 */
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using System;
using System.Linq;
using System.Collections.Generic;
using MiroLin.Tech.BL;
using FastEnumUtility;

namespace BRADEREX.Administration.Web.Models.ImportStatusPortlet
{
    /// <summary>
    /// Модель Главного фильтра для "Состояние выгрузки"
    /// </summary>
    public class ImportStatusPortletFilterModel : SimpleGridFilterModel<ImportStatusPortletFilter>
    {
        #region members

        /// <summary>
        /// Список ID папок выгрузки
        /// </summary>
        public string FoldersId { get; set; }

        /// <summary>
        /// Период запуска
        /// </summary>
        public string Period { get; set; }

        /// <summary>
        /// Путь выгружаемой сущности
        /// </summary>
        public virtual string ImportedEntityPath { get; set; }

        /// <summary>
        /// Выгружаемая сущность
        /// </summary>
        public virtual string ImportedEntityName { get; set; }

        #endregion

        #region constructor

        public ImportStatusPortletFilterModel() : base()
        {
        }

        /// <summary>
        /// Rejects a null filter, then fills the string fields from it through InitByFilterEntity.
        /// </summary>
        public ImportStatusPortletFilterModel(ImportStatusPortletFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            InitByFilterEntity(filter);
        }

        #endregion

        #region methods

        /// <summary>
        /// With dest null a new entity is filled; otherwise dest is updated in place, and folders
        /// are appended to whatever dest.Folders already holds.
        /// </summary>
        protected override ImportStatusPortletFilter FillFilterEntity(ImportStatusPortletFilter dest = null)
        {
            var filter = dest ?? new ImportStatusPortletFilter();

            // Period must hold text FastEnum can parse as PortletPeriod; there is no fallback
            // value.
            filter.Period = FastEnum.Parse<PortletPeriod>(Period);
            // сбрасываем на дефолтное значение для запроса фактических значений ImportedEntityName и ImportedEntityPath на UI
            filter.ImportedEntityPath = "";
            // Name resolution, traced: if the name equals the caption of the current path, the
            // path is kept; otherwise the first distinct Structure.EntityPath whose caption
            // matches case-insensitively is used; if none matches, the typed name itself becomes
            // the path. A blank name leaves the path empty. An unregistered path captions as
            // itself, so typing a raw path such as "abc" matches at either step.
            if (!String.IsNullOrWhiteSpace(this.ImportedEntityName))
            {
                // проверяем на наличие заполненого пути и соответствия ему наименования
                if (GetEntityCaption(this.ImportedEntityPath) == this.ImportedEntityName)
                {
                    filter.ImportedEntityPath = ImportedEntityPath;
                }
                else
                {
                    // ToList brings the distinct paths into memory so GetEntityCaption, a C#
                    // method, runs on each one; Find returns the first match in list order.
                    filter.ImportedEntityPath = IocContainer.Get<IRepository<Structure, Int64>>().Queryable
                        .Select(s => s.EntityPath)
                        .Distinct()
                        .ToList().Find(ep => String.Equals(GetEntityCaption(ep), this.ImportedEntityName, StringComparison.OrdinalIgnoreCase))
                        ?? ImportedEntityName;
                }
            }

            // Empty or whitespace FoldersId returns early with no folders added.
            if (String.IsNullOrWhiteSpace(FoldersId))
                return filter;

            // Only the whole string is trimmed; each piece is passed on as split, so "1,2" yields
            // ids "1" and "2".
            foreach (var id in this.FoldersId.Trim().Split(','))
                filter.Folders.Add(this.GetEntityProxyById<ImportFolder, long>(id));

            return filter;
        }

        /// <summary>
        /// The Name strings equal this model's property names FoldersId, Period and
        /// ImportedEntityName; keep them in step when renaming. ImportedEntityPath has no item of
        /// its own and is derived from the name.
        /// </summary>
        protected override IEnumerable<ParamViewItem> GetFilterItemsForFill()
        {
            foreach (var item in base.GetFilterItemsForFill())
                yield return item;

            // The folder field takes several values and is labelled with the localized
            // ImportFolder caption.
            yield return new ParamViewItem
            {
                Name = "FoldersId",
                PropertyPath = (string)new PropertyPathInfo(typeof(ImportFolder)),
                Text = LocalizationHelper.GetEntityCaption(typeof(ImportFolder)),
                AllowMultipleValue = true,
                RowGroupNumber = (Byte)1
            };

            // PrmType carries the assembly-qualified name of PortletPeriod as the field type.
            yield return new ParamViewItem()
            {
                Name = "Period",
                PrmType = typeof(PortletPeriod).AssemblyQualifiedName,
                Text = MiroLin.Tech.BL.SR.Period,
                Modifier = "ENUM_FLAT",
                RowGroupNumber = (Byte)1,
                CssClass = "col-lg-6 col-md-12"
            };

            yield return new ParamViewItem()
            {
                Name = "ImportedEntityName",
                PrmType = typeof(String).AssemblyQualifiedName,
                Text = MiroLin.Tech.BL.SR.EntityName,
                CssClass = "col-lg-3 col-md-12 disabled",
                RowGroupNumber = (Byte)1,
            };
        }

        /// <summary>
        /// Reverse of FillFilterEntity: the enum becomes text, folders become an id string, and the
        /// path is stored both raw and as its caption.
        /// </summary>
        protected override void SetRegularValues<T>(T filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            var portletFilter = filter as ImportStatusPortletFilter;
            Period = portletFilter.Period.ToStringEnumVal();
            FoldersId = FromListToStringIds(portletFilter.Folders.AsReadOnlyCollection());

            // Подставляем наименования
            ImportedEntityName = GetEntityCaption(portletFilter.ImportedEntityPath);
            ImportedEntityPath = portletFilter.ImportedEntityPath;
        }

        /// <summary>
        /// Looks the path up in ClassesByIdRegistry; when no type is found the path is returned
        /// unchanged, which FillFilterEntity relies on when comparing names.
        /// </summary>
        private static String GetEntityCaption(String entityPath)
        {
            var type = ClassesByIdRegistry.GetTypeById(entityPath);
            return type != null ? LocalizationHelper.GetEntityCaption(type) : entityPath;
        }

        #endregion
    }
}
