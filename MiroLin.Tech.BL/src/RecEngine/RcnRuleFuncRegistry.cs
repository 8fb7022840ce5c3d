/*
 * Holds one process-wide list of built-in SQL functions that rule expressions can use, created on
 * first access through a Lazy factory. Each entry pairs a SQL template with a regex. The
 * template's %P0, %P1, ... placeholders point by index into the entry's Params list, and the
 * regex's named groups P0, P1, ... use the same names. An entry also gives the property type it
 * applies to, its return type and its category and return labels. The factory creates the instance
 * through the private constructor and fills Funcs once. Instance then hands every caller that same
 * object, with no way to get or rebuild another list.
 */
using AutoMapper;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.RecEngine
{
    /*********************************
     * Класс RcnRuleFuncRegistry
     * 
     * содержит единственный экземпляр и все встроенные функции
     *********************************/
    public sealed class RcnRuleFuncRegistry
    {
        /// <summary>
        /// Private and empty so that only the Lazy factory below can create an instance; Funcs
        /// stays unset until that factory assigns it.
        /// </summary>
        private RcnRuleFuncRegistry()
        {


        }
        /// <summary>
        /// список всех встроенных функций
        /// </summary>
        public IEnumerable<RcnRuleFunc> Funcs { get; private set; }

        /// <summary>
        /// Список встроенных функций
        /// </summary>
        private static readonly Lazy<RcnRuleFuncRegistry> _lazy = new Lazy<RcnRuleFuncRegistry>(() =>
        {
            // The instance is created first and Funcs filled afterwards because Funcs has a
            // private setter, which only code inside this class can call. Nothing outside can
            // replace the list once the factory has run.
            var result = new RcnRuleFuncRegistry();

            // In every entry except Free_Text the last parameter is the PropPath one, the property
            // the function is applied to, and the template moves it to where SQL expects it:
            // CHARINDEX( %P1 , %P2, %P0 ) gives text to find, property, start position. Only
            // CHARINDEX and DATEDIFF2 set IsForFilterOnly, and they are also the only entries with
            // an IsCriterion parameter. DATEDIFF1 and DATEDIFF2 share one regex, and their
            // templates differ only in that DATEDIFF1 wraps the end date in quotes. Trim quotes
            // its symbol and option as well, and its regex expects those quotes.
            result.Funcs = new List<RcnRuleFunc>
            {
                 // SUBSTRING ( string_expression , start , length )
                 //  SUBSTRING( %P2, %P0, %P1 )
                new RcnRuleFunc("Substring")
                {
                    // Codes are distinct across the list, including DATEDIFF1 and DATEDIFF2, which
                    // use the same SQL function. Worked example: start 2 sits at index 0, length 3
                    // at index 1 and a property path t.Name at index 2. SUBSTRING( %P2, %P0, %P1 )
                    // then becomes SUBSTRING( t.Name, 2, 3 ), so the property comes first even
                    // though it is listed last. The regex names its groups P2, P0, P1 in that same
                    // left-to-right order, matching the template rather than the Params order.
                    Code = "SUBSTR",
                    AcceptPropType = typeof(string),
                    RetType = typeof(string),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamStartPosition"){PType = RcnRuleFuncParamType.Decimal, Type = typeof(int)},
                        new RcnRuleFuncParam("RcnRuleParamLength"){PType = RcnRuleFuncParamType.Decimal, Type = typeof(int)},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(string)}
                    },
                    SQLPattern = "SUBSTRING( %P2, %P0, %P1 )",
                    DetectRegEx = @"(?'F'SUBSTRING) *\( *(?'P2'.+) *, *(?'P0'.+) *, *(?'P1'.+) *\)",
                    FuncTypeStr =  "string", // функционал
                    ReturnTypeStr = "string" // возвращаемый тип 
                },

                 // CHARINDEX ( expressionToFind , expressionToSearch [ , start_location ] )
                 //  CHARINDEX( %P1 , %P2, %P0 )
                new RcnRuleFunc("CharIndexUserFriendly")
                {
                    Code = "CHARINDEX",
                    AcceptPropType = typeof(string),
                    IsForFilterOnly = true,
                    RetType = typeof(int),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamStartPosition"){PType = RcnRuleFuncParamType.Decimal, Type = typeof(int)},
                        new RcnRuleFuncParam("RcnRuleParamExpressionToFind"){PType = RcnRuleFuncParamType.String, Type = typeof(string), IsCriterion=true},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(string)}
                    },
                    SQLPattern = "CHARINDEX( %P1 , %P2, %P0 )",
                    DetectRegEx = @"(?'F'CHARINDEX) *\( *(?'P1'.+) *, *(?'P2'.+) *, *(?'P0'.+) *\)",
                    FuncTypeStr = "string", // функционал
                    ReturnTypeStr = "Int32" // возвращаемый тип
                },

                // dbo.StrTrim( %P2 , '%P0', '%P1' )
                 new RcnRuleFunc("Trim")
                {
                    Code= "STRTRIM",
                    AcceptPropType = typeof(string),
                    RetType = typeof(string),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamTrimingSymbol"){PType = RcnRuleFuncParamType.Char, Type = typeof(char)},
                        new RcnRuleFuncParam("RcnRuleParamOption"){PType = RcnRuleFuncParamType.Custom, Type = typeof(StrTrimOption)},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(string)}
                    },
                    SQLPattern = "dbo.StrTrim( %P2 , '%P0', '%P1' )",
                    DetectRegEx = @"(?'F'dbo.StrTrim) *\( *(?'P2'.+) *, *'(?'P0'.+)' *, *'(?'P1'.+)' *\)",
                    FuncTypeStr = "string", // функционал
                    ReturnTypeStr = "string" // возвращаемый тип
                },

              
                //  ABS( %P0 )
                new RcnRuleFunc("Abs")
                {
                    Code= "ABS",
                    AcceptPropType = typeof(decimal),
                    RetType = typeof(string),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(decimal)}
                    },
                    SQLPattern = "ABS( %P0 )",
                    DetectRegEx = @"(?'F'ABS) *\( *(?'P0'[^(,|\(|\))]+) *\)",
                    FuncTypeStr = "numeric", // функционал
                    ReturnTypeStr = "propertypath" // возвращаемый тип 
                },

                //CEILING Returns the smallest whole number that's not less than the number provided.
                //CEILING( %P0 )
                 new RcnRuleFunc("Ceiling")
                {
                        Code= "CEILING",
                    AcceptPropType = typeof(decimal),
                    RetType = typeof(string),
                    Params = new List<RcnRuleFuncParam>
                        {
                            new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(decimal)}
                        },
                        SQLPattern = "CEILING( %P0 )",
                        DetectRegEx = @"(?'F'CEILING) *\( *(?'P0'.+) *\)",
                        FuncTypeStr = "numeric", // функционал
                        ReturnTypeStr = "propertypath" // возвращаемый тип 

                    },

                //FLOOR  Returns the largest whole number that's not greater than the number provided.
                //FLOOR( %P0 )
                new RcnRuleFunc("Floor")
                {
                    Code= "FLOOR",
                    AcceptPropType = typeof(decimal),
                    RetType = typeof(string),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(decimal)}
                    },
                    SQLPattern = "FLOOR( %P0 )",
                    DetectRegEx = @"(?'F'FLOOR) *\( *(?'P0'.+) *\)",
                    FuncTypeStr = "numeric", // функционал
                    ReturnTypeStr = "propertypath" // возвращаемый тип 
                },

                // ROUND( numeric_expression , length [ ,function ] )
                // ROUND( %P1, %P0 )
                new RcnRuleFunc("Round")
                {
                    Code= "ROUND",
                    AcceptPropType = typeof(decimal),
                    RetType = typeof(string),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamLength"){PType = RcnRuleFuncParamType.Decimal, Type = typeof(int)},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(decimal)}
                    },
                    SQLPattern = "ROUND( %P1, %P0 )",
                    DetectRegEx = @"(?'F'ROUND) *\( *(?'P1'.+) *, *(?'P0'.+) * *\)",
                    FuncTypeStr = "numeric", // функционал
                    ReturnTypeStr = "propertypath" // возвращаемый тип 
                },

                //DATEPART(  %P0 ,  %P1 )
                 new RcnRuleFunc("DatePart")
                {
                    Code= "DATEPART",
                    AcceptPropType = typeof(DateTime),
                    RetType = typeof(int),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamDatePart"){PType = RcnRuleFuncParamType.Custom, Type = typeof(DatePartOption)},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(DateTime)}
                    },
                    SQLPattern = "DATEPART( %P0 , %P1 )",
                    DetectRegEx = @"(?'F'DATEPART) *\( *(?'P0'.+) *, *(?'P1'.+) *\)",
                    FuncTypeStr = "datetime", // функционал
                    ReturnTypeStr = "Int32" // возвращаемый тип 
                },

                // ABS(DATEDIFF( %P0 , %P2 , '%P1' ))
                 new RcnRuleFunc("DateDiff")
                {
                    Code= "DATEDIFF1",
                    AcceptPropType = typeof(DateTime),
                    RetType = typeof(int),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamDatePart"){PType = RcnRuleFuncParamType.Custom, Type = typeof(DateDiffPartOption)},
                        new RcnRuleFuncParam("RcnRuleParamEndDate"){PType = RcnRuleFuncParamType.DateTime, Type = typeof(DateTime)},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(DateTime)}
                    },
                    SQLPattern = "ABS(DATEDIFF( %P0 , %P2 , '%P1' ))",
                    DetectRegEx = @"(?'F'ABS\(DATEDIFF) *\( *(?'P0'.+) *, *(?'P2'.+) *, *(?'P1'.+) *\)\)",
                    FuncTypeStr = "datetime", // функционал
                    ReturnTypeStr = "Int32" // возвращаемый тип
                },
                // DATEDIFF  produces the count (signed), of the specified datepart boundaries crossed between the specified start and end dates.For example, DATEDIFF(year, '2005-12-31', '2006-01-01') returns 1, even though it is only one day later.  The interval may not be 100% filled.
                // ABS(DATEDIFF( %P0 , %P2 , %P1 ))
                new RcnRuleFunc("DateDiffWithCriterion")
                {
                    Code = "DATEDIFF2",
                    AcceptPropType = typeof(DateTime),
                    IsForFilterOnly = true,
                    RetType = typeof(int),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamDatePart"){PType = RcnRuleFuncParamType.Custom, Type = typeof(DateDiffPartOption)},
                        new RcnRuleFuncParam("RcnRuleParamEndDate"){PType = RcnRuleFuncParamType.DateTime, Type = typeof(DateTime),IsCriterion=true},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(DateTime)}
                    },
                    SQLPattern = "ABS(DATEDIFF( %P0 , %P2 , %P1 ))",
                    DetectRegEx = @"(?'F'ABS\(DATEDIFF) *\( *(?'P0'.+) *, *(?'P2'.+) *, *(?'P1'.+) *\)\)",
                    FuncTypeStr = "datetime", // функционал
                    ReturnTypeStr = "Int32" // возвращаемый тип
                },

                // CONVERT(VARCHAR, %P1, %P0)
                new RcnRuleFunc("RcnRuleParamToString")
                {
                    Code= "TOSTRING",
                    AcceptPropType = typeof(DateTime),
                    RetType = typeof(string),
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("RcnRuleParamFormat"){PType = RcnRuleFuncParamType.Custom, Type = typeof(DateFormat)},
                        new RcnRuleFuncParam(string.Empty){PType = RcnRuleFuncParamType.PropPath, Type = typeof(DateTime)}
                    },
                    SQLPattern = "CONVERT(VARCHAR, %P1, %P0)",
                    DetectRegEx = @"(?'F'CONVERT) *\( *(?'VARCHAR'.+) *, *(?'P1'.+) *, *(?'P0'.+) *\)",
                    FuncTypeStr = "datetime", // функционал
                    ReturnTypeStr = "String" // возвращаемый тип 
                },

                // (%P0)%P1
                new RcnRuleFunc("Free_Text")
                {
                    Code= "FREETEXT",
                    Params = new List<RcnRuleFuncParam>
                    {
                        new RcnRuleFuncParam("Return_Type"){PType = RcnRuleFuncParamType.Custom, Type = typeof(ReturnType)},
                        new RcnRuleFuncParam("Text"){PType = RcnRuleFuncParamType.String, Type = typeof(string)}
                    },
                    SQLPattern = "(%P0)%P1",
                    DetectRegEx = @"\(*(?'P0'.*?)\)(?'P1'.+)*",
                    IsFree = true

                }
            };
            // Free_Text is the only entry with IsFree set and the only one without AcceptPropType,
            // RetType or category strings. Its template (%P0)%P1 puts the chosen return type in
            // parentheses and appends the text as given. Returning the filled instance lets Lazy
            // cache it, so this factory body runs once and its result is reused.
            return result;
        });

        /// <summary>
        /// Every caller gets the same instance and the same RcnRuleFunc objects, whose properties
        /// are settable, so changing an entry changes it for all later callers. The same-type maps
        /// in RcnRuleFuncRegistryMap allow working on a copy instead.
        /// </summary>
        public static RcnRuleFuncRegistry Instance
        {
            // The first read of Value runs the factory; later reads return the cached instance
            // without rebuilding anything.
            get
            {
                // A Lazy<T> created with only a factory uses its thread-safe mode, so callers
                // racing on first access still get one instance and one list.
                return _lazy.Value;
            }
        }
    }
}
