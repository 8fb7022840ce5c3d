/*
 * Describes the core module: id 1, the "MiroLin" namespace base, and name and description keys
 * resolved by its localization function.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using System;

namespace MiroLin.Tech.BL.Modularity
{
    public class ModuleDescriptorCore : IModuleDescriptor
    {
        public byte ModuleId => 1;

        public Func<string, string> LocalizationFunc => SR.Keys_SR.GetString;

        public string LocalizationNameKey => @"Module_Name";

        public string LocalizationDescriptionKey => @"Module_Description";

        public string NameSpaceBase => @"MiroLin";
    }
}
