/*
 * CRUD rights for the correspondence table, shown under the table's localized name as the node
 * name.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    [ClassId("F572CB9D-C7BB-4330-BD2C-AD5ECDBABD59")]
    public class Btc2FlowCorrespondenceRights : CrudRights<Btc2FlowCorrespondence>
    {
        public override string NodeName => SR.Btc2FlowCorrespondence;
    }
}
