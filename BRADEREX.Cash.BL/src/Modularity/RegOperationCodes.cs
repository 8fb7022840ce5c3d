/*
 * Supplies the cash module's seven IRegOperationCodes values, each a fixed string with the "CS_"
 * prefix that every call of its getter returns unchanged.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Modularity
{
	public class RegOperationCodes : IRegOperationCodes
	{
		public string CodeMR
		{
			get { return "CS_MR"; }
		}

		public string CodeUR
		{
			get { return "CS_UR"; }
		}

		public string CodeAR
		{
			get { return "CS_AR"; }
		}

		public string CodeAPR
		{
			get { return "CS_APR"; }
		}

		public string CodeIM
		{
			get { return "CS_IM"; }
		}

		public string CodeUIM
		{
			get { return "CS_UIM"; }
		}

		public string CodeEXP
		{
			get { return "CS_EXP"; }
		}
	}
}
