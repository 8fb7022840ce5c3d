/*
 * Links functional rights for availability conditions to the concrete
 * AvailabilityConditionRepository class and AvailabilityConditionRights, and adds no members.
 */
using System;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    public class AvailabilityConditionRightDef
        :  RepositoryFunctionalRightDef<AvailabilityCondition, Int64, AvailabilityConditionRepository,
            AvailabilityConditionRights>
    {
    }

}
