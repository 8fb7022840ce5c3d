using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using Presentation.Test;
using MiroLin.Tech.BL.Modularity;

namespace Presentation.Test {
	public partial class DBInitializerRecTests : IDBInitializer {
		#region Initialize.

		/// <summary>
		/// Maps a flow code to a transaction category code. Keys must be unique or the initializer
		/// throws when the class is first used. Several keys share a category, for example "01",
		/// "11" and "87" all map to "REV". Suffixed keys such as "01a" and "03c" keep their codes
		/// distinct from the plain two-digit ones.
		/// </summary>
		private static readonly IReadOnlyDictionary<string, string> _flowCorrespondence = new Dictionary<string, string> {
			{"SYSTECH", "FACT"}, //DEBT 
			{"01", "REV"}, //01 - Inversión de asiento contable original
			{"02", "CBD"}, //02 - DepÃ³sito/InversiÃ³n de Efectivo
			{"03", "CHQ"}, //03 - Cobros internos
			{"01a", "DOM"}, //01 - Transferencias Nacionales - Débitos
			{"02b", "PREL"}, //02 - Pagos de salarios - Débitos
			{"03c", "CHQ"}, //03 - Cobros internos - Débitos
			{"04", "IMP"}, //04 - Impuestos - Débitos
			{"05", "DEP"}, //05 - Devolución de cheque - Débitos
			{"06", "CHQD"}, //06 - Devolución de pagos o cheques emitidos - Créditos
			{"07", "VEFR"}, //07 - Venta de efectivo extranjero - Débitos
			{"08", "ARTST4"}, //08 - Traspasos entre la misma cuenta - Débitos
			{"09", "CBD"}, //09 - Consignaciones - Créditos
			{"10", "RCH"}, //10 - Consignaciones Locales Cheque - Créditos
			{"11", "REV"}, //11 - Cobro intereses (69204030), punitorios (46004030), mora (69010030) - Créditos
			{"12", "DOM"}, //12 - Transferencias Nacionales - Créditos
			{"13", "FACT"}, //13 - Depósito Venta de Divisa - Créditos
			{"14", "DOM"}, //14 - Depósito Transferencia OTROS Bancos - Créditos
			{"15", "FS"}, //15 - Cobro Servicio - Créditos
			{"16", "IMP"}, //16 - Impuestos (Débitos)
			{"17", "FACT"}, //17 - Operación Cambiaria - Créditos
			{"18", "VEFR"}, //18 -Compra de Divisa - Débitos
			{"19", "CBR"}, //19 - Intereses Ganados FCI (DÃ©bitos)
			{"20", "AGI"}, //20 - Cobro Transferencia Exterior - Créditos
			{"21", "ARTST3"}, //21 - Traspasos entre cuentas - Créditos
			{"22", "BAL"}, //22 - Cierre CV
			{"23", "CHQR"}, //23 - Depósitos Cheque negociado - Créditos
			{"24", "RCH"}, //24 - DepÃ³sito recaudaciÃ³n Cheque - Débitos
			{"25", "AGI"}, //25 - Depósito Transferencia Ordenada - Débitos
			{"26", "DEP"}, //26 - Depósitos - Créditos
			{"27", "IMP"}, //27 - Acreditación Transf. x/Operaciones de Impuestos - Créditos
			{"28", "VIREC"}, //28 - Cobro transf. recibida- Créditos
			{"29", "CHQ"}, //29 - Cobro de cheque recibido OD- Créditos
			{"30", "VIRET"}, //30 - Orden de cobro pagos transf. recibida otra cta OD
			{"31", "FACT"}, //31 - Operaciones Forward - Créditos
			{"32", "ENC"}, //32 - Depósito por pago de préstamos - Créditos
			{"33", "VIREM"}, //33 - Transferencias enviadas OD
			{"34", "ENC"}, //34 - Depósito por pago de préstamos OD
			{"35", "MISR"}, //35 - Generador de servicios OD
			{"36", "VIREC"}, //36 - Cobro transf. recibida OD - Débitos
			{"37", "ARTST1"}, //37 - Orden de cobro (pago de servicios) OD
			{"38", "FACT"}, //38 - Operaciones Forward OD - Débitos
			{"41", "AGI"}, //41 - Depósito transf. Exterior - Débitos
			{"42", "ESC"}, //42 - Débito por pago - Débitos
			{"43", "CHQR"}, //43 - Salida Cheque Negociado - Débitos
			{"44", "VIREM"}, //44 - Débito transf. Enviada OD - Débitos
			{"45", "EXP"}, //45 - Débito por Importaciones - Débitos
			{"46", "VIREM"}, //46 - Débito transf. Emitida otro Banco - Débitos
			{"47", "MISD"}, //47 - Movimientos no informados - Débitos
			{"48", "PREL"}, //48 - Pagos de salarios 
			{"49", "EXP"}, //49 - Exportaciones
			{"51", "CHQ"}, //51 - Cobro de cheque recibido OD
			{"52", "MISD"}, //52 - Movimientos no informados OD - Débitos
			{"53", "AGI"}, //53 - Depósito transf. Exterior OD - Débitos
			{"54", "MISD"}, //54 - Débito por Cobertura de cheque - Débitos
			{"55", "ARTST3"}, //55 - Traspasos entre cuentas OD
			{"56", "AGI"}, // 56 - Depósito transf. Exterior no contabilizadas
			{"57", "DEP"}, //57 - Depósito Retenido cheque recibido
			{"58", "DIV"}, //58 - Dividendos - Créditos
			{"59", "IMP"}, //59 - Impuestos OD
			{"61", "CBR"}, //61 - Intereses Ganados Plazo Fijo - Créditos
			{"62", "CBD"}, //62 - Rescate Contado Plazo Fijo - Créditos
			{"63", "VEFR"}, //63 - Compra de Divisa - Otro OD - Créditos
			{"64", "CBD"}, //64 - Rescate Plazo Fijo con totales - Créditos
			{"65", "FACT"}, //65 - Venta de Divisa - Cuenta Corriente - Créditos 
			{"66", "ARTST2"}, //66 - Cobertura de cheques de clientes - Débitos 
			{"67", "AGO"}, //67 - Envío de Divisas - Otro OD - Débitos
			{"68", "DIV"}, //68 - Dividendos - Débitos
			{"69", "IMP"}, //69 - Pagos Varios ARCA - Débitos
			{"70", "DIV"}, //70 - Dividendos - Créditos
			{"71", "DOM"}, //71 - Depósitos BCRA - Débitos
			{"72", "FACT"}, //72 - Venta de Divisa - Cuenta Corriente - Débitos
			{"73", "DEP"}, //73 - Acreditación por Venta Cartera - Créditos
			{"74", "PREL"}, //74 - Regularización PNP DÃ©bitos
			{"75", "ARTST1"}, //75 - DepÃ³sito efectivo OD - Créditos
			{"76", "AGI"}, //76 - Pago de servicios CRV - Débitos
			{"77", "ARTST3"}, //77 - Depósito Traspasos entre cuentas OD - Créditos
			//transfers
			{"80", "VIREC"}, //80 - Transfereces Recibidas SPI - Créditos
			{"81", "COM"}, //81 - Comisiones - Créditos
			{"82", "FS"}, //82 - Devolución fondos - Créditos
			{"83", "DEP"}, //83 - Operaciones cuentas especiales - Créditos
			{"84", "FACT"}, //84 - Compra y Venta de Divisas - Créditos
			{"85", "FACT"}, //85 - Cobro adelantado exportaciones - Créditos
			{"86", "ESC"}, //86 - Cesiones y recupero de cartera - Créditos
			{"87", "REV"}, //87 - Anulaciones y Devoluciones - Créditos
			{"88", "ESC"}, //88 - Anulaciones - Créditos
			{"89", "CBR"}, // 89- Otros - Créditos
			{"91", "CBR"}, //91 - Acreditaciones FCI - Créditos
			{"92", "ANUL"}, //92 - Anulaciones - Créditos
			{"93", "CBD"}, //93 - Inversión a plazo - Créditos
			{"94", "MISR"}, //94 - Imputaciones provisorias - Créditos
			{"95", "ARTST2"}, //95 - Cobertura de cheques - Créditos
			{"99", "CHQR"}, //99 - Cobro de cheque recibido log 0000 - Créditos
			{"01ARTST1D", "ARTST4"}, //01 - Traspasos operativos entre cuentas corrientes Debito
			{"01ARTST1C", "AGO"}, //01- Transferencia, Pago Serv Publicos del Mismo Adherente
			{"01ARTST1U", "EXP"}, //01 - Pago Impuestos/Serv Públ-Cobro EEPP a/c de otro Cliente o Transf paso débito
			{"02ARTST2D", "IMP"}, //02 - Transfer. Mov en Ctas Corrientes Débito EEPP
			{"02ARTST2C", "CBR"}, //02 - Redito Imp Imponible - Cred
			{"02ARTST2U", "AGI"}, //02 - Transferencia OPC Clientes
			{"03ARTST3D", "DOM"}, //03 - Movimiento PNP Débito Comp - SPI
			{"03ARTST3C", "ARTST3"}, //03 - Transf. Redes Propias Debito
			{"03ARTST3U", "ESP"}, //03 - Interes y actualizacion CVU  - Débitos
			{"04ARTST4D", "ANUL"}, //04 - Transferencia Banco Pcia, debito x Devoluciones
			{"04ARTST4C", "SYSTECH"}, //04 - Transferencia Banco Pcia, acreditación de Pago o Cobro de Servicio
			{"04ARTST4U", "FS"}, //04 - Servicios Clientes
			{"DBT", "SYSTECH"}, //DEBT
			{"CRD", "ESC"}, //CRDT
			{"UND", "DEP"}, //UNDF
			{"FEX", "SYSTECH"}, //FXTM
			{"PMNTRCDTESCT", "PREL"}, //PMNTRCDTESCT
			{"PMNTICDTESCT", "ARTST2"}, //PMNTICDTESCT
		};

