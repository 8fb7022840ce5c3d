/*
 * Registers repository-based functional rights for the correspondence table, using its repository
 * and CRUD rights.
 */
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public class Btc2FlowCorrespondenceRightDef : RepositoryFunctionalRightDef<Btc2FlowCorrespondence, long, Btc2FlowCorrespondenceRepository, Btc2FlowCorrespondenceRights>
    {
    }
}
