/*
 * Holds the identification fields a user fills in when saving an entity template: code,
 * description, public and default flags, and whether an existing template is overwritten.
 */
using MiroLin.BL;
using MiroLin.BL.EntityTemplates;
using MiroLin.Web.Models.Validation;
using NHibernate.Validator.Constraints;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class EntityTemplateIdentificationVM : Cmp, IEntityTemplateDialogueVM
    {
        public bool IsOverwriteExistingTemplate { get; set; }

        public string Code { get; set; }

        public string Description { get; set; }

        public bool IsPublic { get; set; }

        public bool IsDefault { get; set; }
    }
}
