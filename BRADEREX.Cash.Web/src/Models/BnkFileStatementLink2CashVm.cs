using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL.BankArea;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// View model for the read-only card of a linked statement. It inherits the entity and copies
    /// its state in Initialize.
    /// </summary>
    public class BnkFileStatementLink2CashVm : BnkFileStatementLink2Cash, IViewModel<BnkFileStatementLink2Cash>
    {
        #region IViewModel
        /// <summary>
        /// Инициализирует модель данных представления на основе объекта BLL.
        /// </summary>
        /// <param name="entity">Объект, описывающий сущность BLL в терминах слоя доступа к данным</param>
        public void Initialize(IEntity entity)
        {
            // Initialize needs an entity. A null argument is rejected before any field is copied.
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The direct cast throws InvalidCastException for any IEntity that is not a
            // BnkFileStatementLink2Cash.
            BnkFileStatementLink2Cash data = (BnkFileStatementLink2Cash)entity;
            Id                   = data.Id;
            Ver                  = data.Ver;
            Master               = data.Master;
            State                = data.State;
            CreationDateTime     = data.CreationDateTime;
            ModificationDateTime = data.ModificationDateTime;
            AccountRef           = data.AccountRef;
            // Errors are added one by one to this instance's own collection instead of sharing the
            // entity's collection, as the card shows them: their stored (serialized) texts localized.
            // Entries already present stay, so calling this twice duplicates them.
            data.ImportErrors.ToList().ForEach(er => ImportErrors.Add(BnkFileStatementLink2CashImportError.Localized(er)));
            Run                  = data.Run;
        }
        /// <summary>
        /// Преобразует данные представления в объект BLL.
        /// В тех случаях, когда данные Представления могут редактироваться и должны
        /// сохраняться в базе данных.
        /// </summary>
        /// <param name="a">Сущность данных (объект BLL)</param>
        public void MapTo(IEntity a)
        {

        }

        #endregion
        /// <summary>
        /// Always reports true. Assignments are ignored, so model binding cannot change it.
        /// </summary>
        public bool Default
        {
            get => true;
            set { }
        }
        /// <summary>
        /// Always reports true. Assignments are ignored, so model binding cannot change it.
        /// </summary>
        public bool WithExtenders
        {
            get => true;
            set { }
        }
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        /// <summary>
        /// Writes back to the entity held in Owner by way of MapTo.
        /// </summary>
        public void MapToModel()
        {
            MapTo(Owner);
        }
    }
}
