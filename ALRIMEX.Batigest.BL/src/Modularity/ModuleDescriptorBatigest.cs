/*
 * Describes the module to the framework: a fixed id, localization through SR's keys and lookup,
 * and the base namespace "ALRIMEX.Batigest".
 */
using System;
using MiroLin.Tech.BL.Modularity;

namespace ALRIMEX.Batigest.BL.Modularity
{
    public class ModuleDescriptorBatigest : IModuleDescriptor
    {
        public byte ModuleId
        {
            get { return 16; }
        }

        public Func<string, string> LocalizationFunc
        {
            // Binds the one-argument GetString, which looks the key up in the current user's
            // culture. With display localization on, it returns "l:" plus the key instead, for
            // example "l:Module_Name".
            get { return SR.Keys_SR.GetString; }
        }

        public string LocalizationNameKey
        {
            get { return SR.Keys_SR.Module_Name; }
        }

        public string LocalizationDescriptionKey
        {
            get { return SR.Keys_SR.Module_Description; }
        }

        public string NameSpaceBase
        {
            get
            {
                return "ALRIMEX.Batigest";
            }
        }
    }
}
