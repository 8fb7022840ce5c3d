/*
 * Seeds the cash module's reference data when the database is initialized, and declares the
 * GeneralSetup initializer as the one it depends on. InitData runs three steps in order:
 * reconciliation parameters and the two cancellation meta rules, Crystal report definitions, and
 * identifier types carrying a payment extender. Each step avoids duplicates in its own way: the
 * reconciliation step stops once a parameter coded "Acc" exists, and the identifier step skips
 * types that already have the payment extender. The static fields hold the reconciliation
 * parameters between their creation and being attached to the rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.Modularity;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Reporting;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL;
using NHibernate;

namespace BRADEREX.Cash.BL.Modularity
{
	public class DBInitializerCash : IDBInitializer
	{
		#region IDBInitializer impl

		public IEnumerable<Type> DependsOn
		{
			// Lists the GeneralSetup initializer as this initializer's dependency.
			get { return new[] { typeof (GeneralSetup.BL.Modularity.DBInitializerGS) }; }
		}

		public void InitData(string prevMetaDataVersion)
		{
			PopulateTRivialRecData();
			PopulateReportsData();
			PopulatePaymentData();
		}

		public void InitDataExample()
		{
		}

		#endregion

		/// <summary>
		/// Writes fixed global values for the cash XCS settings, and first creates the attached
		/// file store key when the stored password is not the default one.
		/// </summary>
		private static void PopulateTestData()
		{
			var pass=IocContainer.Get<IRepository<CryptoAPIPassword, int>>().CreateNewTemplateWithAllExtenders(false);
			if (!pass.Entity.IsDefaultPassword)
			{
				var fileStoreKey = AttachedFileStore.KEY.ToString();
				string fileKey;
				IocContainer.Get<IFileAttachmentHelper>().TryCreateFileStoreKey(fileStoreKey, fileStoreKey, null, out fileKey);
			}
			//--->setup some test values in order to avoid manual entering of needed setting values
			// ReSharper disable LocalizableElement
			IocContainer.Get<CashXCSCfgIsOverrideDefaultSettings>()	       .SetValueFor(true, SettingDefLevel.Global);
			IocContainer.Get<CashXCSCfgUserNameSettings>()			       .SetValueFor("TESTUSER", SettingDefLevel.Global);
			IocContainer.Get<CashXCSCfgPasswordSettings>()			       .SetValueFor("<password>", SettingDefLevel.Global);
			IocContainer.Get<CashXCSCfgPayFormatWorkgroupSettings>()       .SetValueFor("SXT", SettingDefLevel.Global);

			IocContainer.Get<CashXCSCfgSCAServicePathSettings>()           .SetValueFor("http://203.0.113.10/Auth", SettingDefLevel.Global);
			IocContainer.Get<CashXCSCfgSCDTServicePathSettings>()          .SetValueFor("http://203.0.113.10/DTSPAY", SettingDefLevel.Global);
		}
		public void InitDataUITest()
		{
		}

		#region Autorec

		/// <summary>
		/// Set only by PopulateTRivialRecData, which stores them and then attaches four of them to
		/// the meta rules.
		/// </summary>
		private static CashRcnPrm _rcnP1Acc;
		private static CashRcnPrm _rcnP1RDate;
		private static CashRcnPrm _rcnP1RDir;
		private static CashRcnPrm _rcnP1DiscrLimit;
		private static CashRcnPrm _rcnP3FlwCd;
		private static CashRcnPrm _rcnP4BnkStTp;
		private static CashRcnPrm _rcnP4BnkStTp2;
		private static CashRcnPrm _rcnP3FlwCd2;
		private static CashRcnPrm _rcnP5;
		private static CashRcnPrm _rcnP6;
		private static CashRcnPrm _rcnP7;
		private static CashRcnPrm _rcnP2Data;
		private static CashRcnPrm _rcnP8;
		#endregion
		private static void PopulateTRivialRecData()
		{
			var prmRepo = IocContainer.Get<IRepository<CashRcnPrm, long>>();

			// The whole step is skipped once the "Acc" parameter exists, so running InitData again
			// does not create the parameters or rule links a second time.
			if (prmRepo.Queryable.Any(x => x.Code == "Acc")) return; //  already init

			var ruleRepo = IocContainer.Get<IRepository<CashRcnRule, long>>();
			// The meta rules of the two cancellation rule types: stored here when missing, with the default
			// reconciliation copy scheme (bank transaction to cash flow) a cash rule needs.
			var copySchemeRepo = IocContainer.Get<Setup.CopySchemeConfig.ICopySchemeRepository>();
			// Reuses the default reconciliation copy scheme if there is one, otherwise stores a
			// new scheme named "Default" from BankTransaction to CashFlow and uses the entity that
			// Update returns.
			var copyScheme = copySchemeRepo.GetDefaultCopySchemeByType(CopySchemeType.Reconciliation) ?? copySchemeRepo.Update(new Setup.CopySchemeConfig.CopyScheme { Name = "Default",
				SourceClassId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(BankTransaction)), TargetClassId = ClassesByIdRegistry.GetIdByTypeDirectlyFromAttribute(typeof(CashFlow)) });
			// Each rule type gets a meta rule only when none exists yet; its code and description
			// are the enum name, for example "Ent2Cancellation".
			foreach (var type in new[] { RuleType.Ent2Cancellation, RuleType.Ent1Cancellation })
				if (!ruleRepo.Queryable.Any(x => x.IsMetaRule && x.RuleType == type))
					ruleRepo.Update(new CashRcnRule { Code = type.ToString(), Description = type.ToString(), IsMetaRule = true, RuleType = type, CopyScheme = copyScheme });
			// First cannot find nothing here, because the loop above has stored a meta rule for
			// each of the two types.
			var cashRule = ruleRepo.Queryable.First(x => x.IsMetaRule && x.RuleType == RuleType.Ent2Cancellation);
			var bnkStRule = ruleRepo.Queryable.First(x => x.IsMetaRule && x.RuleType == RuleType.Ent1Cancellation);

			// Class id string of BankTransaction, used as the prefix of bank transaction property
			// paths below.
			var bnkTrxClassId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(BankTransaction));

			// ReSharper disable LocalizableElement
			_rcnP1Acc       = new CashRcnPrm { Code = "Acc",         Name = "Account",                               PrmType = typeof(Guid).FullName,          PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Account2Cash)) + "#Id", IsPredefined = true, IsCalculated = true };
			_rcnP1RDate     = new CashRcnPrm { Code = "ReconDate",   Name = "Reconciliation date",                   PrmType = typeof(DateTime).FullName,      IsPredefined = true };
			_rcnP1RDir      = new CashRcnPrm { Code = "ReconDir",    Name = "Reconciliation direction (same=1 opposit =-1; Based on Acc)", PrmType = typeof(int).FullName,           IsPredefined = true, IsCalculated = true};
			_rcnP1DiscrLimit= new CashRcnPrm { Code = "DiscrepancyLimit", Name = "DiscrepancyLimit (Based on Acc)", PrmType = typeof(string).FullName,       IsPredefined = true, IsCalculated = true};
			_rcnP3FlwCd     = new CashRcnPrm { Code = "FlwCode1",    Name = "Flow Code",                      PrmType = typeof(Int16).FullName,         PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(FlowCode)) + "#Id", AllowMultipleValue = true};
			_rcnP4BnkStTp   = new CashRcnPrm { Code = "BnkTp1",      Name = "Bnk Statement Type",            PrmType = typeof(Int16).FullName,         PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(GeneralSetup.BL.BnkStatementType)) + "#Id", AllowMultipleValue = true};
			_rcnP3FlwCd2    = new CashRcnPrm { Code = "FlwCode2",    Name = "Flow Code",                      PrmType = typeof(Int16).FullName,         PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(FlowCode)) + "#Id", AllowMultipleValue = true};
			_rcnP4BnkStTp2  = new CashRcnPrm { Code = "BnkTp2",      Name = "Bnk Statement Type",            PrmType = typeof(Int16).FullName,         PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(GeneralSetup.BL.BnkStatementType)) + "#Id", AllowMultipleValue = true};
			_rcnP5          = new CashRcnPrm { Code = "BnkValDt",    Name = "Bank statement value date",     PrmType = typeof(DateTime).FullName,      PropertyPath = bnkTrxClassId+"#ValueDate"};
			_rcnP6          = new CashRcnPrm { Code = "BnkAmnt",     Name = "Bank statement amount",         PrmType = typeof(decimal).FullName,       PropertyPath = bnkTrxClassId+"#Amount"};
			_rcnP7          = new CashRcnPrm { Code = "BnkTpDir",    Name = "Bnk statement type direction",  PrmType = typeof(GeneralSetup.BL.TrxDirection).FullName,   PropertyPath = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(GeneralSetup.BL.BnkStatementType)) + "#Direction"};
			_rcnP2Data		= new CashRcnPrm { Code = "Data",        Name = "Data",                          PrmType = typeof(string).FullName };
			_rcnP8          = new CashRcnPrm { Code = "Bool",        Name = "Boolean parameter",             PrmType = typeof(bool).FullName };

			// All thirteen parameters are stored in one call before any of them is added to a
			// rule.
			prmRepo.Update(new[] { _rcnP1Acc, _rcnP1RDate, _rcnP1RDir, _rcnP1DiscrLimit, _rcnP2Data, _rcnP3FlwCd, _rcnP4BnkStTp, _rcnP3FlwCd2, _rcnP4BnkStTp2, _rcnP5, _rcnP6, _rcnP7, _rcnP8});

			// Only Acc, ReconDate, ReconDir and DiscrepancyLimit go onto the rules, the same four
			// on each; the other nine parameters are stored without a rule.
			cashRule.Params.Add(_rcnP1Acc);
			cashRule.Params.Add(_rcnP1RDate);
			cashRule.Params.Add(_rcnP1RDir);
			cashRule.Params.Add(_rcnP1DiscrLimit);

			bnkStRule.Params.Add(_rcnP1Acc);
			bnkStRule.Params.Add(_rcnP1RDate);
			bnkStRule.Params.Add(_rcnP1RDir);
			bnkStRule.Params.Add(_rcnP1DiscrLimit);

			// Both meta rules are saved together after their parameter lists are filled.
			ruleRepo.Update(new[]{cashRule, bnkStRule });
		}

		private static void PopulateReportsData()
		{
			// All three report definitions are stored inside a single transaction.
			IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
			{
				// Each call pairs a .rpt file name with a report definition whose MainEntity is
				// the full name of its model type.
				CrystalReportManager.ReportStore<CashBsdReport, CashBsdReportFileStore>("DiscrepancyAnalysisReport.rpt", new CashBsdReport
				{
					Code = "DiscrepansyAnalysisReport",
					Description = "Discrepancy Analysis Report",
					MainEntity = typeof (BL.Reporting.DiscrepancyAnalysisReportModel).FullName
				});
				CrystalReportManager.ReportStore<CashBsdReport, CashBsdReportFileStore>("BankAccountAnalysisReport.rpt", new CashBsdReport
				{
					Code = "BankAccountAnalysisReport",
					Description = "Bank Account Analysis Report",
					MainEntity = typeof (BL.Reporting.BankAccountAnalysisReportModel).FullName
				});
				CrystalReportManager.ReportStore<CashBsdReport, CashBsdReportFileStore>("ClaimLetterTemplate.rpt", new CashBsdReport
				{
					Code = "ClaimLetterTemplate",
					Description = "Claim Letter template",
					MainEntity = typeof (BL.ClaimLetters.ClaimLetterModel).FullName
				});
			});
		}

		private static void PopulatePaymentData()
		{
			var identRepo = IocContainer.Get<IRepository<GeneralSetup.BL.IdentifierType, short>>();
			// The helper returns null for a code that is already set up, and the Where filter
			// drops those entries.
			IEnumerable<EntityWithExtenders<GeneralSetup.BL.IdentifierType, short>> items = new List<EntityWithExtenders<GeneralSetup.BL.IdentifierType, short>> {
				GetNewIdentifierTypeWithDtsCodeExt(identRepo, "DUNS", "Data Universal Numbering System", "002"),
				GetNewIdentifierTypeWithDtsCodeExt(identRepo, "SIREN-FR", "SIREN-FR", "005"),
				GetNewIdentifierTypeWithDtsCodeExt(identRepo, "NIF", "Número de Identificación Fiscal-ES", "006"),
				GetNewIdentifierTypeWithDtsCodeExt(identRepo, "CUC", "CBI Univoque Code-IT", "037"),
				GetNewIdentifierTypeWithDtsCodeExt(identRepo, "VATIN", "Vat Number", "038")
			}.Where(e => e != null);
			// Update is called only when at least one identifier type is left to store.
			if (items.Any())
			{
				identRepo.Update(items);
			}
		}

		/// <summary>
		/// Looks up the identifier type by Code. If it exists and already has an
		/// IdentifierType2Payment extender, the result is null; otherwise the existing entity, or a
		/// new one with the given code and description, is wrapped and given a new extender. For
		/// example, an existing "DUNS" type without the extender keeps its entity and gets DTS code
		/// "002".
		/// </summary>
		private static EntityWithExtenders<GeneralSetup.BL.IdentifierType, short> GetNewIdentifierTypeWithDtsCodeExt(IRepository<GeneralSetup.BL.IdentifierType, short> repo, string code, string description, string dtsCode)
		{
			var identType = repo.Queryable.FirstOrDefault(e => e.Code == code);

			// The existing type is reloaded with its extenders, with cascade details, to check for
			// the payment extender.
			if (identType != null && repo.GetWithExtenders(identType.Id, EagerLoadingMode.CascadeDetails).Extenders[typeof(IdentifierType2Payment)] != null)
			{
				return null;
			}

			var ent = new EntityWithExtenders<GeneralSetup.BL.IdentifierType, short>
			{
				Entity = identType ?? new GeneralSetup.BL.IdentifierType()
				{
					Code = code,
					Description = description
				}
			};

			// The extender's Master points back to the same entity it is attached to.
			ent.Extenders[typeof(IdentifierType2Payment)] = new IdentifierType2Payment
			{
				DtsIdentifierCode = dtsCode,
				Master = ent.Entity
			};

			return ent;
		}
	}
}
