/*
 * Validates bank account identifiers, in IBAN or local form, against a country format string and a
 * parts map, and reports failures as localized messages through an optional validator context.
 * IsValidIBAN and IsValidBBAN both go through IsValid, which checks minimum length, then matches a
 * regular expression built by IsValidByFormat, then the IBAN checksum, then national check digits
 * in IsCheckDigitsValid. National check digits are recomputed by per-country methods that cut the
 * identifier into parts with GetPartFromAccountID and the parts map. IsValidGroup compares the
 * same parts between an IBAN and its local form. The class is stateless apart from static
 * read-only lookup tables, so calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using NHibernate.Validator.Engine;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.BL.Validation.CustomValidation.IBAN
{
	/// <summary>
	/// Stateless helpers; every method takes the identifier, its format and its parts map as
	/// arguments, and typeSR is the resource type used to localize error text.
	/// </summary>
	public static class IBANValidator
	{
		#region general definitions
		/// <summary>
		/// Kinds of segment an identifier can be cut into; each one is looked up in _ibanParts to
		/// find the character that marks it in a parts map.
		/// </summary>
		private enum IbanPart
		{
			NationalBankCode,
			BranchCode,
			NationalCheckDigit,
			AccountNumber,
			AccountType,
			OwnerAccountNumber,
			IBANCheckDigits,
			Currency,
			HolderID,
			BICBankCode,
			BankBranchCode,
			AccountNumberPrefix,
			BalanceAccountNumber,
			BranchCodeAndAccountNumber
		}
		/// <summary>
		/// Marker characters used in parts maps; a parts map has one marker per identifier
		/// character, so "bbcccxx" over "AB12345" gives bank code "AB", account "123" and check
		/// digit "45". All markers are distinct, which lookups by character rely on.
		/// </summary>
		static readonly IReadOnlyDictionary<IbanPart, char> _ibanParts = new Dictionary<IbanPart, char>()
										{
											{IbanPart.NationalBankCode, 'b'},
											{IbanPart.BranchCode,'s'},
											{IbanPart.NationalCheckDigit,'x'},
											{IbanPart.AccountNumber,'c'},
											{ IbanPart.AccountType,'t'},
											{IbanPart.OwnerAccountNumber,'n'},
											{IbanPart.IBANCheckDigits,'k'},
											{IbanPart.Currency,'m'},
											{IbanPart.HolderID,'i'},
											{IbanPart.BICBankCode,'o'},
											{IbanPart.BankBranchCode,'r'},
											{IbanPart.AccountNumberPrefix,'p'},
											{IbanPart.BalanceAccountNumber,'l'},
											{ IbanPart.BranchCodeAndAccountNumber,'q'}
										};

		/// <summary>
		/// Italian check character: for each character at an even position, the index of the entry
		/// that contains it is added to the sum.
		/// </summary>
		private static readonly string[] _evenMapItaly = {"A0", "B1", "C2", "D3",
																"E4", "F5", "G6", "H7",
																"I8", "J9", "K", "L",
																"M", "N", "O", "P",
																"Q", "R", "S", "T",
																"U", "V", "W", "X",
																"Y", "Z"};
		/// <summary>
		/// Same lookup as the even map but applied at odd positions, starting with the first
		/// character of the joined parts.
		/// </summary>
		private static readonly string[] _oddMapItaly = {"B1", "A0", "K", "P", "L", "C2", "Q",
															"D3", "R", "E4", "V", "O", "S", "F5",
															"T", "G6", "U", "H7", "M", "I8",
															"N", "J9", "W", "Z", "Y", "X"};
		/// <summary>
		/// French key: an account character found in entry j is replaced by the digit j + 1 before
		/// the remainder is taken.
		/// </summary>
		private static readonly string[] _accountMapFrance = {"AJ", "BKS", "CLT", "DMU",
																"ENV", "FOW", "GPX",
																"HQY", "IRZ"};
		/// <summary>
		/// Weights for the four bank code digits in the first Spanish check digit; MapMultiply
		/// reads only as many leading digits as a table has entries.
		/// </summary>
		private static readonly int[] _bankNumberMapSpain = {4, 8, 5, 10};
		/// <summary>
		/// Weights for the four branch digits, added to the bank sum for the first Spanish check
		/// digit.
		/// </summary>
		private static readonly int[] _branchNumberMapSpain = {9, 7, 3, 6};
		/// <summary>
		/// Ten weights for the account digits, giving the second Spanish check digit.
		/// </summary>
		private static readonly int[] _accountNumberMapSpain = {1, 2, 4, 8, 5, 10, 9, 7, 3, 6};
		/// <summary>
		/// Ten weights applied to the Norwegian bank code joined with the account number.
		/// </summary>
		private static readonly int[] _checkNumberMapNorway = {5, 4, 3, 2, 7, 6, 5, 4, 3, 2};
		/// <summary>
		/// Nineteen weights applied to the Portuguese bank, branch and account digits joined in
		/// that order.
		/// </summary>
		private static readonly int[] _checkNumberMapPortugal = {73, 17, 89, 38, 62, 45, 53,
																15, 50, 5, 49, 34, 81,
																76, 27, 90, 9, 30, 3 };

		#endregion

		/// <summary>
		/// Checks that an IBAN and a local identifier carry the same bank, branch and account
		/// parts; returns true when any of the four strings is null or empty because there is
		/// nothing to compare.
		/// </summary>
		public static bool IsValidGroup(string iban, string ibanPartsMap, string local, string localPartsMap,
									IConstraintValidatorContext validationContext,
									string propertyName, Type typeSR)
		{
			var result = true;
			if (String.IsNullOrEmpty(iban) ||
				String.IsNullOrEmpty(local) ||
				String.IsNullOrEmpty(ibanPartsMap) ||
				String.IsNullOrEmpty(localPartsMap))
				return result;

			// Only these five parts are compared, and only when both maps mark them.
			IbanPart[] checkedParts = {IbanPart.NationalBankCode, IbanPart.BankBranchCode, IbanPart.BICBankCode,
				IbanPart.AccountNumber, IbanPart.BranchCodeAndAccountNumber};
			foreach (var ch in checkedParts.Where(part => MapHasPart(part, ibanPartsMap) && MapHasPart(part, localPartsMap)))
			{
				var part = GetPartFromAccountID(iban, ch, ibanPartsMap);
				var localPart = GetPartFromAccountID(local, ch, localPartsMap);
				// GetPartFromAccountID returns an empty string when a map's length differs from
				// its identifier, so two such failures compare equal and pass.
				if (part == localPart)
					continue;
				// The loop goes on after a mismatch so that every differing part gets its own
				// message.
				result = false;
				var partIndicator = _ibanParts[ch];
				// The resource key ends in the part's marker character, for example
				// "ibanControl_FieldMask_b" for the national bank code.
				var constName = "ibanControl_FieldMask_" + partIndicator.ToString();
				validationContext?.AddInvalid(new LocalizationHelper.CalculatedLocalizedString(typeSR, "PartMismatchForAccountIDGroup").
					AddSRStringParam(typeSR, constName).AddSRStringParam(typeSR, "Iban").AddSimpleStringParam(iban).
					AddSRStringParam(typeSR, "Local").AddSimpleStringParam(local).Localize(),
					propertyName);
			}

			return result;
		}

		/// <summary>
		/// static validation to be used in custom attributes and then be called on client for real time validation
		/// </summary>
		/// <param name="identifier">the string holding the value</param>
		/// <param name="format">format for the identifier</param>
		/// <param name="partsMap">map for identifier parts</param>
		/// <param name="countryId">country id for validation</param>
		/// <param name="validateChecksum"></param>
		/// <param name="checksumValidationResult"></param>
		/// <param name="validationContext">validation context (if specified errors can be added)</param>
		/// <param name="propertyName">name of the property is being validated</param>
		/// <param name="typeSR">resources holding type</param>
		public static bool IsValidIBAN(string identifier, string format, string partsMap, string countryId, bool validateChecksum, out bool checksumValidationResult,
								IConstraintValidatorContext validationContext = null, string propertyName = null, Type typeSR = null)
		{
			// The IBAN format is the country format with "U02F02" in front, requiring two
			// uppercase letters and two digits before the country-specific body.
			return IsValid(AccountIDType.Iban, identifier, "U02F02" + format, partsMap, countryId, validationContext, propertyName, typeSR, validateChecksum, out checksumValidationResult);
		}

		/// <summary>
		/// static validation to be used in custom attributes and then be called on client for real time validation
		/// </summary>
		/// <param name="identifier">the string holding the value</param>
		/// <param name="format">format for the identifier</param>
		/// <param name="partsMap">map for identifier parts</param>
		/// <param name="countryId">country id for validation</param>
		/// <param name="validateChecksum"></param>
		/// <param name="checksumValidationResult"></param>
		/// <param name="validationContext">validation context (if specified errors can be added)</param>
		/// <param name="propertyName">name of the property is being validated</param>
		/// <param name="typeSR">resources holding type</param>
		public static bool IsValidBBAN(string identifier, string format, string partsMap, string countryId, bool validateChecksum, out bool checksumValidationResult,
								IConstraintValidatorContext validationContext = null, string propertyName = null, Type typeSR = null)
		{
			// Local identifiers use the country format as given, with no prefix.
			return IsValid(AccountIDType.Local, identifier, format, partsMap, countryId, validationContext, propertyName, typeSR, validateChecksum, out checksumValidationResult);
		}

		/// <summary>
		/// static validation to be used in custom attributes and then be called on client for real time validation
		/// </summary>
		/// <param name="identifier">unused</param>
		/// <param name="format">unused</param>
		/// <param name="partsMap">unused</param>
		/// <param name="countryId">unused</param>
		/// <param name="validationContext">unused</param>
		/// <param name="propertyName">unused</param>
		/// <param name="typeSR">unused</param>
		public static bool IsValidFree(string identifier, string format, string partsMap, string countryId, IConstraintValidatorContext validationContext = null, string propertyName = null, Type typeSR = null)
		{
			return true;	//this method always returns true. 
		}

		/// <summary>
		/// IBAN (general) validation
		/// </summary>
		/// <param name="type">defines the type of validation</param>
		/// <param name="identifier">the string holding the value</param>
		/// <param name="format">format for the identifier</param>
		/// <param name="partsMap">map for identifier parts</param>
		/// <param name="countryId">country id for validation</param>
		/// <param name="validationContext">validation context (if specified errors can be added)</param>
		/// <param name="propertyName">name of the property is being validated</param>
		/// <param name="typeSR">resources holding type</param>
		/// <param name="validateChecksum">defines if checksum validation is needed</param>
		/// <param name="checksumValidationResult">defines checksum validation result</param>
		private static bool IsValid(AccountIDType type, string identifier, string format, string partsMap, string countryId, IConstraintValidatorContext validationContext, string propertyName,
								Type typeSR, bool validateChecksum,
								out bool checksumValidationResult)
		{
			// The checksum result starts true and is cleared only by the IBAN checksum or national
			// check digit tests below.
			checksumValidationResult = true;
			// A null or empty identifier counts as valid here; requiring a value is left to other
			// constraints.
			if (String.IsNullOrEmpty(identifier))
				return true;
			// Failures that set result but do not return let later tests add their own messages;
			// only the length and format failures stop early.
			bool result = true;
			//check format first (so we have accurate information for the error message, only for IBAN)
			if (String.IsNullOrEmpty(format))
			{
				validationContext?.AddInvalid(new LocalizationHelper.CalculatedLocalizedString(typeSR,
					"CannotValidteAccountIDWithoutFormat").AddSRStringParam(typeSR, type.ToStringEnum())
					.AddSimpleStringParam(identifier).Localize(), propertyName);
				result = false;
			}
			else
			{
				// Format is a run of three-character chunks, a class letter plus a two-digit
				// count; "U02F02B04" sums to 2 + 2 + 4 = 8. A count that is not two decimal digits
				// makes Int32.Parse throw.
				var requiredMinLength = Enumerable.Range(0, format.Length / 3).
						Sum(i => Int32.Parse(format.Substring(i * 3 + 1, 2)));	//extract "02" character fo 'U02F02'
				// Checked before the regular expression so that a short identifier gets the length
				// message, not the format one.
				if (requiredMinLength > identifier.Length)
				{
					validationContext?.AddInvalid(new LocalizationHelper.CalculatedLocalizedString(typeSR, "AccountIDDoesNotMatchLength").
						AddSRStringParam(typeSR, type.ToStringEnum()).AddSimpleStringParam(identifier).
						AddSimpleStringParam(requiredMinLength.ToStringInvariant()).Localize(), propertyName);

					result = false;
					return result;
				}

				// Type FreeForm switches a single-chunk format to a range quantifier inside
				// IsValidByFormat.
				if (!IsValidByFormat(identifier, format, type == AccountIDType.FreeForm))
				{
					validationContext?.AddInvalid(new LocalizationHelper.CalculatedLocalizedString(typeSR, "AccountIDDoesNotMatchFormat").AddSRStringParam(typeSR, type.ToStringEnum()).
						AddSimpleStringParam(identifier).AddSimpleStringParam(format).Localize(), propertyName);
					result = false;
					return result;
				}
			}

			//validate IBAN checksum for IBAN type of accountID
			if (type == AccountIDType.Iban && validateChecksum && !IsIbanChecksumValid(identifier))
			{
				validationContext?.AddInvalid(new LocalizationHelper.CalculatedLocalizedString(typeSR, "IBANChecksumInvalid").
					AddSimpleStringParam(identifier).
					AddSimpleStringParam(GetPartFromAccountID(identifier, IbanPart.IBANCheckDigits, partsMap)).Localize(), propertyName);
				result = false;
				checksumValidationResult = false;
			}

			// Without a parts map the national check digits cannot be located, so this is reported
			// as a failure of its own.
			if (String.IsNullOrEmpty(partsMap))
			{
				validationContext?.AddInvalid(new LocalizationHelper.CalculatedLocalizedString(typeSR,
					"CannotValidateAccountIDWithoutPartMap").
					AddSRStringParam(typeSR, type.ToStringEnum()).AddSimpleStringParam(identifier).Localize(),
					propertyName);
				result = false;
			}
			else if (validateChecksum && !IsCheckDigitsValid(identifier, countryId, partsMap))
			{
				validationContext?.AddInvalid(new LocalizationHelper.CalculatedLocalizedString(typeSR, "NationalCheckDigitsInvalidForAccountID").
					AddSRStringParam(typeSR, type.ToString()).AddSimpleStringParam(identifier).
					AddSimpleStringParam(GetPartFromAccountID(identifier, IbanPart.NationalCheckDigit, partsMap)).Localize(), propertyName);
				result = false;
				checksumValidationResult = false;
			}
			return result;
		}

		/// <summary>
		/// Builds an anchored regular expression from the format chunks, for example "U02F02B04"
		/// becomes ^[A-Z]{02}[0-9]{02}[0-9A-Z]{04}\z, and tests the whole identifier against it.
		/// </summary>
		private static bool IsValidByFormat(string identifier, string format, bool isFreeForm = false)
		{
			// Any trailing characters beyond a multiple of three in the format are ignored.
			var formatChunks = Enumerable.Range(0, format.Length / 3).Select(i => format.Substring(i * 3, 3));
			var sb = PooledStringBuilder.Get(512).Append('^');
			foreach (var currentFormatChunk in formatChunks)
			{
				switch (currentFormatChunk[0])
				{
					case 'A':
						sb.Append("[0-9A-Za-z]");
						break;
					case 'B':
						sb.Append("[0-9A-Z]");
						break;
					case 'C':
						sb.Append("[A-Za-z]");
						break;
					case 'F':
						sb.Append("[0-9]");
						break;
					case 'L':
						sb.Append("[a-z]");
						break;
					case 'U':
						sb.Append("[A-Z]");
						break;
					case 'W':
						sb.Append("[0-9a-z]");
						break;
					// A chunk starting with any other letter throws InvalidOperationException.
					default:
						throw new InvalidOperationException();
				}

				// A free-form format made of one chunk becomes a length range from 2 up to its
				// count, so "A35" becomes [0-9A-Za-z]{2,35}.
				if (isFreeForm && format.Length == 3)
				{
					sb.Append("{2").Append(currentFormatChunk.Replace(currentFormatChunk[0], ',')).Append('}');
				}
				else
				{
					// Replacing the class letter with '{' turns "U02" into "{02", and the closing
					// brace makes an exact count.
					sb.Append(currentFormatChunk.Replace(currentFormatChunk[0], '{')).Append('}');
				}
			}
			// \z anchors at the very end, so a trailing newline cannot slip past as it could with
			// $.
			sb.Append("\\z");
			return new Regex(PooledStringBuilder.GetStringAndRelease(sb)).IsMatch(identifier);
		}
		/// <summary>
		/// Computes the IBAN remainder modulo 97 one digit at a time, so no large number is built;
		/// the identifier is valid when the remainder is 1.
		/// </summary>
		public static bool IsIbanChecksumValid(string iban)
		{
			// IBAN checksum validation algorithm taken from http://en.wikipedia.org/wiki/Iban
			if (iban == null)
				throw new ArgumentNullException("iban");
			// Spaces are allowed later in the string but not in the country code or check digit
			// positions.
			if (iban.Length < 4 || iban[0] == ' ' || iban[1] == ' ' || iban[2] == ' ' || iban[3] == ' ')
				return false;
			// Check digits outside 2..98 can never be valid, so the loop is skipped for them.
			if (!Int32.TryParse(iban.Substring(2, 2), out var checksum) || checksum < 2 || checksum > 98)
				return false;

			var rest = 0;
			var length = iban.Length;
			// Reading index (i + 4) % length starts after the fourth character and wraps round,
			// which moves the country code and check digits to the end.
			for (var i = 0; i < length; i++)
			{
				// Spaces are skipped wherever they appear after the fourth character.
				if (iban[(i + 4) % length] != ' ')
				{
					var digit = iban[(i + 4) % length];
					int value;
					if (digit >= '0' && digit <= '9')
						value = digit - '0';
					else if (digit >= 'A' && digit <= 'Z')
					{
						// A letter stands for the two-digit number 10 + its position, so 'A' gives
						// tens digit 1 and units 0, and 'Z' gives 3 and 5; the tens digit is
						// folded in here and the units digit below.
						value = digit - 'A';
						rest = (rest * 10 + value / 10 + 1) % 97;
						value %= 10;
					}
					else if (digit >= 'a' && digit <= 'z')
					{
						// Lowercase letters are treated exactly as uppercase.
						value = digit - 'a';
						rest = (rest * 10 + value / 10 + 1) % 97;
						value %= 10;
					}
					else
						return false;
					rest = (rest * 10 + value) % 97;
				}
			}
			return rest == 1;
		}
		/// <summary>
		/// Compares the national check digit part against a value recomputed for the country; a map
		/// without the check digit marker passes, and countries other than the six listed always
		/// pass.
		/// </summary>
		public static bool IsCheckDigitsValid(string identifier, string countryID, string partsMap)
		{
			if (!MapHasPart(IbanPart.NationalCheckDigit, partsMap))
				return true;
			var check = GetPartFromAccountID(identifier, IbanPart.NationalCheckDigit, partsMap);
			// An empty part means the map length does not match the identifier or the part is
			// missing, which counts as a failure.
			if (String.IsNullOrEmpty(check))
			{
				return false;
			}
			// The calculators return an empty string on any exception, which never equals the
			// non-empty check, so bad input gives false.
			switch (countryID)
			{
				case "BE":
					return check == GetBBANcheckDigitsBelgium(identifier, partsMap);
				case "ES":
					return check == GetBBANcheckDigitsSpain(identifier, partsMap);
				case "FR":
					return check == GetBBANcheckDigitsFrance(identifier, partsMap);
				case "IT":
					return check == GetBBANcheckDigitsItaly(identifier, partsMap);
				case "NO":
					return check == GetBBANcheckDigitsNorway(identifier, partsMap);
				case "PT":
					return check == GetBBANcheckDigitsPortugal(identifier, partsMap);
				default:
					return true;
			}
		}

		/// <summary>
		/// Sums digit times weight over the first map.Length characters of partStr; "1234" with
		/// weights 4, 8, 5, 10 gives 4 + 16 + 15 + 40 = 75. A shorter string or a non-digit throws,
		/// which the calling calculator catches.
		/// </summary>
		private static int MapMultiply(string partStr, int[] map)
		{
			var ret = 0;
			for (var i = 0; i < map.Length; i++)
			{
				ret += Int32.Parse(partStr[i].ToString()) * map[i];
			}
			return ret;
		}

		/// <summary>
		/// Linear search for the part's marker; a null or empty map has no parts.
		/// </summary>
		private static bool MapHasPart(IbanPart part, string partsMap)
		{
			if (String.IsNullOrEmpty(partsMap))
				return false;
			var ch = _ibanParts[part];
			foreach (var elem in partsMap)
			{
				if (elem == ch)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the characters under the first run of the part's marker; a later run of the same
		/// marker is not included.
		/// </summary>
		private static string GetPartFromAccountID(string identifier, IbanPart part, string partsMap)
		{
			// The map must be exactly as long as the identifier, since positions in one index the
			// other.
			if (String.IsNullOrEmpty(identifier) || String.IsNullOrEmpty(partsMap) || partsMap.Length != identifier.Length)
				return String.Empty;
			var ch = _ibanParts[part];
			var index = partsMap.IndexOf(ch);
			if (index < 0)
				return String.Empty;
			var sb = PooledStringBuilder.Get(512);
			for (; index < partsMap.Length; index++)
			{
				if (partsMap[index] != ch)
					break;
				sb.Append(identifier[index]);
			}

			return PooledStringBuilder.GetStringAndRelease(sb);
		}
		/// <summary>
		/// Belgian check: bank code and account read as one decimal number modulo 97, written as
		/// two digits; "1234567890" leaves 2, giving "02", and a remainder of 0 gives "97".
		/// </summary>
		private static string GetBBANcheckDigitsBelgium(string identifier, string partsMap)
		{
			try
			{
				var strBankCode = GetPartFromAccountID(identifier, IbanPart.NationalBankCode, partsMap);
				var strAccount = GetPartFromAccountID(identifier, IbanPart.AccountNumber, partsMap);
				var bankAccount = BigInteger.Parse(strBankCode + strAccount);
				BigInteger rem;
				BigInteger.DivRem(bankAccount, 97, out rem);
				return string.Format(CultureInfo.InvariantCulture, "{0:00}", rem.IsZero ? new BigInteger(97) : rem);
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Italian check character: sums the lookup indexes over bank, branch and account joined,
		/// alternating odd and even tables from the first character, then maps the sum modulo 26 to
		/// a letter from 'A'.
		/// </summary>
		private static string GetBBANcheckDigitsItaly(string identifier, string partsMap)
		{
			try
			{
				var strNationalBank = GetPartFromAccountID(identifier, IbanPart.NationalBankCode, partsMap);
				var strBranchCode = GetPartFromAccountID(identifier, IbanPart.BranchCode, partsMap);
				var strAccount = GetPartFromAccountID(identifier, IbanPart.AccountNumber, partsMap);
				var acc = strNationalBank + strBranchCode + strAccount;
				var odd = true;
				var sum = 0;
				for (var i = 0; i < acc.Length; i++)
				{
					var map = odd ? _oddMapItaly : _evenMapItaly;
					odd = !odd;
					for (var j = 0; j < map.Length; j++)
					{
						// A character found in no entry, such as a lowercase letter, adds nothing
						// to the sum.
						if (map[j].IndexOf(acc[i]) >= 0)
							sum += j;
					}
				}
				var rem = sum % 26;
				return ((char)(rem + 'A')).ToString();
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// French key: account letters become digits through _accountMapFrance, "00" is appended to
		/// multiply by 100, and the key is 97 minus the remainder modulo 97; bank "1" with empty
		/// branch and account gives 100 mod 97 = 3, so "94".
		/// </summary>
		private static string GetBBANcheckDigitsFrance(string identifier, string partsMap)
		{
			try
			{
				var strNationalBank = GetPartFromAccountID(identifier, IbanPart.NationalBankCode, partsMap);
				var strBranchCode = GetPartFromAccountID(identifier, IbanPart.BranchCode, partsMap);
				var strAccount = GetPartFromAccountID(identifier, IbanPart.AccountNumber, partsMap);
				var sb = PooledStringBuilder.Get(512).Append(strNationalBank).Append(strBranchCode);
				for (var i = 0; i < strAccount.Length; i++)
				{
					var found = false;
					for (var j = 0; j < _accountMapFrance.Length; j++)
					{
						if (_accountMapFrance[j].IndexOf(strAccount[i]) >= 0)
						{
							sb.Append((j + 1).ToStringInvariant());
							found = true;
							break;
						}
					}
					// Characters not found in the table are copied unchanged; a lowercase letter
					// then makes BigInteger.Parse throw, and the catch returns an empty string.
					if (!found)
						sb.Append(strAccount[i]);
				}
				sb.Append("00");
				var bankAccount = BigInteger.Parse(PooledStringBuilder.GetStringAndRelease(sb));
				BigInteger rem;
				BigInteger.DivRem(bankAccount, 97, out rem);
				return string.Format(CultureInfo.InvariantCulture, "{0:00}", 97 - rem);
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Spanish check digits: the first from weighted bank and branch digits, the second from
		/// weighted account digits, each 11 minus the sum modulo 11; a sum of 75 gives 11 - 9 = 2.
		/// </summary>
		private static string GetBBANcheckDigitsSpain(string identifier, string partsMap)
		{
			try
			{
				var strNationalBank = GetPartFromAccountID(identifier, IbanPart.NationalBankCode, partsMap);
				var strBranchCode = GetPartFromAccountID(identifier, IbanPart.BranchCode, partsMap);
				var strAccount = GetPartFromAccountID(identifier, IbanPart.AccountNumber, partsMap);
				var check1 = 11 - (MapMultiply(strNationalBank, _bankNumberMapSpain) +
								MapMultiply(strBranchCode, _branchNumberMapSpain)) % 11;
				var check2 = 11 - MapMultiply(strAccount, _accountNumberMapSpain) % 11;
				// Results 11 and 10 do not fit one digit, so they become 0 and 1.
				if (check1 == 11)
					check1 = 0;
				if (check1 == 10)
					check1 = 1;
				if (check2 == 11)
					check2 = 0;
				if (check2 == 10)
					check2 = 1;
				return check1.ToStringInvariant() + check2.ToStringInvariant();
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Norwegian check: weighted sum of bank code and account joined, then (11 - sum mod 11)
		/// mod 11; a sum of 75 gives 2, and a sum of 66 gives 0 through the outer modulo.
		/// </summary>
		private static string GetBBANcheckDigitsNorway(string identifier, string partsMap)
		{
			try
			{
				var strNationalBank = GetPartFromAccountID(identifier, IbanPart.NationalBankCode, partsMap);
				var strAccount = GetPartFromAccountID(identifier, IbanPart.AccountNumber, partsMap);
				var strResult = strNationalBank + strAccount;
				var rem = (11 - (MapMultiply(strResult, _checkNumberMapNorway) % 11)) % 11;
				return string.Format(CultureInfo.InvariantCulture, "{0}", rem);
			}
			catch
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Portuguese check: weighted sum over bank, branch and account joined, then 98 minus the
		/// sum modulo 97 as two digits; a sum of 100 gives 98 - 3 = 95.
		/// </summary>
		private static string GetBBANcheckDigitsPortugal(string identifier, string partsMap)
		{
			try
			{
				var strNationalBank = GetPartFromAccountID(identifier, IbanPart.NationalBankCode, partsMap);
				var strBranchCode = GetPartFromAccountID(identifier, IbanPart.BranchCode, partsMap);
				var strAccount = GetPartFromAccountID(identifier, IbanPart.AccountNumber, partsMap);
				var sum = MapMultiply(strNationalBank + strBranchCode + strAccount, _checkNumberMapPortugal);
				var rem = 98 - sum % 97;
				return string.Format(CultureInfo.InvariantCulture, "{0:00}", rem);
			}
			catch
			{
				return string.Empty;
			}
		}
	}
}
