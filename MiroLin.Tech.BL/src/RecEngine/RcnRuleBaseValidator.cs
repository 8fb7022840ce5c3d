/*
 * Holds SQL word lists and a rule validator. RcnRuleValidatorSqlWordsHelper keeps a list of
 * dangerous words and a list of allowed words, and merges them into one key-word set. It searches
 * scripts for dangerous words as substrings. The rule validator requires a code and description,
 * bounds the group capacity, requires unique criterion names with no key word, dot or apostrophe,
 * and rejects meta rules when they are deleted, inserted or updated.
 */
using System.Linq;
using System.Text.RegularExpressions;
using NHibernate.Validator.Cfg.Loquacious;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;

namespace MiroLin.Tech.BL.RecEngine {
    public static class RcnRuleValidatorSqlWordsHelper {
        /// <summary>
        /// All entries are upper case because callers upper-case the text before they compare it.
        /// "WITHIN GROUP" contains a space, so it matches only as a phrase.
        /// </summary>
        private static readonly System.Collections.Generic.List<string>
            _dangerousSqlWords = new System.Collections.Generic.List<string> {
                "EXTERNAL",
                "PROCEDURE",
                "ALL",
                "FETCH",
                "PUBLIC",
                "ALTER",
                "RAISERROR",
                "AND",
                "FILLFACTOR",
                "READ",
                "ANY",
                "FOR",
                "READTEXT",
                "FOREIGN",
                "RECONFIGURE",
                "FREETEXT",
                "REFERENCES",
                "AUTHORIZATION",
                "FREETEXTTABLE",
                "BACKUP",
                "RESTORE",
                "RESTRICT",
                "GOTO",
                "REVERT",
                "BROWSE",
                "GRANT",
                "REVOKE",
                "BULK",
                "ROLLBACK",
                "CASCADE",
                "HOLDLOCK",
                "IDENTITY",
                "ROWGUIDCOL",
                "CHECK",
                "IDENTITY_INSERT",
                "RULE",
                "CHECKPOINT",
                "IDENTITYCOL",
                "SAVE",
                "CLOSE",
                "SCHEMA",
                "CLUSTERED",
                "SECURITYAUDIT",
                "INDEX",
                "SEMANTICKEYPHRASETABLE",
                "COLUMN",
                "INSERT",
                "SEMANTICSIMILARITYDETAILSTABLE",
                "COMMIT",
                "SEMANTICSIMILARITYTABLE",
                "COMPUTE",
                "INTO",
                "SESSION_USER",
                "CONSTRAINT",
                "SET",
                "SETUSER",
                "CONTAINSTABLE",
                "KEY",
                "SHUTDOWN",
                "KILL",
                "SOME",
                "STATISTICS",
                "CREATE",
                "SYSTEM_USER",
                "LINENO",
                "TABLE",
                "CURRENT",
                "LOAD",
                "TABLESAMPLE",
                "CURRENT_DATE",
                "MERGE",
                "TEXTSIZE",
                "CURRENT_TIME",
                "NATIONAL",
                "CURRENT_TIMESTAMP",
                "NOCHECK",
                "TO",
                "CURRENT_USER",
                "NONCLUSTERED",
                "CURSOR",
                "DATABASE",
                "DBCC",
                "TRIGGER",
                "DEALLOCATE",
                "TRUNCATE",
                "DECLARE",
                "OFF",
                "TRY_CONVERT",
                "OFFSETS",
                "TSEQUAL",
                "DELETE",
                "DENY",
                "OPEN",
                "UNIQUE",
                "OPENDATASOURCE",
                "UNPIVOT",
                "DISK",
                "OPENQUERY",
                "UPDATE",
                "OPENROWSET",
                "UPDATETEXT",
                "DISTRIBUTED",
                "OPENXML",
                "USE",
                "OPTION",
                "DROP",
                "VALUES",
                "DUMP",
                "VARYING",
                "VIEW",
                "OVER",
                "WAITFOR",
                "ERRLVL",
                "PERCENT",
                "ESCAPE",
                "PIVOT",
                "EXCEPT",
                "PLAN",
                "EXEC",
                "PRECISION",
                "EXECUTE",
                "PRIMARY",
                "WITHIN GROUP",
                "PRINT",
                "WRITETEXT",
                "EXIT",
                "PROC"
            };

        /// <summary>
        /// Some words, such as BULK, INTO and OVER, are in both this list and the dangerous list.
        /// </summary>
        private static readonly System.Collections.Generic.List<string>
            _allowedSqlWords = new System.Collections.Generic.List<string> {
                "AS",
                "ASC",
                "FROM",
                "BEGIN",
                "FULL",
                "BETWEEN",
                "FUNCTION",
                "RETURN",
                "BREAK",
                "BULK",
                "GROUP",
                "RIGHT",
                "BY",
                "HAVING",
                "CASE",
                "IF",
                "IN",
                "COALESCE",
                "SELECT",
                "COLLATE",
                "INNER",
                "INTERSECT",
                "INTO",
                "IS",
                "CONTAINS",
                "JOIN",
                "CONTINUE",
                "CONVERT",
                "LEFT",
                "LIKE",
                "CROSS",
                "THEN",
                "NOT",
                "NULL",
                "NULLIF",
                "OF",
                "DEFAULT",
                "ON",
                "UNION",
                "DESC",
                "DISTINCT",
                "DOUBLE",
                "ORDER",
                "ELSE",
                "OUTER",
                "END",
                "OVER",
                "WHEN",
                "WHERE",
                "WHILE",
                "WITH",
                "EXISTS"
            };

