/*
 * Builds SQL text templates for copy-scheme updates on a reconciliation result table: an UPDATE
 * template with five format slots, two RESID subqueries and a SELECT template with three slots.
 * Both subqueries join the result table to its "_e2" table, and the NoDiscr variant also joins
 * "_e1". They keep only RESIDs linked to more than one distinct E2_ID.
 */
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;

namespace BRADEREX.Cash.BL.RecEngine
{
    public static class CopySchemeUpdateSqlProvider
    {
        public static (string sqlTemplate, string sqlTemplateGroupByResidQuery,
            string sqlTemplateGroupByResidQueryNoDiscr, string valueSelectTemplate) GetSqStringTemplates(
                CopyScheme scheme, string currentResultTableName)
        {
            // A null scheme or a false CopyNumber limits rows to non-zero Discr; a true CopyNumber
            // removes the filter, which leaves an empty line in the query.
            var sqlFilterString = scheme?.CopyNumber == true ? string.Empty : @"WHERE ABS(RES.Discr) > 0";

            var sqlStub = @"SELECT RES.RESID FROM " + currentResultTableName + " RES " +
                    "INNER JOIN " + currentResultTableName + "_e2 RES2 ON RES.ID = RES2.ID";

            var sqlStubNoDiscr = " INNER JOIN " + currentResultTableName + "_e1 RES1 ON RES.ID = RES1.ID";

            var sqlTemplateGroupByResidQuery =
                sqlStub + "\r\n" +
                    sqlFilterString + "\r\n" +
                    "GROUP BY RES.RESID HAVING COUNT(DISTINCT RES2.E2_ID) > 1";

            var sqlTemplateGroupByResidQueryNoDiscr =
                sqlStub + " " + sqlStubNoDiscr + "\r\n" +
                sqlFilterString + "\r\n" +
                "GROUP BY RES.RESID HAVING COUNT(DISTINCT RES2.E2_ID) > 1";

            return (
                "UPDATE {0} SET {1} = {2}\r\n WHERE {3} IN ({4})",
                    sqlTemplateGroupByResidQuery,
                    sqlTemplateGroupByResidQueryNoDiscr,
                    "SELECT {0} FROM {1} WHERE RESID IN ({2})"
                );
        }

    }
}
