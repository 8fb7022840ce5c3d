/*
 * Lists stored report execution results with a download link on each row. The index model plugs in
 * its own calculated-field config and data-processing object. It then adds the download link, file
 * name, attach time and file size columns, newest first. The calc config builds each link from the
 * file store id and renders it as a download icon. The configurator shows the file store as a
 * single file attachment.
 */
using System;
using System.Collections.Generic;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL;
using MiroLin.BL;
using MiroLin.Web;
using System.Linq.Expressions;
using MiroLin.Tools;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.Administration.Web.Models.ReportExecutionResult
{
    public class ReportExecutionResultIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long>

    {
        public ReportExecutionResultIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            return GetCalcFieldsConfig<ReportExecutionResultCalcFieldsConfig, object>();
        }

        protected override IDataProcessing GetDataProcessingFactory()
        {
            // The result list is processed by ReportExecutionResultDataProcessing instead of the
            // base default.
            return GetDataProcessing<ReportExecutionResultDataProcessing>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // The cast only works because GetCalcFieldsConfigFactory returns this same config
            // type.
            var calcFields = this.CalcFieldsConfig as ReportExecutionResultCalcFieldsConfig;

            // The download link is the first column and is added with null and false as extra
            // arguments.
            parametersView.AddCalcColumn(calcFields, x => x.DownloadFileUrl, null, false);
            
            parametersView.AddColumn<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long>(entity => entity.FileStore.Name);
            parametersView.AddColumn<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long>(entity => entity.FileStore.AttacheDateTime);
            parametersView.AddColumn<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long>(entity => entity.FileStore.FileSize);
            // Sorting descending by attach time puts the latest report files at the top.
            parametersView.AddSorting<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long>(entity => entity.FileStore.AttacheDateTime, orderDirection: OrderDirection.Desc);
        }
    }

    public class ReportExecutionResultCalcFieldsConfig : BaseCalcFieldsConfig<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long, object>
    {
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;
        /// <summary>
        /// The list is built on first access and then reused. Its only entry is DownloadFileUrl,
        /// which the constructor sets.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => this._allConfigs ?? 
            (_allConfigs = new List<IEntityViewColumnConfig>(){DownloadFileUrl});

        public IEntityViewColumnConfig DownloadFileUrl { get; private set; }

        public ReportExecutionResultCalcFieldsConfig()
        {
            // This must run in the constructor, so that DownloadFileUrl exists before AllConfigs
            // or the display settings read it.
            InitFields();
        }

        private IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> _customCssForCalcProperties;
        /// <summary>
        /// Built once and cached, this is keyed by the property path of the download column. It
        /// right-aligns the cell and, after display, wraps the value in a Kendo template link with
        /// a download icon; the #=...# part is Kendo template syntax.
        /// </summary>
        public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
        {
            return _customCssForCalcProperties ?? (_customCssForCalcProperties = new Dictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings>
            {
                {((EntityProjectionSettingParameter) DownloadFileUrl.Column).GetPropertyPathInfo(), new EntityViewColumnCustomDisplaySettings() { 
                    CellClass = "pull-right", FormatKendoCellValueAfterDisplay = "<a href='#={0}#'><span class='glyphicon glyphicon-download'></span></a>"}}

            });
        }

        private void InitFields()
        {
            // The calculated column reads one sub-property, the file store id, as values[0]. It
            // turns that id into the URL of AttachmentsController.DownloadFile, passing the id as
            // the argument in invariant-culture text. For example, id 42 is passed as "42". The
            // result is typed as string and captioned with the DownloadFile resource.
            DownloadFileUrl = CalculatedColumnConfig<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long, object>
                .Create(new[] { new SubPropertyConfig<MiroLin.Tech.BL.Reporting.ReportExecutionResult>(entity => entity.FileStore.Id, false) },
                    (values, context) => TypeReflection.GetControllerActionUrl<AttachmentsController>(c => c.DownloadFile(0), (string)null, new object[] { ((long)values[0]).ToStringInvariant() })
                , nameof(DownloadFileUrl), MiroLin.Web.SR.DownloadFile,  typeof(string));
        }
    }

    public class ReportExecutionResultViewModelConfigurator : MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<MiroLin.Tech.BL.Reporting.ReportExecutionResult, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The base display setup runs first; then the FileStore reference is set to display as
            // a single file attachment.
            Define(e => e.Entity.FileStore).SetSingleFileAttachment();
        }
    }
}
