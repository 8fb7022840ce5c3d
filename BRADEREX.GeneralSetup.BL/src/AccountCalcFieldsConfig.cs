/*
 * Builds a single calculated column that shows each account's main IBAN. Before rows are filled, a
 * pre-fill action, run through ExecOncePerFlag with MainIbanFlag, reads the account ids from the
 * row data. It then queries the account repository in one pass and stores an id-to-IBAN dictionary
 * in the shared storage. The per-row function parses its row's id and looks it up in that
 * dictionary.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.GeneralSetup.BL
{
	public class AccountCalcFieldsConfig : BaseCalcFieldsConfig<Account, long, IdentifiersFieldData>
	{
		private const int MainIbanFlag = 1;

		public IEntityViewColumnConfig MainIbanValue { get; private set; }

		private IEnumerable<IEntityViewColumnConfig> _allConfigs;
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			get
			{
				// Built on first access; the constructor has already set MainIbanValue, so the
				// list never holds null.
				return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig> {MainIbanValue});	
			}
		}

		public AccountCalcFieldsConfig()
		{
			InitFields();
		}

		private void InitFields()
		{
			var repo = IocContainer.Get<IRepository<Account, long>>();

			MainIbanValue = CalculatedColumnConfig<Account, long, IdentifiersFieldData>.Create(
					new []
					{
						new SubPropertyConfig<Account>(entity => entity.Id)
					},
					(p, data) =>
					{
						var idAsLong = long.Parse(p[0].ToString(), CultureInfo.InvariantCulture);

						string name;
						// An id missing from the dictionary yields an empty string.
						return data.Identifiers.TryGetValue(idAsLong, out name) ? name : "";
					},
					"MainIbanValue",
					"Main Iban",
					typeof (string))
					.SetPreFillAction((storage, originalData, _) => ExecOncePerFlag(MainIbanFlag, storage, () =>
						{
							var ids = originalData.Select(x => long.Parse(x[0].ToString()));

							// For each account, the value is its first identifier marked Main with
							// IBAN type, or null if it has none.
							storage.Identifiers = repo.Queryable
								.Where(x => ids.Contains(x.Id))
								.Select(x => new
								{
									x.Id,
									Data = x.Identifiers
										.Where(c => c.Main && c.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban)
										.Select(y => y.Value)
								})
								.ToDictionary(k => k.Id, v => v.Data.FirstOrDefault());
						}));
		}
	}
}
