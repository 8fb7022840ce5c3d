/*
 * Declares CRUD rights for availability conditions under a fixed ClassId. The node is named with
 * the localized SR.AvailabilityCondition string.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    [ClassId("0BCA62FF-4F76-4589-80A9-2D979DC5D615")]
    public class AvailabilityConditionRights 
		: CrudRights<AvailabilityCondition>
    {
        #region Public properties
        public override String NodeName => SR.AvailabilityCondition;
        #endregion Public properties
    }

}
