/*
 * Defines one calculated column for budget code substitution rules, CFlowField, which the
 * constructor builds from the rule's CashFlowField path and which AllConfigs exposes through a
 * cached list. The column shows the text between the first and second '#' of that path.
 */
using System.Collections.Generic;

using MiroLin.Tech.BL.CalcFields;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Class BudgetCodeSubstitutionRuleConfig.
    /// </summary>
    public class BudgetCodeSubstitutionRuleConfig : BaseCalcFieldsConfig<BudgetCodeSubstitutionRule, int, object>
    {
        /// <summary>
        /// Built on the first read of AllConfigs and reused afterwards, so it keeps CFlowField as
        /// it stood at that moment.
        /// </summary>
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        /// <summary>
        /// Calculated column config for Cash Flow field.
        /// </summary>
        public IEntityViewColumnConfig CFlowField { get; private set; }

        /// <inheritdoc />
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs =>
            _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>
                {
                    CFlowField
                });

        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetCodeSubstitutionRuleConfig"/> class.
        /// </summary>
        public BudgetCodeSubstitutionRuleConfig()
        {
            // Runs in the constructor so that CFlowField is already set before AllConfigs first
            // caches it; otherwise the cached list would hold null.
            InitFields();
        }

        private void InitFields()
        {
            CFlowField = CalculatedColumnConfig<BudgetCodeSubstitutionRule, int, object>.Create(
                new[] { new SubPropertyConfig<BudgetCodeSubstitutionRule>(t => t.CashFlowField, true), },
                (p, _) =>
                {
                    // A null or non-string value gives null here; for example "A#B" splits into
                    // "A" and "B".
                    var cfFieldParts = (p[0] as string)?.Split('#');

                    // A path with no '#' yields one part, so the column shows an empty string
                    // instead of failing on the index.
                    if (cfFieldParts == null || cfFieldParts.Length < 2)
                    {
                        return string.Empty;
                    }

                    // Only the second part is returned: for "A#B#C" the column shows "B".
                    return cfFieldParts[1];
                },
                nameof(CFlowField),
                SR.CashFlowField,
                typeof(string));
        }
    }
}
