/*
 * Six functional rights of reconciliation: reconciling by hand, proposing and accepting a
 * reconciliation, proposing and accepting a cancellation, and undoing a reconciliation. Each class
 * overrides SimpleRight's Name, LocalizedName and Value, with a name key prefixed R_ and a label
 * taken from SR.
 */
using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>Right to reconcile entries by hand.</summary>
    public class CreateRecRight : SimpleRight<CreateRecRight>
    {
        public override string Name => "R_CreateRec";
        public override string LocalizedName => SR.Reconciliation;
        /// <summary>
        /// The six rights in this file take the consecutive values 20 to 25, no two the same.
        /// </summary>
        public override short Value => 20;
    }

    /// <summary>Right to propose a reconciliation.</summary>
    public class CreatePreRecRight : SimpleRight<CreatePreRecRight>
    {
        public override string Name => "R_CreatePreRec";
        public override string LocalizedName => SR.CreatePreReconciled;
        public override short Value => 21;
    }

    /// <summary>Right to accept a reconciliation proposal.</summary>
    public class FinishPreRecRight : SimpleRight<FinishPreRecRight>
    {
        public override string Name => "R_FinishPreRec";
        public override string LocalizedName => SR.FinishPreReconciliation;
        public override short Value => 22;
    }

    /// <summary>Right to propose a cancellation.</summary>
    public class CreatePreCancelRight : SimpleRight<CreatePreCancelRight>
    {
        public override string Name => "R_CreatePreCancel";
        public override string LocalizedName => SR.CreatePreCanceled;
        public override short Value => 23;
    }

    /// <summary>Right to accept a cancellation proposal.</summary>
    public class FinishPreCancelRight : SimpleRight<FinishPreCancelRight>
    {
        public override string Name => "R_FinishPreCancel";
        public override string LocalizedName => SR.FinishPreCanceled;
        public override short Value => 24;
    }

    /// <summary>Right to undo a reconciliation.</summary>
    public class DeleteRecRight : SimpleRight<DeleteRecRight>
    {
        public override string Name => "R_DeleteRec";
        /// <summary>
        /// The label comes from the generic delete text, not from a reconciliation-specific
        /// resource.
        /// </summary>
        public override string LocalizedName => SR.FR_Delete;
        public override short Value => 25;
        /// <summary>
        /// Only this right overrides Category, placing it under Modification; the other five keep
        /// the category SimpleRight gives them.
        /// </summary>
        public override Security.FunctionalRightCategory Category => Security.FunctionalRightCategory.Modification;
    }
}
