/*
 * View model for a bank file entry link. Initialize copies the entity's fields into it and adds
 * localized copies of its import errors. Mapping back does nothing: MapTo is empty, so MapToModel
 * leaves Owner unchanged. Default and WithExtenders always report true and ignore any value
 * assigned to them.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;

namespace BRADEREX.Reconciliation.Web.Models
{
    [DisplayEntityName("BnkFileEntryLink2RecVm", typeof(SR))]
    public class BnkFileEntryLink2RecVm : BnkFileEntryLink2Rec, IViewModel<BnkFileEntryLink2Rec>
    {
        public void Initialize(IEntity entity)
        {
            // A null entity throws before any field is copied.
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            // The cast throws InvalidCastException when the entity is not a BnkFileEntryLink2Rec.
            var model = (BnkFileEntryLink2Rec)entity;

            // Id and Ver are copied so the view model carries the same identity and version as the
            // entity.
            Id = model.Id;
            Ver = model.Ver;
            Master = model.Master;
            State = model.State;
            CreationDateTime = model.CreationDateTime;
            ModificationDateTime = model.ModificationDateTime;
            ImportedEntry = model.ImportedEntry;
            // Import errors are appended to the existing collection (their stored, serialized texts
            // localized, as the card shows them), so a second Initialize call duplicates them.
            model.ImportErrors.ToList()
                .ForEach(er =>
                {
                    ImportErrors.Add(BnkFileEntryLink2RecImportError.Localized(er));
                });
            Run = model.Run;
        }

        /// <summary>
        /// Empty body, so nothing is written back to the entity passed in.
        /// </summary>
        public void MapTo(IEntity a)
        {
        }
        /// <summary>
        /// The setter discards its value, so the getter always returns true.
        /// </summary>
        public bool Default { get => true; set { } }

        public bool WithExtenders { get => true; set { } }

        /// <summary>
        /// A plain auto-property; nothing in this class reads it.
        /// </summary>
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        /// <summary>
        /// Calls the empty MapTo with Owner, so this changes nothing, and a null Owner raises no
        /// error.
        /// </summary>
        public void MapToModel()
        {
            MapTo(Owner);
        }
    }
}
