/*
 * Finds the module descriptors registered in the IoC container and matches a type to a module when
 * the descriptor class and the type share an assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.Modularity
{
    public static class ModuleDescriptorHelper
    {
        public static IEnumerable<IModuleDescriptor> GetModuleDescriptors()
        {
            return IocContainer.GetAll<IModuleDescriptor>();
        }

        public static string GetModuleDescription(IEnumerable<IModuleDescriptor> modules, Type type)
        {
            string name = modules.FirstOrDefault(m => m.GetType().Assembly == type.Assembly)
                ?.LocalizationNameKey;

            // Returns the matched module's name key rather than localized text, and falls back
            // when nothing matches or the key is blank.
            return !string.IsNullOrWhiteSpace(name) ? name : SR.Module_Name;
        }

        public static IModuleDescriptor GetModuleByType(Type type)
        {
            return GetModuleDescriptors().FirstOrDefault(m => m.GetType().Assembly == type.Assembly);
        }
    }
}
