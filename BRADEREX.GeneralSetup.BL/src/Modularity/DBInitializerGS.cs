using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.GeneralSetup.BL.Modularity
{
    public class DBInitializerGS : IDBInitializer
    {
        #region IDBInitializer Members

        /// <summary>
        /// An empty list, so this initializer declares no other initializer it must run after.
        /// </summary>
        public IEnumerable<Type> DependsOn {
            get {
                return Array.Empty<Type>();
            }
        }

        /// <summary>
        /// Runs on every call, whatever the previous metadata version. It stores the report first
        /// and then rewrites account identifiers.
        /// </summary>
        public void InitData(string prevMetaDataVersion)
        {
            PopulateReportsData();
            UpdateAccountIDs();
        }

        public void InitDataExample()
        {
        }

        public void InitDataUITest()
        {
        }

        #endregion IDBInitializer Members

        #region Helpers

        private static void PopulateReportsData()
        {
            // Stores the "NoDataReport.rpt" Crystal report under the code "NoDataReport", bound to
            // NoDataRptModel as its main entity.
            CrystalReportManager.ReportStore<NDtBsdReport, NDtBsdReportFileStore>("NoDataReport.rpt", new NDtBsdReport
            {
                Code = "NoDataReport",
                Description = "No Data Standard Report",
                MainEntity = typeof(NoDataRptModel).FullName
            });
        }

        /// <summary>
        /// Loads only the accounts that have at least one identifier with a null or empty
        /// ValueNoCS. Those accounts are saved in one Update call, which gets an empty list when
        /// none match.
        /// </summary>
        private static void UpdateAccountIDs()
        {
            var repo = IocContainer.Get<IRepository<Account, long>>();
            var accounts = repo.Queryable
                .Where(x => x.Identifiers.Any(y => y.ValueNoCS == null || y.ValueNoCS == "")).ToList();

            foreach (var acc in accounts)
            {
                foreach (var acid in acc.Identifiers.Where(x => string.IsNullOrEmpty(x.ValueNoCS)))
                {
                    // Assigning Value to itself runs its setter again, only for identifiers whose
                    // ValueNoCS is null or empty.
                    acid.Value = acid.Value;
                }
            }

            repo.Update(accounts);
        }
        #endregion

    }
}
