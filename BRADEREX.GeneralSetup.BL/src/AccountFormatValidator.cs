/*
 * Checks an AccountFormat before it is saved: simple rules on code, description and the country
 * default, then one business-logic rule that walks through the BBAN, IBAN and free formulas. Each
 * formula is split into parts once, and those parts are reused for the prefix, alignment and
 * length checks. Every check that fails adds its own message and clears isValid, and no check
 * stops the others, so a single save reports every problem. Only when all of them pass does
 * building an AccountFormatModel parse the formulas in full, and a parse failure is reported with
 * its position in the right formula.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    public class AccountFormatValidator : ValidationDefEx<AccountFormat>
    {
        public AccountFormatValidator()
        {
            // Code must be unique among account formats, and both Code and Description must be
            // non-empty.
            DefineUniqueIndex(x => x.Code);
            Define(x => x.Code).NotNullableAndNotEmpty();
            Define(x => x.Description).NotNullableAndNotEmpty();

            // The DefaultForCountry rule is a condition chain: a comparison that DefaultForCountry
            // equals false, or an EmptyRule on Country built with false. If the chain fails, the
            // rule shows the EmptyCountryForDefBAF message.
            DefineConditional(x => x.DefaultForCountry,
                MiroLin.BL.Validation.CustomValidation.ConditionalValidation.ConditionalChain.Create()
                    .AndCondition(new ComparisonRule<AccountFormat, bool>(x => x.DefaultForCountry, Relation.EqualTo, false))
                    .OrCondition(new MiroLin.BL.Validation.CustomValidation.EmptinessValidation.EmptyRule<AccountFormat, Country>(x => x.Country, false))
            ).WithMessage(SR.EmptyCountryForDefBAF);

            // The returned bool is the result of the whole rule, and messages go to
            // validationContext. The rule is registered only for business-logic validation.
            ValidateInstance.ByForBusinessLogicOnly((AccountFormat format, NHibernate.Validator.Engine.IConstraintValidatorContext validationContext) =>
            {
                bool isValid = true;
                MatchCollection bbanParts = AccountFormatModel.SplitFormula(format.BBANFormat);
                MatchCollection ibanParts = AccountFormatModel.SplitFormula(format.IBANFormat);
                MatchCollection freeParts = AccountFormatModel.SplitFormula(format.FreeFormat);

                // An empty IBANFormat skips the prefix check. A non-empty one needs at least two
                // parts: first an ISO field of length 2 with either a value or a U char mask, then
                // a CD field of length 2 with char mask N. Because && binds tighter than ||, the
                // value and mask test forms a single term.
                if (!string.IsNullOrEmpty(format.IBANFormat)) //Validate IBAN extended fields positions
                {
                    if (ibanParts.Count < 2)
                    {
                        validationContext.AddInvalid<AccountFormat, string>(SR.MissingIBANPrefix, f => f.IBANFormat);
                        isValid = false;
                    }
                    else
                    {
                        var ibanOnly = new AccountFormatModel.FormulaPart(ibanParts[0]);
                        var ibanExtended = new AccountFormatModel.FormulaPart(ibanParts[1]);
                        if (ibanOnly.Field != AccountFormatModel.BAFFields.ISO || ibanOnly.Length != 2
                                || string.IsNullOrEmpty(ibanOnly.Value) && !String.Equals(ibanOnly.CharMask ?? "", "U", StringComparison.InvariantCultureIgnoreCase)
                            || ibanExtended.Field != AccountFormatModel.BAFFields.CD || ibanExtended.Length != 2
                                || string.IsNullOrEmpty(ibanExtended.CharMask) || !string.Equals(ibanExtended.CharMask, "N", StringComparison.InvariantCultureIgnoreCase)
                            )
                        {
                            validationContext.AddInvalid<AccountFormat, string>(SR.MissingIBANPrefix, f => f.IBANFormat);
                            isValid = false;
                        }
                    }
                }

                // Another format counts as a duplicate when its Id differs, it has the same
                // country and it is also DefaultForCountry. Excluding the same Id stops a saved
                // format from clashing with itself.
                if (format.DefaultForCountry && format.Country != null)
                {
                    AccountFormat duplicateDefaultFormat = IocContainer.Get<IRepository<AccountFormat, short>>().Queryable.FirstOrDefault(f => f.Id != format.Id && f.Country != null && f.Country.Id == format.Country.Id && f.DefaultForCountry);
                    if (duplicateDefaultFormat != null)
                    {
                        validationContext.AddInvalid<AccountFormat, bool>(string.Format(Cult.Inv(), SR.DuplicateDefaultBAF, format.Country, duplicateDefaultFormat.Code), f => f.DefaultForCountry);
                        isValid = false;
                    }
                }

                // When free form is supported, FreeFormat is required. Otherwise at least one of
                // IBANFormat and BBANFormat must be set, and that error is attached to BBANFormat.
                if (format.FreeFormSupported)
                {
                    if (string.IsNullOrEmpty(format.FreeFormat))
                    {
                        validationContext.AddInvalid<AccountFormat, string>(SR.EmptyFreeForm, f => f.FreeFormat);
                        isValid = false;
                    }
                }
                else if (string.IsNullOrEmpty(format.IBANFormat) && string.IsNullOrEmpty(format.BBANFormat))
                {
                    validationContext.AddInvalid<AccountFormat, string>(SR.EmptyBBANAndAll, f => f.BBANFormat);
                    isValid = false;
                }

                // A format that is not IBAN-independent needs a BBAN whose parts equal the last
                // parts of the IBAN. For example, with 5 IBAN parts and 3 BBAN parts, indexDelta
                // is 2, so BBAN part 0 is compared with IBAN part 2. Each unequal pair adds its
                // own message.
                if (!format.IbanIndependent)
                    if (string.IsNullOrEmpty(format.BBANFormat))
                    {
                        validationContext.AddInvalid<AccountFormat, string>(SR.DependentEmptyLocal, f => f.BBANFormat);
                        isValid = false;
                    }
                    else if (ibanParts.Count >= bbanParts.Count)
                    {
                        int indexDelta = ibanParts.Count - bbanParts.Count;

                        for (var i = bbanParts.Count - 1; i >= 0; i--)
                        {
                            var bbanPart = new AccountFormatModel.FormulaPart(bbanParts[i]);
                            var ibanPart = new AccountFormatModel.FormulaPart(ibanParts[i + indexDelta]);
                            if (bbanPart != ibanPart)
                            {
                                // The position reported is the Index of the IBAN match, which is
                                // its offset in the IBANFormat string.
                                validationContext.AddInvalid<AccountFormat, string>(string.Format(Cult.Inv(), SR.FormatsMismatch, SR.IBANFormat, SR.BBANFormat, ibanParts[i + indexDelta].Index.ToStringInvariant(), ibanParts[i + indexDelta].ToString(), bbanParts[i].ToString()), f => f.IBANFormat);
                                isValid = false;
                            }
                        }
                    }
                    else
                    {
                        validationContext.AddInvalid<AccountFormat, string>(string.Format(Cult.Inv(), SR.FormatsMismatchShort, SR.IBANFormat, SR.BBANFormat), f => f.IBANFormat);
                        isValid = false;
                    }

                // The summed Length of the parts, not the raw formula text, is capped at 35 for
                // each formula. For example, BBAN parts of lengths 2, 4 and 30 total 36, which
                // fails. The same sum is repeated for the IBAN and free formulas below.
                int formatPartsLength = 0;
                for (var i = 0; i < bbanParts.Count; i++) formatPartsLength += new AccountFormatModel.FormulaPart(bbanParts[i]).Length;
                if (formatPartsLength > 35)
                {
                    validationContext.AddInvalid<AccountFormat, string>(string.Format(Cult.Inv(), SR.FormatTooLong, SR.BBANFormat, formatPartsLength.ToStringInvariant(), (35).ToStringInvariant()), f => f.BBANFormat);
                    isValid = false;
                }

                formatPartsLength = 0;
                for (var i = 0; i < ibanParts.Count; i++) formatPartsLength += new AccountFormatModel.FormulaPart(ibanParts[i]).Length;
                if (formatPartsLength > 35)
                {
                    validationContext.AddInvalid<AccountFormat, string>(string.Format(Cult.Inv(), SR.FormatTooLong, SR.IBANFormat, formatPartsLength.ToStringInvariant(), (35).ToStringInvariant()), f => f.IBANFormat);
                    isValid = false;
                }

                formatPartsLength = 0;
                for (var i = 0; i < freeParts.Count; i++) formatPartsLength += new AccountFormatModel.FormulaPart(freeParts[i]).Length;
                if (formatPartsLength > 35)
                {
                    validationContext.AddInvalid<AccountFormat, string>(string.Format(Cult.Inv(), SR.FormatTooLong, SR.FreeFormat, formatPartsLength.ToStringInvariant(), (35).ToStringInvariant()), f => f.FreeFormat);
                    isValid = false;
                }

                // The model is built only when every check above passed, so the parser never sees
                // a formula that has already been rejected.
                if (isValid)
                    try
                    {
                        new AccountFormatModel(format); //check valid format to fill model
                    }
                    catch (InvalidAccountIdFormatException e)
                    {
                        // ErrorPosition is zero-based and the message shows it one-based. For
                        // example, pos 3 with length 2 reports characters 4 to 5 and shows
                        // substring(3, 2).
                        int pos = e.ErrorPosition, errEnd = pos + e.ErrorLength;
                        // IdType chooses which formula's text gives the error snippet and which
                        // property gets the message. Any other IdType adds no message, but the
                        // rule still fails.
                        switch (e.IdType)
                        {
                            case AccountIDType.Iban:
                                validationContext.AddInvalid<AccountFormat, string>(string.Format(
                                        Cult.Inv(), SR.InvalidFormat, SR.IBANFormat, (pos + 1).ToStringInvariant(), errEnd, format.IBANFormat.Substring(pos, errEnd - pos)
                                    ),
                                    a => a.IBANFormat);
                                break;
                            case AccountIDType.Local:
                                validationContext.AddInvalid<AccountFormat, string>(string.Format(
                                        Cult.Inv(), SR.InvalidFormat, SR.BBANFormat, (pos + 1).ToStringInvariant(), errEnd, format.BBANFormat.Substring(pos, errEnd - pos)
                                    ),
                                    a => a.BBANFormat);
                                break;
                            case AccountIDType.FreeForm:
                                validationContext.AddInvalid<AccountFormat, string>(string.Format(
                                        Cult.Inv(), SR.InvalidFormat, SR.FreeFormat, (pos + 1).ToStringInvariant(), errEnd, format.FreeFormat.Substring(pos, errEnd - pos)
                                    ),
                                    a => a.FreeFormat);
                                break;
                        }

                        isValid = false;
                    }

                return isValid;
            });
        }
    }
}
