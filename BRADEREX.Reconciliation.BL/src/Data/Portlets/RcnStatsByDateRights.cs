/*
 * Portlet rights for the date statistics filter, identified by a fixed class GUID and displayed
 * under a resource-string node name.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    [ClassId("6352CD86-0D6B-4888-BBD2-D6198497585C")]
    public class RcnStatsByDateRights
        : BasePortletRights<RcnStatsByDateFilter>
    {
        public override string NodeName => SR.RcnStatsByDate;
    }
}
