/*
 * Describes the account-authorisation module to the modularity framework: its numeric id, its
 * namespace base, and how its localized name and description are found.
 */
using System;
using Castle.Windsor;
using MiroLin.Tech.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using static BRADEREX.AccAuthorization.BL.SR.Keys_SR;

namespace BRADEREX.AccAuthorization.BL.Modularity
{
    public class ModuleDescriptorAccAuthorization : IModuleDescriptor
    {
        public byte ModuleId
        {
            get
            {
                // The id is a fixed byte constant.
                return 11;
            }
        }

        public Func<string, string> LocalizationFunc
        {
            // The name and description keys below are resolved through this lookup function.
            get { return SR.Keys_SR.GetString; }
        }

        public string LocalizationNameKey
        {
            get { return "Module_Name"; }
        }

        public string LocalizationDescriptionKey
        {
            get { return "Module_Description"; }
        }

        public string NameSpaceBase
        {
            get { return "BRADEREX.AccAuthorization"; }
        }

    }
}
