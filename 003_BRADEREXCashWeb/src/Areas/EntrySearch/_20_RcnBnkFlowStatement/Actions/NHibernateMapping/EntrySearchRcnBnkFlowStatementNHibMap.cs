/*
 * Maps the reconciliation bank flow statement entity by reusing the shared bank flow statement
 * mapping without changes.
 */
using BRADEREX.Cash.Web.Helpers;

namespace BRADEREX.Cash.Web.Areas.EntrySearch._20_RcnBnkFlowStatement.Actions.NHibernateMapping
{
    public class EntrySearchRcnBnkFlowStatementNHibMap : BnkFlowBaseStatementNhibMap<EntrySearchRcnBnkFlowStatement>
    {
    }
}
