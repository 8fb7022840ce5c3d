/*
 * Describes the cash module to the modularity framework: module id 12, localized name and
 * description looked up by key through SR.Keys_SR.GetString, and the namespace base
 * "BRADEREX.Cash".
 */
using System;
using MiroLin.Tech.BL.Modularity;

namespace BRADEREX.Cash.BL.Modularity
{
	public class ModuleDescriptorCash : IModuleDescriptor
	{
		public byte ModuleId { get { return 12; } }

		public Func<string, string> LocalizationFunc { get { return SR.Keys_SR.GetString; } }

		public string LocalizationNameKey { get { return "Module_Name"; } }

		public string LocalizationDescriptionKey { get { return "Module_Description"; } }

		public string NameSpaceBase { get { return "BRADEREX.Cash"; } }
	}
}
