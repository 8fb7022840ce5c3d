/*
 * Round-trips every country-linked account format through its complex-mask representation for
 * three account ID types: Local, Iban and FreeForm. For each type, GetComplexMask combines the
 * model's chars mask and fields mask into one string, and ParseComplexMask splits that string
 * back. The parse must succeed, and each non-empty original mask must come back unchanged. Each
 * entity repeats the same build, parse and compare sequence, and the out variables declared once
 * are overwritten by every parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using BRADEREX.Cash.BL;
using BRADEREX.Reconciliation.BL;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;

namespace Presentation.Test
{
	[TestClass]
	public class TestAccountFormat
	{

		[TestMethod]
		[TestCategory("Nightly")]
		public void TestBAFComplexMasks()
		{
			// The repository is resolved from the IoC container by entity type and a short key, so
			// the test reads whatever account formats are stored in the configured data source.
			var repository = IocContainer.Get<IRepository<AccountFormat, short>>();
			// The returned disposable is held across the whole loop, so every repository read and
			// model construction below runs while functional-right checks are disabled.
			using (IocContainer.Get<MiroLin.Tech.BL.Security.IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
			{
				var countries = new List<string>();
				var SWIFTFieldCode = new List<string>();
				var SWIFTForm = new List<string>();
				var GenericForm = new List<string>();

				// Entities without a Country are filtered out because model.Country.Id is
				// dereferenced below. Ordering by Country.Id makes the iteration order, and so the
				// first failing country, repeatable. ToList loads all rows before the loop starts.
				foreach (AccountFormat entity in repository.GetAll().Where(f => f.Country != null).OrderBy(f => f.Country.Id).ToList())
				{
					AccountFormatModel model = new AccountFormatModel(entity);

					countries.Add(model.Country.Id);

					// BBAN ok
					string inputComplexForm = AccountFormatModel.GetComplexMask(model.BBANCharsMask, model.BBANFieldsMask, model.Country.Id, MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local);
					// The generated forms are collected into one list per account ID type, kept in
					// the same order as the countries list.
					SWIFTFieldCode.Add(inputComplexForm);
					string outputCharMask;
					string outputFieldsMask;
					Int32 errorPosition;
					Int32 swiftLength;
					// On failure, ParseComplexMask returns false and reports the offending
					// position through errorPosition, which goes into the failure message.
					// swiftLength is received but never asserted.
					if (!AccountFormatModel.ParseComplexMask(inputComplexForm, out outputCharMask, out outputFieldsMask, out errorPosition, out swiftLength))
					{
						Assert.Fail("BBAN complex form " + inputComplexForm + " parsing failed at position " + errorPosition.ToStringInvariant() + ".");
					}
					// The comparison runs only when the original mask is non-empty, so a null or
					// empty mask only has to parse successfully, whatever the parser outputs for
					// it.
					if (!string.IsNullOrEmpty(model.BBANCharsMask))
					{
						Assert.AreEqual(model.BBANCharsMask, outputCharMask, "BBAN complex form " + inputComplexForm + " parsing result " + outputCharMask + " differs from original char mask " + model.BBANCharsMask);
					}
					if (!string.IsNullOrEmpty(model.BBANFieldsMask))
					{
						Assert.AreEqual(model.BBANFieldsMask, outputFieldsMask, "BBAN complex form " + inputComplexForm + " parsing result " + outputFieldsMask + " differs from original field mask " + model.BBANFieldsMask);
					}

					// IBAN ok
					inputComplexForm = AccountFormatModel.GetComplexMask(model.IBANCharsMask, model.IBANFieldsMask, model.Country.Id, MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban);
					SWIFTForm.Add(inputComplexForm);
					// outputCharMask and outputFieldsMask still hold the BBAN results until this
					// call overwrites them, so the IBAN asserts compare against fresh parse output
					// only.
					if (!AccountFormatModel.ParseComplexMask(inputComplexForm, out outputCharMask, out outputFieldsMask, out errorPosition, out swiftLength))
					{
						Assert.Fail("IBAN complex form " + inputComplexForm + " parsing failed at position " + errorPosition.ToStringInvariant() + ".");
					}
					if (!string.IsNullOrEmpty(model.IBANCharsMask))
					{
						Assert.AreEqual(model.IBANCharsMask, outputCharMask, "IBAN complex form " + inputComplexForm + " parsing result " + outputCharMask + " differs from original char mask " + model.IBANCharsMask);
					}
					if (!string.IsNullOrEmpty(model.IBANFieldsMask))
					{
						Assert.AreEqual(model.IBANFieldsMask, outputFieldsMask, "IBAN complex form " + inputComplexForm + " parsing result " + outputFieldsMask + " differs from original field mask " + model.IBANFieldsMask);
					}

					// FreeForm ok
					inputComplexForm = AccountFormatModel.GetComplexMask(model.FreeCharsMask, model.FreeFieldsMask, model.Country.Id, MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm);
					GenericForm.Add(inputComplexForm);
					// The FreeForm pass repeats the same build, parse and compare sequence, using
					// the free-form chars and fields masks.
					if (!AccountFormatModel.ParseComplexMask(inputComplexForm, out outputCharMask, out outputFieldsMask, out errorPosition, out swiftLength))
					{
						Assert.Fail("FreeForm complex form " + inputComplexForm + " parsing failed at position " + errorPosition.ToStringInvariant() + ".");
					}
					if (!string.IsNullOrEmpty(model.FreeCharsMask))
					{
						Assert.AreEqual(model.FreeCharsMask, outputCharMask, "FreeForm complex form " + inputComplexForm + " parsing result " + outputCharMask + " differs from original char mask " + model.FreeCharsMask);
					}
					if (!string.IsNullOrEmpty(model.FreeFieldsMask))
					{
						Assert.AreEqual(model.FreeFieldsMask, outputFieldsMask, "FreeForm complex form " + inputComplexForm + " parsing result " + outputFieldsMask + " differs from original field mask " + model.FreeFieldsMask);
					}

				}
			}
		}
	}
}
