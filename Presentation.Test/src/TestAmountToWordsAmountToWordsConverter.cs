/*
 * Checks AmountToWordsConverter.AmountToWords against exact expected phrases, first with a fixed
 * fr-FR culture and then with the current user's cached culture. Each case passes a decimal amount
 * and the currency name "Euro", and trims the result before comparing. The expected strings show
 * the rules the converter must keep. The integer part is spelled out and followed by the currency
 * name. A non-zero fraction adds a cents clause, and a zero fraction adds none.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Globalization;
using BRADEREX.Cash.BL;
using BRADEREX.Reconciliation.BL;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.Tech.BL.Localization;
using BRADEREX.GeneralSetup.BL;

namespace Presentation.Test
{
	[TestClass]
	public class TestAmountToWordsAmountToWordsConverter
	{
		[TestMethod]
		[TestCategory("Nightly")]
		public void AmountToWordsAmountToWordsConverterTest()
		{
			CultureInfo firstCultureInfo = new CultureInfo("fr-FR");


			// Casting a double literal to decimal keeps at most fifteen significant digits, so
			// 158.59 arrives as exactly 158.59, and the 59 hundredths are spelled as the cents
			// clause.
			Assert.AreEqual("Cent cinquante-huit Euro et Cinquante-neuf Centimes", AmountToWordsConverter.AmountToWords((decimal)158.59, "Euro", firstCultureInfo).Trim());
			// A fraction of .09 must read as nine cents, not ninety, so the fraction is taken as a
			// two-digit hundredths value.
			Assert.AreEqual("Trois Euro et Neuf Centimes", AmountToWordsConverter.AmountToWords((decimal)3.09, "Euro", firstCultureInfo).Trim());
			Assert.AreEqual("Cent cinquante-huit mille deux cent soixante-six Euro et Cinquante-neuf Centimes", AmountToWordsConverter.AmountToWords((decimal)158266.59, "Euro", firstCultureInfo).Trim());
			Assert.AreEqual("Un million cinq cent quatre-vingt-cinq mille huit cent quatre-vingt-douze Euro", AmountToWordsConverter.AmountToWords((decimal)1585892, "Euro", firstCultureInfo).Trim());

			// Byte edge
			Assert.AreEqual("Zéro Euro", AmountToWordsConverter.AmountToWords((decimal)0, "Euro", firstCultureInfo).Trim());
			Assert.AreEqual("Douze Euro", AmountToWordsConverter.AmountToWords((decimal)12, "Euro", firstCultureInfo).Trim());
			Assert.AreEqual("Vingt-cinq Euro et Trente-six Centimes", AmountToWordsConverter.AmountToWords((decimal)25.36, "Euro", firstCultureInfo).Trim());

			// Decimal limit
			Assert.AreEqual("Deux mille six cent soixante-dix-huit Euro et Cinquante Centimes", AmountToWordsConverter.AmountToWords((decimal)2678.5, "Euro", firstCultureInfo).Trim());
			// The expected "Trente-six" shows that the third fraction digit in .365 must not round
			// the cents up to 37.
			Assert.AreEqual("Un milliard Euro et Trente-six Centimes", AmountToWordsConverter.AmountToWords(1000000000.365m, "Euro", firstCultureInfo).Trim());
			Assert.AreEqual("Cent Euro", AmountToWordsConverter.AmountToWords((decimal)100, "Euro", firstCultureInfo).Trim());

			// For this eleven-digit amount, the expectation is English wording with every word
			// capitalized, even under fr-FR. The same string is expected under the second culture.
			Assert.AreEqual("Twelve Billion Three Hundred Fourty Five Million Six Hundred Seventy Eight Thousand Nine Hundred One Euro", AmountToWordsConverter.AmountToWords((decimal)12345678901, "Euro", firstCultureInfo).Trim());

			// These three cases pin French compound numbers: 21 uses "et un" without hyphens, 62
			// is hyphenated, and 96 is built as twenty-times-four plus sixteen.
			Assert.AreEqual("Vingt et un Euro", AmountToWordsConverter.AmountToWords((decimal)21, "Euro", firstCultureInfo).Trim());
			Assert.AreEqual("Soixante-deux Euro", AmountToWordsConverter.AmountToWords((decimal)62, "Euro", firstCultureInfo).Trim());
			Assert.AreEqual("Quatre-vingt-seize Euro", AmountToWordsConverter.AmountToWords((decimal)96, "Euro", firstCultureInfo).Trim());

			// The English expectations below hold only if the cached current-user culture produces
			// English wording. A different user culture would fail these asserts.
			CultureInfo secondCultureInfo = PerUsageOperationCache.CurrentUserCultureInfo;

			Assert.AreEqual("One hundred and fifty-eight Euro and Fifty-nine Cents", AmountToWordsConverter.AmountToWords((decimal)158.59, "Euro", secondCultureInfo).Trim());
			Assert.AreEqual("Three Euro and Nine Cents", AmountToWordsConverter.AmountToWords((decimal)3.09, "Euro", secondCultureInfo).Trim());
			// English output inserts "and" after each hundreds group, as in "two hundred and
			// sixty-six", and lowercases every word after the first.
			Assert.AreEqual("One hundred and fifty-eight thousand two hundred and sixty-six Euro and Fifty-nine Cents", AmountToWordsConverter.AmountToWords((decimal)158266.59, "Euro", secondCultureInfo).Trim());
			Assert.AreEqual("One million five hundred and eighty-five thousand eight hundred and ninety-two Euro", AmountToWordsConverter.AmountToWords((decimal)1585892, "Euro", secondCultureInfo).Trim());

			// Byte edge
			Assert.AreEqual("Zero Euro", AmountToWordsConverter.AmountToWords((decimal)0, "Euro", secondCultureInfo).Trim());
			Assert.AreEqual("Twelve Euro", AmountToWordsConverter.AmountToWords((decimal)12, "Euro", secondCultureInfo).Trim());
			Assert.AreEqual("Twenty-five Euro and Thirty-six Cents", AmountToWordsConverter.AmountToWords((decimal)25.36, "Euro", secondCultureInfo).Trim());

			// Decimal limit
			Assert.AreEqual("Two thousand six hundred and seventy-eight Euro and Fifty Cents", AmountToWordsConverter.AmountToWords((decimal)2678.5, "Euro", secondCultureInfo).Trim());
			// The same .365 fraction must yield thirty-six cents in English too, so the cents rule
			// does not depend on the culture.
			Assert.AreEqual("One billion Euro and Thirty-six Cents", AmountToWordsConverter.AmountToWords(1000000000.365m, "Euro", secondCultureInfo).Trim());


			Assert.AreEqual("Twelve Billion Three Hundred Fourty Five Million Six Hundred Seventy Eight Thousand Nine Hundred One Euro", AmountToWordsConverter.AmountToWords((decimal)12345678901, "Euro", secondCultureInfo).Trim());
		}	
	}
}
