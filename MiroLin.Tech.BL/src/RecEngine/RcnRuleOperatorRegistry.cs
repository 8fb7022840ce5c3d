/*
 * Describes the comparison operators that rule conditions can use and keeps them in one lazily
 * created, process-wide registry built the same way as the function registry. Each
 * RcnRuleOperatorDescr gives the operator text, the property types it accepts and the function
 * categories it accepts. The registry holds six operators: =, <>, >, <, >= and <=. All six have
 * identical lists, with string as the only property type and string, numeric and datetime as
 * categories, the same strings used as FuncTypeStr in RcnRuleFuncRegistry.
 */
namespace MiroLin.Tech.BL.RecEngine
{
    using System;
    using System.Collections.Generic;

    /*********************************
    * Класс RcnRuleOperatorDescr
    * 
    * описывает операторы используемые в логике правил
    *********************************/
    public class RcnRuleOperatorDescr
    {
        /// <summary>
        /// Код оператора
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Типы доступные оператору
        /// </summary>
        public IReadOnlyCollection<Type> AcceptPropType { get; set; }
        /// <summary>
        /// Типы доступные оператору
        /// </summary>
        public IReadOnlyCollection<string> FuncTypeStr { get; set; }
    }

    /*********************************
     * Класс RcnRuleOperatorRegistry
     * 
     * содержит единственный экземпляр и все встроенные операторы
     *********************************/
    public sealed class RcnRuleOperatorRegistry
    {
        /// <summary>
        /// Private so that only the Lazy factory can create the registry; Operators stays unset
        /// until that factory fills it.
        /// </summary>
        private RcnRuleOperatorRegistry()
        {
        }

        /// <summary>
        /// все встроеные операторы
        /// </summary>
        public IEnumerable<RcnRuleOperatorDescr> Operators { get; private set; }

        /// <summary>
        /// Runs the factory once, thread-safely, on the first read of Instance and keeps the result
        /// for all later reads.
        /// </summary>
        private static readonly Lazy<RcnRuleOperatorRegistry> _lazy = new Lazy<RcnRuleOperatorRegistry>(() =>
        {
            var result = new RcnRuleOperatorRegistry();

            // Operators yields entries in this order, and no code repeats, so a lookup by Code
            // finds at most one descriptor.
            result.Operators = new List<RcnRuleOperatorDescr>
            {
                new RcnRuleOperatorDescr
                {
                    // Code is the literal operator text, so equality and inequality use SQL
                    // spelling, = and <>, not == and !=.
                    Code= "=",
                    AcceptPropType = new Type[]
                    {
                        typeof(string)
                    },
                    FuncTypeStr = new string[]
                    {
                        "string",
                        "numeric",
                        "datetime",
                    }
                },
                 new RcnRuleOperatorDescr
                {
                    Code= "<>",
                    AcceptPropType = new Type[]
                    {
                        typeof(string)
                    },
                    FuncTypeStr = new string[]
                    {
                        "string",
                        "numeric",
                        "datetime",
                    }
                },
                  new RcnRuleOperatorDescr
                {
                    Code= ">",
                    AcceptPropType = new Type[]
                    {
                        typeof(string)
                    },
                    FuncTypeStr = new string[]
                    {
                        "string",
                        "numeric",
                        "datetime",
                    }
                },
                  new RcnRuleOperatorDescr
                {
                    Code= "<",
                    AcceptPropType = new Type[]
                    {
                        typeof(string)
                    },
                    FuncTypeStr = new string[]
                    {
                        "string",
                        "numeric",
                        "datetime",
                    }
                },
                     new RcnRuleOperatorDescr
                {
                    Code= ">=",
                    AcceptPropType = new Type[]
                    {
                        typeof(string)
                    },
                    FuncTypeStr = new string[]
                    {
                        "string",
                        "numeric",
                        "datetime",
                    }
                },
                     new RcnRuleOperatorDescr
                {
                    Code= "<=",
                    AcceptPropType = new Type[]
                    {
                        typeof(string)
                    },
                    FuncTypeStr = new string[]
                    {
                        "string",
                        "numeric",
                        "datetime",
                    }
                }
            };

            // Returned only after Operators is set, so Instance never exposes a registry with an
            // unset list.
            return result;
        });

        /// <summary>
        /// Every call returns the same registry and the same descriptor objects, whose properties
        /// are settable, so a change made through one caller is seen by all.
        /// </summary>
        public static RcnRuleOperatorRegistry Instance
        {
            get
            {
                return _lazy.Value;
            }
        }
    }
}
