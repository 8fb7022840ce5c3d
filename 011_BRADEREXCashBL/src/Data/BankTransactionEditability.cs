using MiroLin;
using MiroLin.Localization;
using MiroLin.Modularity;
using MiroLin.XafExtension;
using MiroLin.BL;
using MiroLin.Modularity.Interfaces;

using NHibernate;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.RecEngineExtension;
using MiroLin.Tech.BL.UnitOfWork;

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
	/// <summary>
	/// Editability follows the shared reconciliation statement rules.
	/// </summary>
	public class BankTransactionEditability : RcnStatementEditability<BankTransaction>
	{
	}
}
