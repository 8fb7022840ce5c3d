/*
 * Defines the functional rights that guard entity comments: a container grouping four simple
 * rights (view, create, update, delete-all). Each right carries a short code name, a localized
 * label, a numeric value and a category.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Comments
{
    /// <summary>Rights on the comments of entities: the comments actions of every screen require them.</summary>
    [ClassId("1C8BACDA-4525-4BFB-B7DA-F15D02C11739")]
    public class CommentRights : FunctionalRightsContainer<object>, ICommentsRights, IReadRights
    {
        /// <summary>
        /// Built once per process and returned as-is by ManageByUserRights, so every container
        /// instance hands out the same collection of the four singleton rights.
        /// </summary>
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[]
        {
            SimpleRight<CommentReadRight>.Inst, SimpleRight<CommentCreateRight>.Inst, SimpleRight<CommentUpdateRight>.Inst, SimpleRight<CommentDeleteAllRight>.Inst
        };

        public override string NodeName => SR.Comments;
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }

    /// <summary>
    /// Read is the only comment right in the Access category; the other three are Modification.
    /// </summary>
    public class CommentReadRight : SimpleRight<CommentReadRight>
    {
        public override string Name => "R_CmntView";
        public override string LocalizedName => SR.FR_CmntView;
        /// <summary>
        /// Values run 201 to 204 across the four comment rights in this file.
        /// </summary>
        public override short Value => 201;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Access;
    }

    public class CommentCreateRight : SimpleRight<CommentCreateRight>
    {
        public override string Name => "R_CmntCreate";
        public override string LocalizedName => SR.FR_CmntCreate;
        public override short Value => 202;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Modification;
    }

    public class CommentUpdateRight : SimpleRight<CommentUpdateRight>
    {
        public override string Name => "R_CmntUpd";
        public override string LocalizedName => SR.FR_CmntUpd;
        public override short Value => 203;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Modification;
    }

    public class CommentDeleteAllRight : SimpleRight<CommentDeleteAllRight>
    {
        public override string Name => "R_CmntDeleteAll";
        public override string LocalizedName => SR.FR_CmntDeleteAll;
        public override short Value => 204;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Modification;
    }
}
