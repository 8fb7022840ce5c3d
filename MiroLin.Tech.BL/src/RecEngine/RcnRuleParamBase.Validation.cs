using MiroLin.BL;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Resources;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// валидатор
    /// </summary>
    /// <typeparam name="TPrm">тип реквизита</typeparam>
    /// <typeparam name="TRule">тип правила к которому относится этот реквизит</typeparam>
    public class RcnRuleParamBaseValidator<TPrm, TRule> : BaseWithPredefinedValidator<TPrm>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TRule : RcnRuleBaseA<TRule, TPrm>
    {
        public RcnRuleParamBaseValidator()
        {
            // Code is required, so null and empty values are rejected.
            Define(t => t.Code)
            .NotNullableAndNotEmpty(); // обязателный для заполнения

            // Code must also be unique, so saving a second parameter with an existing Code fails
            // validation.
            DefineUniqueIndex(t => t.Code);               
        }
    }
}
