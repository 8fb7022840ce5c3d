/*
 * Holds one related date field and the selectors passed along with it when linking that field to a
 * transaction date.
 */
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration
{
    public class ValueDateRelation
    {
        public PropertyMetadataDescriptor Property { get; set; }
        public string FlowCodeSelector { get; set; } = string.Empty;
        public string AccountSelector { get; set; } = string.Empty;
    }
}
