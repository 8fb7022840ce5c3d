/*
 * Maps CashRcnProcess2Job, with its CashRcnProcessParams, through the shared process-to-job
 * mapping base. It passes the name CPRCS2JOB to that base.
 */
using BRADEREX.Cash.BL.Setup.AutoRec;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.BL;
using NHibernate.Criterion;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
    public class CashRcnProcess2JobNhibMap : RcnProcess2JobBaseNhibMap<CashRcnProcess2Job, CashRcnProcessParams>
    {
        public CashRcnProcess2JobNhibMap()
            : base("CPRCS2JOB")
        {
        }
    }
}
