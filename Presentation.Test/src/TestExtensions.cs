/*
 * Unit tests for two extension helpers: IsNullOrDefault on a nullable DateTime, and
 * IsOfTypeOrItsNullable on Type. No setup is needed.
 */
using System;

using Microsoft.VisualStudio.TestTools.UnitTesting;

using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace Presentation.Test
{
  [TestClass]
  public class TestExtensions
  {
    [TestMethod]
    [TestCategory("Nightly")]
    public void TestNullableExtensionsIsNullOrDefault()
    {
      // A nullable holding default(DateTime) counts as null-or-default just as a real null does,
      // while the current UTC time does not.
      var nullOrDef = new DateTime?(default(DateTime));
      DateTime? nullVal = null;
      var notNullOrDef = new DateTime?(DateTimeHelper.UtcNow);
      var result1 = nullOrDef.IsNullOrDefault();
      var result2 = nullVal.IsNullOrDefault();
      var result3 = notNullOrDef.IsNullOrDefault();
      Assert.IsTrue(result1);
      Assert.IsTrue(result2);
      Assert.IsFalse(result3);
    }

    [TestMethod]
    [TestCategory("Nightly")]
    public void TestNullableExtensionsIsOfTypeOrItsNullable()
    {
      // Both DateTime and DateTime? match the requested DateTime, while int and int? match
      // neither.
      var result1 = typeof(DateTime).IsOfTypeOrItsNullable<DateTime>();
      var result2 = typeof(DateTime?).IsOfTypeOrItsNullable<DateTime>();
      var result3 = typeof(int).IsOfTypeOrItsNullable<DateTime>();
      var result4 = typeof(int?).IsOfTypeOrItsNullable<DateTime>();
      Assert.IsTrue(result1);
      Assert.IsTrue(result2);
      Assert.IsFalse(result3);
      Assert.IsFalse(result4);
    }
  }
}
