/*
 * Defines the read-only index page of outgoing mail. The base read-only model receives the entity
 * path suffix and the context-dependent filters. FillPredefinedSettingsView builds the default
 * view: six columns in fixed order (code, recipient, copy, blind copy, subject, description),
 * sorted by code in ascending order.
 */
namespace BRADEREX.Administration.Web.Models.ExportImport
{
    using System.Collections.Generic;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.ExportImport;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    /// <summary>
    /// Represents the class of the model of the index page of the outgoing mail.
    /// </summary>
    public class OutgoingMailIndexModel : BaseReadOnlyModel<OutgoingMail, long>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OutgoingMailIndexModel"/> class.
        /// </summary>
        /// <param name="entityPathSuffix">Type suffix</param>
        /// <param name="contextDependentFilters">Context dependent filters</param>
        public OutgoingMailIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the view parameters passed in with the predefined columns and sorting. Nothing is
        /// returned, so the result lives only in parametersView.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view parameter fails at once with its name, before any column is added.
            if (parametersView == null)
            {
                throw new System.ArgumentNullException("parametersView");
            }

            // Columns appear in the order they are added here, so moving an AddColumn call moves
            // that column.
            parametersView
                .AddColumn<OutgoingMail, long>(
                    entity => entity.Code);

            parametersView
                .AddColumn<OutgoingMail, long>(
                    entity => entity.ToEmail);

            parametersView
                .AddColumn<OutgoingMail, long>(
                    entity => entity.CCEmail);

            parametersView
                .AddColumn<OutgoingMail, long>(
                    entity => entity.BCCEmail);

            parametersView
                .AddColumn<OutgoingMail, long>(
                    entity => entity.EmailSubject);

            parametersView
                .AddColumn<OutgoingMail, long>(
                    entity => entity.Description);


            // The default sort is code in ascending order. It is added after all the columns.
            parametersView.AddSorting<OutgoingMail, long>(entity => entity.Code, OrderDirection.Asc);
        }
        #endregion
    }
}
