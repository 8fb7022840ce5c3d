/*
 * Defines the container of grid filter and view management rights and its six simple rights, one
 * for each pairing of filter or view with private, group or public scope. The container offers all
 * six for management by user. Each right carries a name, a localized name from SR and its own
 * value from 101 to 106.
 */
using System.Collections.Generic;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>Rights to manage saved filters and views of personal, group and public profiles.</summary>
    [ClassId("4E8C2A61-9B3D-4F70-A5E2-7C1D0B9F3A58")]
    public class GridManagementRights : FunctionalRightsContainer<object>
    {
        /// <summary>
        /// ManageByUserRights returns this shared static list, which holds the singleton Inst of
        /// each right.
        /// </summary>
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[]
        {
            SimpleRight<ManagePrivateFilterRight>.Inst, SimpleRight<ManageGroupFilterRight>.Inst, SimpleRight<ManagePublicFilterRight>.Inst,
            SimpleRight<ManagePrivateViewRight>.Inst, SimpleRight<ManageGroupViewRight>.Inst, SimpleRight<ManagePublicViewRight>.Inst
        };

        /// <summary>
        /// The node name is a localized resource, not the class name.
        /// </summary>
        public override string NodeName => SR.GridManagement;
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }

    /// <summary>
    /// Filter rights take 101 to 103 in private, group, public order, and view rights continue with
    /// 104 to 106, so ordering by value lists filters before views.
    /// </summary>
    public class ManagePrivateFilterRight : SimpleRight<ManagePrivateFilterRight>
    {
        /// <summary>
        /// The right repository stores this Name as the stored right's Code.
        /// </summary>
        public override string Name => "R_ManagePrivateFilter";
        public override string LocalizedName => SR.FR_ManagePrivateFilter;
        /// <summary>
        /// These values stay clear of 1 to 7, which the read to print rights use.
        /// </summary>
        public override short Value => 101;
    }

    public class ManageGroupFilterRight : SimpleRight<ManageGroupFilterRight>
    {
        public override string Name => "R_ManageGroupFilter";
        public override string LocalizedName => SR.FR_ManageGroupFilter;
        public override short Value => 102;
    }

    public class ManagePublicFilterRight : SimpleRight<ManagePublicFilterRight>
    {
        public override string Name => "R_ManagePublicFilter";
        public override string LocalizedName => SR.FR_ManagePublicFilter;
        public override short Value => 103;
    }

    public class ManagePrivateViewRight : SimpleRight<ManagePrivateViewRight>
    {
        public override string Name => "R_ManagePrivateView";
        public override string LocalizedName => SR.FR_ManagePrivateView;
        public override short Value => 104;
    }

    public class ManageGroupViewRight : SimpleRight<ManageGroupViewRight>
    {
        public override string Name => "R_ManageGroupView";
        public override string LocalizedName => SR.FR_ManageGroupView;
        public override short Value => 105;
    }

    public class ManagePublicViewRight : SimpleRight<ManagePublicViewRight>
    {
        public override string Name => "R_ManagePublicView";
        public override string LocalizedName => SR.FR_ManagePublicView;
        public override short Value => 106;
    }
}