        /// <summary>
        /// Union drops duplicates, so BULK, INTO and OVER each appear once. The field is built
        /// after both lists because static initializers run in textual order.
        /// </summary>
        private static readonly System.Collections.Generic.List<string> _keySqlWords =
            _dangerousSqlWords.Union(_allowedSqlWords).ToList();

        public static System.Collections.Generic.IReadOnlyCollection<string> KeySqlWords => _keySqlWords;

        public static System.Collections.Generic.IReadOnlyCollection<string> DangerousSqlWords
            => _dangerousSqlWords;

        /// <summary>
        /// Scans the scripts in order and stops at the first script that contains any dangerous
        /// word. It returns true and sets wordsString to that script's matched words. Matching is
        /// by substring, so "STANDARD" counts as containing "AND". A null sequence, or no hits,
        /// gives false and an empty string.
        /// </summary>
        public static bool ISqlDangerousWordsExists(
            System.Collections.Generic.IEnumerable<string> scripts, out string wordsString) {
            if (scripts == null) {
                wordsString = string.Empty;
                return false;
            }

            foreach (var script in scripts) {
                // Upper-casing the script makes the search case-insensitive against the upper-case
                // list; "select * from t for xml" yields FOR.
                var keyWords = _dangerousSqlWords.Where(script.ToUpperInvariant().Contains).ToArray();
                // This is true exactly when the previous line found at least one word.
                if (keyWords.Any(script.ToUpperInvariant().Contains)) {
                    // The words are joined in list order, for example "ALL, AND".
                    wordsString = string.Join(", ", keyWords);
                    return true;
                }
            }

            wordsString = string.Empty;
            return false;
        }
    }

    /// <summary>
    /// The rule checks are declared once in the constructor and apply to every concrete rule type.
    /// </summary>
    public abstract class RcnRuleBaseValidator<TRule, TPrm, TElement, TProcess, TProc2Rule>
        : MiroLin.BL.Validation.ValidationDefEx<TRule>
        where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule : RcnProc2RuleBase<TProcess, TRule> {
        /// <summary>
        /// The uniqueness message below uses the same key inside its
        /// "{validator.criterionNameUnique}" template.
        /// </summary>
        public const string CRITERION_UNIQUE_RULE = "criterionNameUnique";
        /// <summary>
        /// Matches the whole name only if the name has no dot and no apostrophe. An empty name also
        /// matches.
        /// </summary>
        protected const string CRITERIA_NAME_PATTERN = @"^([^.']*)$";

        protected RcnRuleBaseValidator() {
            // The capacity rule passes 1 and criterionMaxCount + 1 (1 and 11) as its bounds. The
            // message is formatted with 10.
            byte criterionMaxCount = 10;

            Define(x => x.Code).NotNullableAndNotEmpty();
            // Besides being required, Code must be unique across rules.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Description).NotNullableAndNotEmpty();


            Define(x => x.MaxGroupCapacity).Whitih(1, criterionMaxCount + 1)
                .WithMessage(string.Format(SR.ValidationErrGroupCapacityShouldBeBetween, criterionMaxCount));

            Define(x => x.Criterias)
                .Satisfy(cs => {
                    // Names are upper-cased before grouping, so "Amount" and "AMOUNT" form one
                    // group. Two names with one group makes the check fail.
                    var criterionNamesList = cs.Select(c => c.Name.ToUpperInvariant()).ToList();
                    return criterionNamesList.Count == criterionNamesList.GroupBy(c => c).Count();
                }).WithMessage(
                    @"{validator.criterionNameUnique}");

            Define(x => x.Criterias)
                .Satisfy(cs => {
                    // The regex is built again on each validation call.
                    var regex = new Regex(CRITERIA_NAME_PATTERN);
                    // The key-word test is an exact match on the whole upper-cased name. "order"
                    // becomes ORDER and is rejected, while "OrderDate" passes.
                    return cs.All(t => regex.IsMatch(t.Name)
                                       && !RcnRuleValidatorSqlWordsHelper.KeySqlWords.Contains(
                                           t.Name.ToUpperInvariant()));
                })
                .WithMessage(
                    "Criteria name must not contain [.] and ['] and sql key words");

            // This instance-level check fails for any meta rule in the delete, insert and update
            // scopes.
            ValidateInstance
                .By((rule, _) => !rule.IsMetaRule)
                .WithMessage(SR.ValidationErrDeleteMetaRule)
                .WithTags(ValidationScope.Delete, ValidationScope.Insert, ValidationScope.Update);
        }
    }
}
