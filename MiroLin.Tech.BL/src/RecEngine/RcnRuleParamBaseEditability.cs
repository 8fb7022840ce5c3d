/*
 * Editability settings for rule parameter entities, built on the base rules for predefined items,
 * adding a read-only rule on Name with the predefined-item error message.
 */
using MiroLin.BL;
using MiroLin.BL.Validation.Editability;

namespace MiroLin.Tech.BL.RecEngine
{

    /// <summary>
    /// TPrm and TRule carry the same constraints as RcnRuleParamBase, so this only fits matching
    /// parameter and rule pairs.
    /// </summary>
    public class RcnRuleParamBaseEditability<TPrm, TRule> : BaseWithPredefinedEditability<TPrm>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TRule : RcnRuleBaseA<TRule, TPrm>
    {
        /// <summary>
        /// Конфигурация
        /// </summary>
        /// <returns>Строитель конфигурации</returns>
        protected override IEntityEditabilityBuilderInitial<TPrm> Configure()
        {
            // Сделать поля недоступными для записи
            return base.Configure()
                        .SetRule2BeReadOnly(
                            Term(t => false),
                           int.MaxValue
                    ).ApplyAlways()
                    .ForFields(t => t.Name)
                    .WithExplainMessage(MiroLin.BL.SR.ErrorPredifinedCantBeUpdated)
                   ;
        }
    }
}
