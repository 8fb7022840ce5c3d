/*
 * Wraps a bank-file-entry-to-cash link entity for display on a card. Initialize copies the
 * entity's identity, version, state, timestamps, imported entry, run and import errors into this
 * object, and BnkFileEntryLink2CashVmConfigurator decides how each of those properties is shown.
 * The interface flags Default and WithExtenders are fixed at true, and MapToModel hands Owner to
 * MapTo.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    // ReSharper disable once UnusedMember.Global
    [DisplayEntityName("BnkFileEntryLink2CashVm", typeof(SR))]
    public class BnkFileEntryLink2CashVm : BnkFileEntryLink2Cash, IViewModel<BnkFileEntryLink2Cash>
    {
        /// <summary>
        /// Requires a non-null entity that is a BnkFileEntryLink2Cash, because any other type makes
        /// the cast throw InvalidCastException before any field is assigned.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            var a = (BnkFileEntryLink2Cash) entity;
            Id = a.Id;

            Ver = a.Ver;

            Master = a.Master;

            State = a.State;

            CreationDateTime = a.CreationDateTime;

            ModificationDateTime = a.ModificationDateTime;

            ImportedEntry = a.ImportedEntry;

            // Errors are appended one by one into this model's own ImportErrors (their stored, serialized
            // texts localized, as the card shows them), so calling Initialize twice duplicates them.
            a.ImportErrors.ToList().ForEach(er => ImportErrors.Add(BnkFileEntryLink2CashImportError.Localized(er)));

            Run = a.Run;
        }


        #region IViewModel<BnkFileEntryLink2Cash> Members

        public void MapTo(IEntity a)
        {
        }

        /// <summary>
        /// Always reads true, and any value assigned is discarded by the empty setter.
        /// </summary>
        public bool Default
        {
            get
            {
                return true;
            }
            set
            {
                
            }

        }

        /// <summary>
        /// Behaves like Default: it reads true on every call and ignores assignments.
        /// </summary>
        public bool WithExtenders
        {
            get
            {
                return true;
            }
            set
            {

            }

        }

        #endregion

        /// <summary>
        /// Starts false on each new instance.
        /// </summary>
        public bool UseVMValidationOnModelBind { get; set; } = false;

        /// <summary>
        /// MapToModel passes this value unchanged to MapTo, so it must be set before that call for
        /// the mapping to have a target.
        /// </summary>
        public IEntity Owner { get; set; }
        public void MapToModel()
        {
            MapTo(Owner);
        }


    }
}
