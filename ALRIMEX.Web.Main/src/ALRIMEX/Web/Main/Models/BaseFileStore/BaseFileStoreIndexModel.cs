/*
 * Lists an owner's attached files as a read-only grid, where BaseReadOnlyModel does the rest and
 * this class only fills in the predefined column set.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.BaseFileStore
{
    /// <summary>
    /// List of the files attached to an owner (TOwner): name, description, type, size and when it was attached.
    /// </summary>
    public class BaseFileStoreIndexModel<TFileStore, TOwner> : BaseReadOnlyModel<TFileStore, long>
        where TFileStore : BRADEREX.GeneralSetup.BL.BaseFileStore<TOwner>
    {
        /// <summary>
        /// The path suffix and the context-dependent filters go to the base model unchanged.
        /// </summary>
        public BaseFileStoreIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// The grid's columns appear in the order of the AddColumn calls below.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Each column is a path through the FileStore reference, not a member of TFileStore
            // itself.
            parametersView.AddColumn<TFileStore, long>(entity => entity.FileStore.Name);
            parametersView.AddColumn<TFileStore, long>(entity => entity.FileStore.Description);
            parametersView.AddColumn<TFileStore, long>(entity => entity.FileStore.Type);
            parametersView.AddColumn<TFileStore, long>(entity => entity.FileStore.FileSize);
            parametersView.AddColumn<TFileStore, long>(entity => entity.FileStore.AttacheDateTime);
        }
    }
}