		/// <summary>
		/// Adds one rule of type "TP_AND_CHK" to process "P1" for every bank statement type that
		/// has a matching ledger type. If either the process or the rule is missing, it returns
		/// silently and changes nothing.
		/// </summary>
		public static void CreateRecRulesForGlTypeAndBankTypeComparing() {
			IRepository<GlType, short> repoGlType = IocContainer.Get<IRepository<GlType, short>>();
			IRepository<BnkStatementType, short> repoBnkStatementType = IocContainer.Get<IRepository<BnkStatementType, short>>();
			IRepository<RcnRule, long> repoRule = IocContainer.Get<IRepository<RcnRule, long>>();
			IRepository<RcnProcess, long> repoRcnProcess = IocContainer.Get<IRepository<RcnProcess, long>>();

			// Only the first process with this code is used; later duplicates are ignored.
			var recProcess = repoRcnProcess.Queryable.FirstOrDefault(pr => pr.Code == "P1");
			if (recProcess == null) return;
			var rule = repoRule.Queryable.FirstOrDefault(pr => pr.Code == "TP_AND_CHK");
			if (rule == null) return;

			// Bank types with no corresponding ledger type are skipped rather than treated as
			// errors.
			foreach (var bnkType in repoBnkStatementType.GetAll()) {
				GlType glType = GetCorrespondingGlType(bnkType, repoGlType);
				if (glType != null) {
					// Every generated rule gets priority 0 and shares the same rule instance, so
					// only the parameter values tell them apart.
					var recProc2RuleTest = new RcnProcess2Rule {
						Order = 0,
						Rule = rule
					};
					// Ids are written with invariant culture, so the stored parameter strings do
					// not depend on the machine's locale.
					recProc2RuleTest.ActualParamValues.Add("BnkTp1", bnkType.Id.ToStringInvariant());
					recProc2RuleTest.ActualParamValues.Add("GlTp1", glType.Id.ToStringInvariant());
					// Rules are only added here, never cleared, so running this again on the same
					// process adds duplicate rules.
					recProcess.Rules.Add(recProc2RuleTest);
				}
			}
			// All rules are saved in a single update after the loop; nothing is stored if
			// enumeration fails partway through.
			repoRcnProcess.Update(new[] { recProcess });
		}

