/*
 * Describes the DI module to the modularity layer: module id 17, base namespace RALRENEX, and name
 * and description resource keys that LocalizationFunc resolves through SR.Keys_SR.GetString.
 */
using System;

namespace RALRENEX.BL.Modularity
{
    public class ModuleDescriptorDI : MiroLin.Tech.BL.Modularity.IModuleDescriptor
    {
        public byte ModuleId => 17;

        public Func<string, string> LocalizationFunc
        {
            // Each read returns a new delegate over the same GetString method, which turns the
            // keys below into localized text.
            get { return SR.Keys_SR.GetString; }
        }

        /// <summary>
        /// Module name resource key
        /// </summary>
        public string LocalizationNameKey
        {
            get { return "Module_Name"; }
        }

        /// <summary>
        /// Module description resource key
        /// </summary>
        public string LocalizationDescriptionKey
        {
            get { return "Module_Description"; }
        }

        public string NameSpaceBase => "RALRENEX";
    }
}
