/*
 * Provides the view model that copies an intercompany flow generation rule to and from itself
 * through the shared mapper, along with small types for its generation settings. Initialize fills
 * the view model from an entity, and MapToModel writes the edited values back into Owner, so Owner
 * has to be assigned before MapToModel is called. DTO pairs a string id with a code, and each
 * GenerationSettingVM holds its account, company, flow and counterpart references as DTOs.
 */
using AutoMapper;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Intercompany;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    [DisplayEntityName(nameof(IntercoFlowsGenerationRule), typeof(SR))]
    public class IntercoFlowsGenerationRuleVM : IntercoFlowsGenerationRule, IViewModel<IntercoFlowsGenerationRule>
    {
        public IEntity Owner { get; set; }
        public bool Default { get; set; }
        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            // The "as" cast yields null when the entity is not a generation rule.
            ViewModelHelper.Mapper.Map(entity as IntercoFlowsGenerationRule, this);
        }
        public void MapToModel()
        {
            // Values go into the Owner instance rather than a new object, so the caller's entity
            // is updated in place.
            ViewModelHelper.Mapper.Map(this, Owner as IntercoFlowsGenerationRule);
        }

        /// <summary>
        /// The set starts empty, so callers can add settings without checking for null.
        /// </summary>
        public ISet<GenerationSettingVM> GenerationSettingsVM { get; set; } = new HashSet<GenerationSettingVM>();
        
    }

    public class DTO
    {
        public string Id { get; set; }
        public string Code { get; set; }

        public DTO() { }

        public DTO(long id, string code)
        {
            Id = id.ToStringInvariant();
            Code = code;
        }

        public override string ToString()
        {
            // Newtonsoft serializes both public properties, so an id of 5 with code "X" gives
            // {"Id":"5","Code":"X"}.
            return JsonConvert.SerializeObject(this);
        }
    }

    public class GenerationSettingVM
    {
        public int Id { get; set; }
        public DTO Account { get; set; }
        public string StringToSearch { get; set; }
        public DTO Company { get; set; }
        public string IntercoRoute { get; set; }
        public string IntercoPairs { get; set; }
        public DTO IntercoAcc { get; set; }
        public DTO IntercoCptAcc { get; set; }
        
        public DTO CreditFlowCode { get; set; }
        public DTO DebitFlowCode { get; set; }
    }
}
