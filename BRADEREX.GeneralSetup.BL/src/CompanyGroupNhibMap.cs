/*
 * Maps company groups through the group base map and passes CMPGRP and _2_CMP as its naming
 * arguments.
 */
namespace BRADEREX.GeneralSetup.BL
{
	public class CompanyGroupNhibMap : GroupBaseNhibMap<CompanyGroup, Company, int>
	{
		private const string CMPGRP = "CMPGRP";
		private const string _2_CMP = "_2_CMP";

		public CompanyGroupNhibMap()
			: base(CMPGRP, _2_CMP)
		{
		}
	}
}