		private static GlType GetCorrespondingGlType(BnkStatementType trnCode, IRepository<GlType, short> repoGlType) {
			GlType ret = null;
			// Only four-character codes are mapped, so anything shorter or longer yields no ledger
			// type and gets no rule. This length check also guarantees the Substring(1, 3) calls
			// below stay in range.
			if (trnCode.Code.Length != 4)
				return ret;
			// The first character picks the direction: "1" maps to a credit ledger type ("C"
			// prefix), "2" to debit ("D") and "3" to undefined ("U"). The remaining three
			// characters are kept, so "1ABC" looks up ledger code "CABC". Any other leading
			// character yields null.
			switch (trnCode.Code.Substring(0, 1)) {
				case "1":
					ret = repoGlType.Queryable.FirstOrDefault(glcode => glcode.Code == "C" + trnCode.Code.Substring(1, 3));
					break;
				case "2":
					ret = repoGlType.Queryable.FirstOrDefault(glcode => glcode.Code == "D" + trnCode.Code.Substring(1, 3));
					break;
				case "3":
					ret = repoGlType.Queryable.FirstOrDefault(glcode => glcode.Code == "U" + trnCode.Code.Substring(1, 3));
					break;
				default:
					break;

			}
			return ret;
		}

		private static String RandomString(int size, bool lowerCase) {
			var builder = PooledStringBuilder.Get(512);
			// The seed is only the current millisecond (0..999). Two calls within the same
			// millisecond produce the same string, and at most 1000 distinct sequences exist.
			var random = new Random(MiroLin.BL.Localization.DateTimeHelper.Now.Millisecond);
			// The loop runs size times; zero or a negative size returns an empty string.
			for (int i = 1; i < size + 1; i++) {
				// 26 * NextDouble() lies in [0, 26), so after adding 65 and flooring the code is
				// 65..90, which is an uppercase letter A-Z. For example, 0.5 gives floor(78.0) =
				// 78, which is 'N'.
				char ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
				builder.Append(ch);
			}
			// Lowercasing happens after the builder is released to a string, so the pooled builder
			// is always returned to the pool on both paths.
			if (lowerCase)
				return PooledStringBuilder.GetStringAndRelease(builder).ToLowerInvariant();
			return PooledStringBuilder.GetStringAndRelease(builder);
		}
		#endregion
	}
}
