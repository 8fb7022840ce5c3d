/*
 * Converts an AccountFormat's complex masks into two flat strings per account-ID type. The chars
 * mask is a run of three-character chunks, each a class letter plus a two-digit count. The fields
 * mask holds one letter per account position, naming the field that owns that position.
 * ParseComplexMask does this conversion, GetComplexMask rebuilds a complex mask from a flat pair,
 * and GetFieldsValues uses a fields mask to cut named fields out of a real account value. The
 * constructor parses the IBAN, BBAN and free-form masks once. FormulaPart models a single
 * Name[Count,Mask] piece.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountFormatModel
    {
        /// <summary>
        /// Field kinds; their names appear verbatim in complex masks and are parsed by FastEnum, so
        /// renaming a member changes the accepted mask syntax.
        /// </summary>
        public enum BAFFields
        {
            NBC,
            BC,
            NCD,
            AN,
            AT,
            OAN,
            CD,
            C,
            HID,
            BIC,
            ZERO,
            BBC,
            ANP,
            BAN,
            BCAN,
            ISO,
            AID
        }

        public static readonly IReadOnlyList<BAFFields> KeysEnums = new List<BAFFields> {BAFFields.CD, BAFFields.NCD};

        /// <summary>
        /// Maps a lowercased chars-mask class letter to the token used inside a complex mask's
        /// brackets; it is the inverse, in lowercase, of the switch in ParseComplexMask (for
        /// example, F there becomes f → N here).
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> MaskMap
            = new Dictionary<string, string>
            {
                {"a", "LNU"}, {"b", "NU"}, {"c", "LU"}, {"f", "N"}, {"l", "L"}, {"u", "U"}, {"w", "LN"},
            };

        /// <summary>
        /// Gives the regex character class for each token; N is digits, L is lowercase letters and
        /// U is uppercase letters, and the combined tokens are unions of these.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> MaskMapRegex
            = new Dictionary<string, string>
            {
                {"LNU", "[0-9A-Za-z]"}, {"NU", "[0-9A-Z]"}, {"LU", "[A-Za-z]"}, {"N", "[0-9]"}, {"L", "[a-z]"},
                {"U", "[A-Z]"}, {"LN", "[0-9a-z]"},
            };

        /// <summary>
        /// The letter that fills each position of a field in a fields mask, for example BAN[4,N]
        /// becomes "llll". GetComplexMask maps letters back to fields with First on the values, so
        /// each letter must stay unique. ISO's entry is three characters rather than one.
        /// </summary>
        public static readonly IReadOnlyDictionary<BAFFields, string> FieldsMap
            = new Dictionary<BAFFields, string>
            {
                {BAFFields.NBC, "b"},
                {BAFFields.BC, "s"},
                {BAFFields.NCD, "x"},
                {BAFFields.AN, "c"},
                {BAFFields.AT, "t"},
                {BAFFields.OAN, "n"},
                {BAFFields.CD, "k"},
                {BAFFields.C, "m"},
                {BAFFields.HID, "i"},
                {BAFFields.BIC, "o"},
                {BAFFields.ZERO, "0"},
                {BAFFields.BBC, "r"},
                {BAFFields.ANP, "p"},
                {BAFFields.BAN, "l"},
                {BAFFields.BCAN, "q"},
                {BAFFields.ISO, "ISO"},
                {BAFFields.AID, "u"},
            };

        /// <summary>
        /// Copies the scalar properties, then handles each of the three masks the same way. An
        /// empty mask gives empty strings and a length of zero. Otherwise the mask is parsed, and a
        /// failure throws with the error position, the error span and the property name. For
        /// example, "ISO[2,'DE']CD[2,N]BAN[4,N]" yields the fields mask "DEkkllll" (length 8) and
        /// the chars mask "F04".
        /// </summary>
        public AccountFormatModel(AccountFormat format)
        {
            if (format == null)
                throw new ArgumentNullException(nameof(format));

            Code = format.Code;
            Description = format.Description;
            Notes = format.Notes;
            Country = format.Country;
            DefaultForCountry = format.DefaultForCountry;
            IbanIndependent = format.IbanIndependent;
            FreeFormSupported = format.FreeFormSupported;
            Priority = format.Priority;

            // Keeps the source entity's Id so the model can be traced back to the format it came
            // from.
            ParentFormatId = format.Id;

            string charsMask;
            string numMask;
            int errorAtSymbol;
            int errorLength;

            if (string.IsNullOrEmpty(format.IBANFormat))
            {
                IBANCharsMask = "";
                IBANFieldsMask = "";
                IBANLength = 0;
            }
            else
            {
                if (!ParseComplexMask(format.IBANFormat, out charsMask, out numMask, out errorAtSymbol, out errorLength))
                {
                    throw new InvalidAccountIdFormatException(AccountIDType.Iban, errorAtSymbol, errorLength,
                        nameof(format.IBANFormat));
                }

                IBANCharsMask = charsMask;
                IBANFieldsMask = numMask;
                // The length is taken from the fields mask because it has exactly one character
                // per position, including the country letters and check digits that the chars mask
                // leaves out.
                IBANLength = IBANFieldsMask.Length;
            }

            if (string.IsNullOrEmpty(format.BBANFormat))
            {
                BBANCharsMask = "";
                BBANFieldsMask = "";
                BBANLength = 0;
            }
            else
            {
                if (!ParseComplexMask(format.BBANFormat, out charsMask, out numMask, out errorAtSymbol, out errorLength))
                {
                    throw new InvalidAccountIdFormatException(AccountIDType.Local, errorAtSymbol, errorLength,
                        nameof(format.BBANFormat));
                }

                BBANCharsMask = charsMask;
                BBANFieldsMask = numMask;
                BBANLength = BBANFieldsMask.Length;
            }

            if (string.IsNullOrEmpty(format.FreeFormat))
            {
                FreeCharsMask = "";
                FreeFieldsMask = "";
                FreeLength = 0;
            }
            else
            {
                if (!ParseComplexMask(format.FreeFormat, out charsMask, out numMask, out errorAtSymbol,
                    out errorLength))
                {
                    throw new InvalidAccountIdFormatException(AccountIDType.FreeForm, errorAtSymbol, errorLength,
                        nameof(format.FreeFormat));
                }

                FreeCharsMask = charsMask;
                FreeFieldsMask = numMask;
                FreeLength = FreeFieldsMask.Length;
            }
        }

        public string Code { get; }

        public string Description { get; }

        public string Notes { get; }

        public Country Country { get; }

        public bool DefaultForCountry { get; }

        public int BBANLength { get; }

        public string BBANCharsMask { get; }

        public string BBANFieldsMask { get; }

        public int IBANLength { get; }

        public string IBANCharsMask { get; }

        public string IBANFieldsMask { get; }

        public int FreeLength { get; }

        public string FreeCharsMask { get; }

        public string FreeFieldsMask { get; }

        public bool IbanIndependent { get; set; }

        public bool FreeFormSupported { get; set; }

        public virtual short Priority { get; set; }

        public virtual short ParentFormatId { get; set; }

        /// <summary>
        /// A free-form mask is returned only when FreeFormSupported is set. Any other case,
        /// including FreeForm on a format that does not support it, throws BLException.
        /// </summary>
        public string GetFieldsMaskForIdType(AccountIDType type)
        {
            if (type == AccountIDType.Iban)
            {
                return IBANFieldsMask;
            }
            if (type == AccountIDType.Local)
            {
                return BBANFieldsMask;
            }
            if (type == AccountIDType.FreeForm && FreeFormSupported)
            {
                return FreeFieldsMask;
            }
            throw new BLException($"Not supported AccountId type: {type.ToStringEnum()}");
        }

        /// <summary>
        /// For each requested field, takes the span from the first to the last occurrence of its
        /// letter in the fields mask and reads the same positions from the value. A field that is
        /// absent from the mask maps to null. A field listed twice makes res.Add throw. A value
        /// shorter than the mask span makes Substring throw. Example: mask "DEkkllll", value
        /// "DE891234", fields {CD} gives CD="89" and leaves "DE[CD]1234".
        /// </summary>
        public static Dictionary<BAFFields, string> GetFieldsValues(string fieldsMask, string value,
            IReadOnlyList<BAFFields> fieldsToExtract, out string valueWithoutExtracted)
        {
            if (fieldsMask == null)
                throw new ArgumentNullException(nameof(fieldsMask));
            if (fieldsToExtract == null)
                throw new ArgumentNullException(nameof(fieldsToExtract));
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            valueWithoutExtracted = value;
            var res = new Dictionary<BAFFields, string>();
            var fieldsCoordinates = new Dictionary<BAFFields, Tuple<int, int>>();

            foreach (BAFFields field in fieldsToExtract)
            {
                res.Add(field, null);
                int start = fieldsMask.IndexOf(FieldsMap[field], StringComparison.Ordinal);
                if (start >= 0)
                {
                    // The span runs from the first to the last occurrence, so any other letters
                    // between them are counted as part of this field.
                    int length = fieldsMask.LastIndexOf(FieldsMap[field], StringComparison.Ordinal) - start + 1;
                    fieldsCoordinates.Add(field, new Tuple<int, int>(start, length));
                    res[field] = value.Substring(start, length);
                }
            }

            // Replacing spans from the rightmost start leftward keeps the earlier start indexes
            // valid, because each "[Name]" insertion changes the string's length only to the right
            // of the earlier spans.
            foreach (var kvp in fieldsCoordinates.OrderByDescending(kvp => kvp.Value.Item1))
            {
                valueWithoutExtracted = valueWithoutExtracted.Remove(kvp.Value.Item1, kvp.Value.Item2)
                    .Insert(kvp.Value.Item1, "[" + kvp.Key.ToStringEnum() + "]");
            }

            return res;
        }

        /// <summary>
        /// Rebuilds the complex-mask text from a chars mask and a fields mask and returns an empty
        /// string when they cannot be reconciled. For IBAN, countryId should be two characters,
        /// because the first four positions are assumed to be the country code and the check
        /// digits. Example: chars "F04", fields "DEkkllll", country "DE", IBAN gives
        /// "ISO[2,'DE']CD[2,N]BAN[4,N]", which round-trips the constructor's example.
        /// </summary>
        public static string GetComplexMask(string charsMask, string fieldsMask, string countryId, AccountIDType accIdType)
        {
            if (charsMask == null)
                throw new ArgumentNullException(nameof(charsMask));

            if (string.IsNullOrEmpty(fieldsMask) && string.IsNullOrEmpty(charsMask))
                return "";

            // With no fields mask, every chunk of the chars mask is assigned to the BCAN letter.
            // IBAN gets the country code and two check-digit letters in front, and an IBAN without
            // a country returns an empty string.
            if (string.IsNullOrEmpty(fieldsMask))
            {
                int num;
                var sb = PooledStringBuilder.Get();
                if (accIdType == AccountIDType.Iban)
                {
                    if (string.IsNullOrEmpty(countryId))
                        return "";
                    sb.Append(countryId).Append(FieldsMap[BAFFields.CD]).Append(FieldsMap[BAFFields.CD]);
                }

                // Steps through three-character chunks and reads the two count digits after the
                // class letter; a chunk whose count is not numeric is skipped.
                for (int i = 0; i < charsMask.Length - 2; i += 3)
                {
                    if (int.TryParse(charsMask.Substring(i + 1, 2), out num))
                    {
                        sb.Append(new string(FieldsMap[BAFFields.BCAN].First(), num));
                    }
                }
                fieldsMask = PooledStringBuilder.GetStringAndRelease(sb);
            }

            if (string.IsNullOrEmpty(fieldsMask))
                throw new BLException("Incorrect field mask");

            // With no chars mask, one LNU chunk covers everything except the four IBAN prefix
            // positions, so an IBAN fields mask of length 22 gives "A18". Counts are written as
            // two digits, so the chunking holds only for runs up to 99.
            if (string.IsNullOrEmpty(charsMask))
                charsMask = "A" + (accIdType == AccountIDType.Iban ? fieldsMask.Length-4 : fieldsMask.Length).ToStringInvariant("00");

            string checkFieldsMask;
            {
                int num;
                var sb = PooledStringBuilder.Get();
                if (accIdType == AccountIDType.Iban)
                {
                    // "ff" treats the two check-digit positions as digits, in the same way
                    // ParseComplexMask leaves CD out of the chars mask.
                    sb.Append(countryId).Append("ff");
                }

                for (int i = 0; i < charsMask.Length - 2; i += 3)
                {
                    if (int.TryParse(charsMask.Substring(i + 1, 2), out num))
                    {
                        sb.Append(new string(char.ToLowerInvariant(charsMask[i]), num));
                    }
                }

                checkFieldsMask = PooledStringBuilder.GetStringAndRelease(sb);
                // The expanded chars mask must cover exactly the positions of the fields mask; a
                // mismatch returns an empty string rather than throwing.
                if (checkFieldsMask.Length != fieldsMask.Length)
                    return "";
            }

            {
                var res = PooledStringBuilder.Get();
                int index = 0;
                if (accIdType == AccountIDType.Iban)
                {
                    res.Append(BAFFields.ISO.ToStringEnum()).Append("[2,'").Append(countryId).Append("']")
                        .Append(BAFFields.CD.ToStringEnum()).Append("[2,N]");
                    // The ISO and CD parts are already written, so the run scan starts after them;
                    // an IBAN fields mask must therefore be longer than four characters, or the
                    // next read goes out of range.
                    index += 4;
                }

                // Holds the start of each run in which both the class letter and the field letter
                // stay the same; a closing sentinel equal to the total length is added after the
                // scan so the last run's length can be computed.
                var indexes = new List<int>{ index};

                char prevChar = checkFieldsMask[index];
                char prevFieldChar = fieldsMask[index++];

                while (index < checkFieldsMask.Length)
                {
                    if (checkFieldsMask[index] != prevChar || fieldsMask[index] != prevFieldChar)
                        indexes.Add(index);

                    prevChar = checkFieldsMask[index];
                    prevFieldChar = fieldsMask[index++];
                }

                indexes.Add(checkFieldsMask.Length);

                for (int i = 0; i < indexes.Count - 1; i++)
                {
                    var fieldChar = fieldsMask[indexes[i]].ToString();
                    // A position whose letter belongs to no field makes the whole result an empty
                    // string.
                    if (!FieldsMap.Values.Contains(fieldChar))
                    {
                        return "";
                    }
                    var field = FieldsMap.First(kvp => kvp.Value == fieldChar).Key;
                    int length = indexes[i + 1] - indexes[i];
                    {
                        var c = checkFieldsMask[indexes[i]].ToString();
                        // A class letter without a MaskMap entry is written as a quoted literal
                        // instead of a token.
                        var charMask = MaskMap.ContainsKey(c) ? MaskMap[c] : $"'{c}'";
                        res.Append(field.ToStringEnum()).Append('[').Append(length.ToStringInvariant()).Append(',')
                            .Append(charMask).Append(']');
                    }
                }

                return PooledStringBuilder.GetStringAndRelease(res);
            }
        }

        /// <summary>
        /// Matches Name[Count,Mask], where Mask is alphanumeric or a single-quoted alphanumeric
        /// literal; spaces are not allowed, which is why ParseComplexMask removes them first.
        /// </summary>
        private static readonly Regex _formatRegex = new Regex("([a-zA-Z0-9]+)[\\[]([a-zA-Z0-9]+)[,]([a-zA-Z0-9]+|'[a-zA-Z0-9]+')[\\]]");

        public static MatchCollection SplitFormula(string formula)
        {
            // A null formula is treated as empty, which gives no matches.
            return _formatRegex.Matches(formula ?? "");
        }

        /// <summary>
        /// Requires regex matches to cover the space-stripped mask end to end with no gaps. On
        /// failure it returns false, sets the masks built so far and reports
        /// errorAtSymbol/errorLength as offsets into the stripped string, not the input. Failures
        /// are: text before a match, a non-numeric count, an unknown field name, a literal whose
        /// length differs from its count, an unsupported class combination, and trailing text. An
        /// empty or all-space mask succeeds with empty results.
        /// </summary>
        public static bool ParseComplexMask(string complexMask, out string resultCharMask, out string resultFieldsMask,
            out int errorAtSymbol, out int errorLength)
        {
            if (complexMask == null)
                throw new ArgumentNullException(nameof(complexMask));

            errorAtSymbol = -1;
            errorLength = -1;

            var cm = PooledStringBuilder.Get();
            var fm = PooledStringBuilder.Get();
            complexMask = complexMask.Trim().Replace(" ", "");
            int prevFormulaEnd = 0;

            foreach (Match match in SplitFormula(complexMask))
            {
                if (match.Index > prevFormulaEnd)
                {
                    errorAtSymbol = prevFormulaEnd;
                    errorLength = match.Index - prevFormulaEnd;
                    resultCharMask = PooledStringBuilder.GetStringAndRelease(cm);
                    resultFieldsMask = PooledStringBuilder.GetStringAndRelease(fm);
                    return false;
                }

                // The regex allows letters in the count, so the count is validated here.
                if(!int.TryParse(match.Groups[2].Value, out int num))
                {
                    errorAtSymbol = match.Groups[2].Index;
                    errorLength = match.Groups[2].Length;
                    resultCharMask = PooledStringBuilder.GetStringAndRelease(cm);
                    resultFieldsMask = PooledStringBuilder.GetStringAndRelease(fm);
                    return false;
                }

                var masks = match.Groups[3].Value;

                if (!FastEnum.TryParse(match.Groups[1].Value, out BAFFields fieldType))
                {
                    errorAtSymbol = match.Groups[1].Index;
                    errorLength = match.Groups[1].Length;
                    resultCharMask = PooledStringBuilder.GetStringAndRelease(cm);
                    resultFieldsMask = PooledStringBuilder.GetStringAndRelease(fm);
                    return false;
                }

                // CD always adds "kk" to the fields mask, whatever its declared count and mask,
                // and adds nothing to the chars mask, so the two masks differ in length by two for
                // each CD part.
                if (fieldType == BAFFields.CD)
                {
                    fm.Append(FieldsMap[BAFFields.CD]).Append(FieldsMap[BAFFields.CD]);
                }
                else if (masks[0] == masks.Last() && masks[0] == '\'')
                {
                    // The regex allows only alphanumerics between the quotes, so removing every
                    // quote leaves just the literal text.
                    var staticStr = masks.Replace("'", "");

                    if (staticStr.Length != num)
                    {
                        errorAtSymbol = match.Groups[2].Index;
                        errorLength = match.Groups[2].Length;
                        resultCharMask = PooledStringBuilder.GetStringAndRelease(cm);
                        resultFieldsMask = PooledStringBuilder.GetStringAndRelease(fm);
                        return false;
                    }

                    // An ISO literal, the country code, goes only into the fields mask because
                    // GetComplexMask regenerates it from countryId; other literals are also
                    // recorded as an LNU chunk. The literal characters themselves take the place
                    // of field letters in the fields mask.
                    if(fieldType != BAFFields.ISO)
                        cm.Append('A').Append(num.ToStringInvariant("00"));

                    fm.Append(staticStr);
                }
                else
                {
                    // Sorting and removing duplicates makes the token order-free, so "UNU" becomes
                    // "NU" and maps to B; lowercase letters in the token match no case and fail.
                    string characters = new string(masks.OrderBy(c => c).Distinct().ToArray());
                    string maskChar;
                    switch (characters)
                    {
                        case "LNU":
                            maskChar = "A";
                            break;
                        case "NU":
                            maskChar = "B";
                            break;
                        case "LU":
                            maskChar = "C";
                            break;
                        case "N":
                            maskChar = "F";
                            break;
                        case "L":
                            maskChar = "L";
                            break;
                        case "U":
                            maskChar = "U";
                            break;
                        case "LN":
                            maskChar = "W";
                            break;
                        default:
                            errorAtSymbol = match.Groups[3].Index;
                            errorLength = match.Groups[3].Length;
                            resultCharMask = PooledStringBuilder.GetStringAndRelease(cm);
                            resultFieldsMask = PooledStringBuilder.GetStringAndRelease(fm);
                            return false;
                    }

                    // For example, BAN[4,N] appends "F04" to the chars mask and "llll" to the
                    // fields mask.
                    cm.Append(maskChar).Append(num.ToStringInvariant("00"));

                    fm.Append(new string(FieldsMap[fieldType].First(), num));
                }

                prevFormulaEnd = match.Index + match.Length;
            }

            resultCharMask = PooledStringBuilder.GetStringAndRelease(cm);
            resultFieldsMask = PooledStringBuilder.GetStringAndRelease(fm);

            // Text left after the last match, which the gap check inside the loop cannot see, is
            // reported here.
            if (prevFormulaEnd >= complexMask.Length)
                return true;

            errorAtSymbol = prevFormulaEnd;
            errorLength = complexMask.Length - prevFormulaEnd;
            return false;
        }

        /// <summary>
        /// One parsed Name[Count,Mask] piece; a quoted mask sets Value, and any other mask sets
        /// CharMask.
        /// </summary>
        internal class FormulaPart : IEquatable<FormulaPart>
        {
            public BAFFields Field { get;}

            public string CharMask { get; }

            public int Length { get; }

            public string Value { get; }

            private FormulaPart()
            {
            }

            public FormulaPart(int length, BAFFields field, string value = null, string charMask = null)
            {
                Length = length;
                Field = field;
                Value = value;
                CharMask = charMask;
            }

            /// <summary>
            /// Expects a match produced by SplitFormula. Unlike ParseComplexMask, it throws from
            /// int.Parse or FastEnum.Parse on a bad count or name instead of reporting the error.
            /// </summary>
            public FormulaPart(Match match)
            {
                if (match == null)
                    throw new ArgumentNullException(nameof(match));
                Length = int.Parse(match.Groups[2].Value);
                Field = FastEnum.Parse<BAFFields>(match.Groups[1].Value);
                var masks = match.Groups[3].Value;
                if (masks[0] == masks.Last() && masks[0] == '\'')
                {
                    Value = masks.Replace("'", "");
                }
                else
                {
                    CharMask = masks;
                }
            }

            /// <summary>
            /// Field, Length and Value must match exactly. CharMask is compared after uppercasing
            /// and sorting its characters, with null treated as empty, so "NU" equals "un".
            /// </summary>
            public static bool operator ==(FormulaPart part1, FormulaPart part2)
            {
                if (ReferenceEquals(part1, null) && ReferenceEquals(part2, null))
                    return true;

                if (ReferenceEquals(part1, null) || ReferenceEquals(part2, null))
                    return false;

                if (part1.Field != part2.Field || part1.Length != part2.Length || part1.Value != part2.Value)
                    return false;

                var first = string.Concat((part1.CharMask ?? "").ToUpperInvariant().OrderBy(c => c).ToList());
                var second = string.Concat((part2.CharMask ?? "").ToUpperInvariant().OrderBy(c => c).ToList());

                return first == second;
            }

            public static bool operator !=(FormulaPart part1, FormulaPart part2)
            {
                return !(part1 == part2);
            }

            public override bool Equals(object obj)
            {
                if (obj != null && obj is FormulaPart part)
                {
                    return this == part;
                }

                return false;
            }

            public bool Equals(FormulaPart other)
            {
                return this == other;
            }

            public override int GetHashCode()
            {
                var hashCodeItems = (Field, CharMask, Length, Value);
                return hashCodeItems.GetHashCode();
            }
        }
    }
}
