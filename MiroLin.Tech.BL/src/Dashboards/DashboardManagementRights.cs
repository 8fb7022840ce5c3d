/*
 * Declares the dashboard rights node and its three manage rights. Each right derives from
 * SimpleRight over its own type and is reached through that type's Inst. The container lists the
 * three in one static array, which ManageByUserRights returns.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>Rights to manage private, group and public dashboards.</summary>
    [ClassId("D95BACE9-19AA-41A8-B958-F51C3736781A")]
    public class DashboardManagementRights : FunctionalRightsContainer<Dashboard>
    {
        /// <summary>
        /// Built once and shared by every container instance, in the order private, group, public.
        /// </summary>
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[]
            { SimpleRight<ManagePrivateDashboardRight>.Inst, SimpleRight<ManageGroupDashboardRight>.Inst, SimpleRight<ManagePublicDashboardRight>.Inst };

        public override string NodeName => SR.DashboardManagement;
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }

    public class ManagePrivateDashboardRight : SimpleRight<ManagePrivateDashboardRight>
    {
        /// <summary>
        /// Each right gives an identifier Name, a localized caption and a short Value; the three
        /// rights use three different values.
        /// </summary>
        public override string Name => "R_ManagePrivateDashboard";
        public override string LocalizedName => SR.FR_ManagePrivateDashboard;
        public override short Value => 107;
    }

    public class ManageGroupDashboardRight : SimpleRight<ManageGroupDashboardRight>
    {
        public override string Name => "R_ManageGroupDashboard";
        public override string LocalizedName => SR.FR_ManageGroupDashboard;
        public override short Value => 108;
    }

    public class ManagePublicDashboardRight : SimpleRight<ManagePublicDashboardRight>
    {
        public override string Name => "R_ManagePublicDashboard";
        public override string LocalizedName => SR.FR_ManagePublicDashboard;
        public override short Value => 111;
    }
}
