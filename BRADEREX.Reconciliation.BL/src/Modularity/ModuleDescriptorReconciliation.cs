/*
 * Describes the reconciliation module to the modular framework: module id 14, the namespace base
 * BRADEREX.Reconciliation, and the resource keys plus lookup function used to localize its name
 * and description.
 */
using System;
using MiroLin.Tech.BL.Modularity;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class ModuleDescriptorReconciliation : IModuleDescriptor
    {
        #region Implementation of IModuleDescriptor

        public byte ModuleId => 14;

        public Func<string, string> LocalizationFunc => SR.Keys_SR.GetString;

        public string LocalizationNameKey => "Module_Name";

        public string LocalizationDescriptionKey => "Module_Description";

        #endregion

        #region Implementation of IModulizable

        public string NameSpaceBase => "BRADEREX.Reconciliation";

        #endregion
    }
}
