using Newtonsoft.Json;
using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    using MiroLin.BL.Validation.Editability;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime;
    using System.Security.Cryptography;


    /// <summary>
    /// Основные реквизиты 
    /// </summary>
    public abstract class RcnRuleParamBase<TPrm, TRule> : EntityVersioned<long>
        , IHasPredefined
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TRule : RcnRuleBaseA<TRule, TPrm>
    {
        /// <summary>
        ///  разделитель если AllowMultipleValue == true
        /// </summary>
        public const string MULTI_VALUE_SEPARATOR = ",";

        /// <summary>
        /// Код
        /// </summary>
        public virtual string Code { get; set; }

        /// <summary>
        /// Наименование
        /// </summary>
        [Display(Name = "Description", ResourceType = typeof(SR))]
        public virtual string Name { get; set; }

        /// <summary>
        /// Признак предопределённого элемента
        /// </summary>
        public virtual bool IsPredefined { get; set; }

        /// <summary>
        /// Вычисляли эту свойство или нет

        /// </summary>
        public virtual bool IsCalculated { get; set; }

        /// <summary>
        /// Вычислить свойство

        /// </summary>
        /// <param name="prmToCalculate">свойство для вычисления</param>
        /// <param name="otherParamsVals">другие свойства и их значения </param>
        /// <param name="process2PrmsValues">свойства и значения для текущего процесса </param>
        public virtual string CalculateParamValue(TPrm prmToCalculate,
            IDictionary<string, string> otherParamsVals, IDictionary<string, string> process2PrmsValues, long p2RuleId)
        {
            // The base version returns an empty string for every input. It is virtual, so a
            // derived parameter type can supply the calculation.
            return string.Empty;
        }

        public virtual string PrmType { get; set; }

        /// <summary>
        ///     Путь к свойству например: t.Catalog1, t.Catalog1.Catalog2.StrProp
        /// </summary>
        public virtual string PropertyPath { get; set; }

        /// <summary>
        ///     Признак многозначности реквизита.
        /// </summary>
        public virtual bool AllowMultipleValue { get; set; }

        /// <summary>
        /// Формулы
        /// </summary>
        [JsonIgnore]
        public virtual ISet<TRule> Rules
        {
            get
            {
                // The lambda x => x.Params names the collection on the rule that forms the other
                // end of this many-to-many relation. Both backing fields are passed by ref to the
                // helper.
                return EventedCollectionExtensions.ConfigureRelationForPureMN
                    (ref _rules, ref _wrappedRules, (TPrm)this
                    , x => x.Params);
            }

            // The new set goes through the same pair of backing fields as the getter, not straight
            // into _rules.
            set { EventedCollectionExtensions.SetContainer(ref _rules, ref _wrappedRules, value, this); }
        }



        private ISet<TRule> _rules;
        private EventedSetWrapper<TRule> _wrappedRules;



        /// <summary>
        /// Создаёт имя символьного параметра в скрипте из наименования параметра
        /// </summary>
        /// <param name="paramName">Имя параметра</param>
        /// <returns>Имя параметра в скрипте</returns>
        public static string ParamName2Scrip(string paramName)
        {
            // Worked example: "Amount" gives "{@Amount}". A null or empty name gives "{@}",
            // because concatenation treats null as an empty string.
            return "{@" + paramName + "}";
        }
    }
}
