/*
 * Adds nothing of its own and inherits all mapping from BnkFlowBaseStatementNhibMap for
 * EntrySearchRcnBnkFlowStatement.
 */
namespace BRADEREX.Cash.Web.Helpers
{
    public class EntrySearchRcnBnkFlowStatementNHibMap : BnkFlowBaseStatementNhibMap<EntrySearchRcnBnkFlowStatement>
    {
    }
}
