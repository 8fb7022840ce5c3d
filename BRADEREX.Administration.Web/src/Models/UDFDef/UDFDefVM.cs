/*
 * Edit view model for a UDF definition that derives from UDFDef itself. Initialize copies an
 * entity's values into it through the shared mapper, and MapToModel copies them back onto the
 * object held in Owner.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.UDF;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.UDFDef
{
   
    [DisplayEntityName("UDFDef", typeof(SR))]
    public class UDFDefVM : MiroLin.Tech.BL.UDF.UDFDef, IViewModel<MiroLin.Tech.BL.UDF.UDFDef>, IViewModel
    {
        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;

        /// <summary>
        /// AllowHtml lets MVC model binding accept markup in this text, which request validation
        /// would otherwise reject; CalculatedVal and ValidationScript carry the same attribute.
        /// </summary>
        [AllowHtml]
        public override string DefaultVal { get; set; }

        [AllowHtml]
        public override string CalculatedVal { get; set; }

        [AllowHtml]
        public override string ValidationScript { get; set; }

        public Guid ClassId { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        /// <summary>
        /// Сущность, содержащая UDF поле
        /// </summary>
        public IEntity Owner { get; set; }

        /// <summary>
        /// The values are written onto Owner, so Owner must reference the UDFDef being edited
        /// before this runs.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map<UDFDefVM, MiroLin.Tech.BL.UDF.UDFDef>(this, Owner as MiroLin.Tech.BL.UDF.UDFDef);
        }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as MiroLin.Tech.BL.UDF.UDFDef, this);
        }
    }
}
