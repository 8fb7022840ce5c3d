/*
 * Checks that DataProcessingHelper.GetDataProcessingInstByEntType picks the right processing
 * object for each entity type: the plain generic DataProcessing keyed by long for GlStatement, a
 * dedicated HeavyJobTaskNameDataProcessing for HeavyJobTaskName, and the generic
 * ReportsFilterDataProcessing closed over the report filter type for DiscrepancyAnalysisRptFilter.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

using MiroLin.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;

using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.Intercompany;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Cash.BL.Reporting.Filters;

namespace Presentation.Test
{
  [TestClass]
  public class TestDataProcessing
  {
    [TestMethod]
    [TestCategory("Nightly")]
    public void TestGetDataPrcInstByEntTp()
    {
      var entType1 = typeof(GlStatement);
      var entType2 = typeof(HeavyJobTaskName);
      var entType3 = typeof(DiscrepancyAnalysisRptFilter);
      var dataProcessing1 = DataProcessingHelper.GetDataProcessingInstByEntType(entType1);
      var dataProcessing2 = DataProcessingHelper.GetDataProcessingInstByEntType(entType2);
      var dataProcessing3 = DataProcessingHelper.GetDataProcessingInstByEntType(entType3);
      // GetType is compared for exact equality, so an instance of a subclass of the expected type
      // would fail these assertions.
      Assert.AreEqual(dataProcessing1.GetType(), typeof(DataProcessing<GlStatement, long>));
      Assert.AreEqual(dataProcessing2.GetType(), typeof(HeavyJobTaskNameDataProcessing));
      Assert.AreEqual(dataProcessing3.GetType(), typeof(ReportsFilterDataProcessing<DiscrepancyAnalysisRptFilter>));
    }
  }
}
