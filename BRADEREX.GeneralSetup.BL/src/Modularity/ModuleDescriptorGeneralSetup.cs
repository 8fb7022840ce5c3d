/*
 * Describes the General Setup module to the module framework: a fixed id, a localization lookup
 * through SR.Keys_SR, resource keys for the name and description, and the namespace root.
 * RegOperationCodes supplies the module's registration operation codes as constant strings, each
 * formed from the GS_ prefix and a suffix.
 */
using System;
using MiroLin.BL;

using MiroLin.Tech.BL.Modularity;
using Castle.Core.Logging;
using NHibernate.Tool.hbm2ddl;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.GeneralSetup.BL.Modularity
{
    public class ModuleDescriptorGeneralSetup : IModuleDescriptor
    {
        public byte ModuleId
        {
            // A constant byte, so module ids can only range from 0 to 255.
            get { return 10; }
        }

        public Func<string, string> LocalizationFunc
        {
            // Returns the GetString method of SR.Keys_SR as a delegate, which maps a resource key
            // to its text.
            get { return SR.Keys_SR.GetString; }
        }

        public string LocalizationNameKey  
        {
            get { return "Module_Name"; }
        }
        public string Name
        {
            // Resolved on each read by passing Module_Name through LocalizationFunc; this class
            // resolves no text for LocalizationDescriptionKey, only the key.
            get { return LocalizationFunc(LocalizationNameKey); }
        }

        public string LocalizationDescriptionKey  
        {
            get { return "Module_Description"; }
        }

        public string NameSpaceBase
        {
            // Plain text with no trailing dot.
            get { return "BRADEREX.GeneralSetup"; }
        }
    }

    /// <summary>
    /// Every property returns a fixed string, and each string is the GS_ prefix followed by its
    /// suffix, for example CodeMR gives GS_MR.
    /// </summary>
    public class RegOperationCodes : IRegOperationCodes
    {
        public string CodeMR
        {
            get { return "GS_MR"; }
        }

        public string CodeUR
        {
            get { return "GS_UR"; }
        }

        public string CodeAR
        {
            get { return "GS_AR"; }
        }

        public string CodeAPR
        {
            get { return "GS_APR"; }
        }

        public string CodeIM
        {
            get { return "GS_IM"; }
        }

        public string CodeUIM
        {
            get { return "GS_UIM"; }
        }

        public string CodeEXP
        {
            get { return "GS_EXP"; }
        }
    }
}
