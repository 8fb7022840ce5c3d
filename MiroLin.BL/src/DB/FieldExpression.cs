/*
 * Models a named calculated expression: the text is a composite format string, and an ordered list
 * of arguments fills its placeholders. AddFieldExpressionArgument appends arguments and flags each
 * one that resolves to a property path on a type found by id. ToHqlString takes values for those
 * field arguments from a caller map. It rewrites PERCENTAGE( and IF( calls into SQL forms, then
 * formats the text. Equality looks at name, expression and argument sets, and ignores return type,
 * column function and parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using MiroLin.Tools;

namespace MiroLin.BL.DB
{
    /// <summary>
    /// One expression argument: a literal, or (when IsField) a key that ToHqlString replaces from
    /// its map. Two arguments are equal only if IsField matches and Value matches ordinally.
    /// </summary>
    public struct FieldExpressionArgument : IEquatable<FieldExpressionArgument>
    {
        public bool IsField { get; set; }

        public string Value { get; set; }

        public override bool Equals(object obj)
        {
            if (obj is FieldExpressionArgument) {
                var other = (FieldExpressionArgument)obj;
                return this.Equals(other);
            }
            return false;
        }

        public bool Equals(FieldExpressionArgument other)
        {
            return this.IsField == other.IsField &&
                    string.CompareOrdinal(this.Value, other.Value) == 0;
        }

        public override int GetHashCode() { return this.Value.GetHashCode() ^ this.IsField.GetHashCode(); }

        public static bool operator ==(FieldExpressionArgument left, FieldExpressionArgument right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(FieldExpressionArgument left, FieldExpressionArgument right)
        {
            return !(left == right);
        }
    }

    public class FieldExpression : IEquatable<FieldExpression>
    {
        public const string FUNCTION_IF = "IF(";
        public const string FUNCTION_PERCENTAGE = "PERCENTAGE(";

        public IList<FieldExpressionArgument> Arguments { get; } = new List<FieldExpressionArgument>();

        public FieldExpression() { }

        public FieldExpression(
            string name,
            string expression,
            Type returnType,
            ColumnFunction columnFunction = ColumnFunction.None,
            ColumnFunctionValueParser columnFunctionLocalization = null)
        {
            if (string.IsNullOrWhiteSpace(name)) {
                throw new ArgumentNullException("name");
            }

            // The pattern is unanchored, so any name with at least one ASCII letter or digit
            // passes, e.g. "a-b!".
            if (!Regex.IsMatch(name, "[a-zA-Z0-9]")) {
                throw new ArgumentException("Name " + name + " has wrong format", "name");
            }

            if (string.IsNullOrWhiteSpace(expression)) {
                throw new ArgumentNullException("expression");
            }

            this.Name = name;
            this.Expression = expression;
            this.ReturnType = returnType;
            this.ColumnFunction = columnFunction;
            this.ValueParser = columnFunctionLocalization;
        }

        public ColumnFunction ColumnFunction { get; set; }

        public string Name { get; set; }

        public string Expression { get; set; }

        public ColumnFunctionValueParser ValueParser { get; set; }

        public Type ReturnType { get; set; }

        /// <summary>
        /// True when ColumnFunction holds a nonzero enum value and a return type is set.
        /// </summary>
        public bool IsColumnWithFuction()
        {
            return this.ColumnFunction != 0 &&
                    this.ReturnType != null;
        }

        /// <summary>
        /// Appends an argument and returns this, so calls can be chained.
        /// </summary>
        public FieldExpression AddFieldExpressionArgument(string value)
        {
            if (value == null) {
                throw new ArgumentNullException("value");
            }

            var isField = false;
            var r = new Regex("^[0-9A-Fa-f\\-]{36}");
            // Only a value that starts with 36 hex-or-dash characters and contains '#' is tested
            // as a field. The text before the first '#' is looked up as a type id, and the text
            // after it must form a property path on that type.
            if (r.IsMatch(value) && value.IndexOf('#') >= 0) {
                var dividIndex = value.IndexOf('#');
                var objType = ClassesByIdRegistry.GetTypeById(value.Substring(0, dividIndex));
                var objProp = value.Substring(dividIndex + 1);
                isField = PropertyPathInfo.TryCreatePropertyPathInfo(objType, objProp) is not null;
            }

            this.Arguments.Add(
                new FieldExpressionArgument {
                    IsField = isField,
                    Value = value
                });

            return this;
        }

        /// <summary>
        /// Builds the argument list first, then reshapes the expression text, and formats last.
        /// </summary>
        public string ToHqlString(IDictionary<string, string> argValues)
        {
            if (argValues == null) {
                throw new ArgumentNullException("argValues");
            }

            var arrayArguments = new List<string>();
            foreach (var a in this.Arguments) {
                if (!a.IsField) {
                    arrayArguments.Add(a.Value);
                    continue;
                }

                // A field argument whose key is absent is left out, so each later argument fills
                // the next lower placeholder number.
                if (argValues.ContainsKey(a.Value)) {
                    arrayArguments.Add(argValues[a.Value]);
                }
            }

            var formatString = this.Expression;

            if (formatString.IndexOf(FUNCTION_PERCENTAGE, StringComparison.InvariantCulture) != -1) {
                formatString = formatString.Replace(FUNCTION_PERCENTAGE, "dbo.getpercentage(");
            }

            int startFuncIndex;
            // Each pass rewrites the first remaining IF( and repeats until none is left, so IFs
            // nested in the branches or the tail are handled by later passes. For example, "IF({0}
            // > 0, {1}, 0)" becomes " CASE WHEN {0} > 0 THEN  {1} ELSE  0 END ".
            while ((startFuncIndex = formatString.IndexOf(FUNCTION_IF, StringComparison.InvariantCulture)) != -1) {
                var prefixFormatString = formatString.Substring(0, startFuncIndex);

                int nextPuncIndex;

                var readyCondText = readyText(startFuncIndex + FUNCTION_IF.Length, ',', out nextPuncIndex);
                var readyTrueText = readyText(nextPuncIndex + 1, ',', out nextPuncIndex);
                var readyFalseText = readyText(nextPuncIndex + 1, ')', out nextPuncIndex);

                // nextPuncIndex now points at the IF's closing ')', so the tail starts just after
                // it.
                var postfixFormatString = formatString.Substring(nextPuncIndex + 1);

                formatString = prefixFormatString + " CASE WHEN "
                    + readyCondText + " THEN "
                    + readyTrueText + " ELSE "
                    + readyFalseText + " END " + postfixFormatString;
            }

            // Done after the IF rewrite, because readyText treats both quote kinds as stops.
            formatString = formatString.Replace('"', '\'');

            // Format items index the built argument list, so any literal brace in the expression
            // must be doubled.
            return string.Format(Cult.Inv(), formatString, arrayArguments.ToArray());

            // Finds the next stop among quotes, comma and parentheses, starting at startPos. When
            // that stop is not the wanted symbol, it recurses to pass the group the stop opens (a
            // '(' until ')', a quote until the same quote) and then searches again. It returns the
            // text up to the wanted symbol. If no stop remains, IndexOfAny gives -1 and the
            // indexer throws.
            string readyText(int startPos, char symbol, out int nextPuncIndex)
            {
                nextPuncIndex = formatString.IndexOfAny(new[] {'\'', ',', '"', '(', ')'}, startPos);
                var curSymbol = formatString[nextPuncIndex];
                if (symbol != curSymbol) {
                    readyText(++nextPuncIndex, curSymbol == '(' ? ')' : curSymbol, out nextPuncIndex);
                    readyText(++nextPuncIndex, symbol, out nextPuncIndex);
                }

                return formatString.Substring(startPos, nextPuncIndex - startPos);
            }
        }

        public override bool Equals(object obj) { return obj is FieldExpression other && this.Equals(other); }

        /// <summary>
        /// Arguments are compared as sets: order and repeat counts do not matter.
        /// </summary>
        public bool Equals(FieldExpression other)
        {
            return (object)other != null &&
                    string.CompareOrdinal(this.Name, other.Name) == 0 &&
                    string.CompareOrdinal(this.Expression, other.Expression) == 0 &&
                    this.Arguments.All(a => other.Arguments.Contains(a)) &&
                    other.Arguments.All(a => this.Arguments.Contains(a));
        }

        public override int GetHashCode()
        {
            var retHash = this.Name.GetHashCode() ^ this.Expression.GetHashCode();
            foreach (var a in this.Arguments) {
                retHash ^= a.GetHashCode();
            }

            return retHash;
        }

        public static bool operator ==(FieldExpression left, FieldExpression right)
        {
            // Two nulls are equal; a null and a non-null are not.
            return (object)left != null && (object)right != null && left.Equals(right) ||
                    (object)left == null && (object)right == null;
        }

        public static bool operator !=(FieldExpression left, FieldExpression right) { return !(left == right); }
    }
}
