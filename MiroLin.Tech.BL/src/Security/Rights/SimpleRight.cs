/*
 * Describes a single right by name, localized name, numeric value, category and implied rights,
 * and defines the basic read, create, update, delete, activate and deactivate rights. Each
 * concrete right derives from SimpleRight of itself, which gives it one shared instance, Inst,
 * that containers list. The base defaults the category to Operation and implies no other rights.
 */
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Security.Rights
{
    /// <summary>One right (read, create, ...) that a rights container offers for its entity.</summary>
    public interface ISimpleRight
    {
        string Name { get; }
        string LocalizedName { get; }
        /// <summary>
        /// BaseRightsComparer orders rights by this value, so two rights with the same value
        /// compare as equal there.
        /// </summary>
        short Value { get; }
        FunctionalRightCategory Category { get; }
        /// <summary>Rights granted together with this one.</summary>
        IReadOnlyCollection<ISimpleRight> ImplementedRights { get; }
    }

    /// <summary>
    /// The self-referencing constraint gives each right class its own static Inst, created once per
    /// closed type.
    /// </summary>
    public abstract class SimpleRight<T> : ISimpleRight where T : SimpleRight<T>, new()
    {
        public static readonly T Inst = new T();
        /// <summary>
        /// One empty array is shared as the implied rights of every right that does not override
        /// them.
        /// </summary>
        private static readonly ISimpleRight[] _none = new ISimpleRight[0];

        public abstract string Name { get; }
        public abstract string LocalizedName { get; }
        public abstract short Value { get; }
        public virtual FunctionalRightCategory Category => FunctionalRightCategory.Operation;
        public virtual IReadOnlyCollection<ISimpleRight> ImplementedRights => _none;
    }

    /// <summary>
    /// Read is the only basic right in the Access category. Create, update and delete are
    /// Modification, and activate and deactivate keep the default Operation.
    /// </summary>
    public class ReadRight : SimpleRight<ReadRight>
    {
        public override string Name => "R_Read";
        public override string LocalizedName => SR.FR_Read;
        public override short Value => 1;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Access;
    }

    public class CreateRight : SimpleRight<CreateRight>
    {
        public override string Name => "R_Create";
        public override string LocalizedName => SR.FR_Create;
        public override short Value => 2;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Modification;
    }

    public class UpdateRight : SimpleRight<UpdateRight>
    {
        public override string Name => "R_Update";
        public override string LocalizedName => SR.FR_Update;
        public override short Value => 3;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Modification;
    }

    public class DeleteRight : SimpleRight<DeleteRight>
    {
        public override string Name => "R_Delete";
        public override string LocalizedName => SR.FR_Delete;
        public override short Value => 4;
        public override FunctionalRightCategory Category => FunctionalRightCategory.Modification;
    }

    /// <summary>
    /// Activate and deactivate take 5 and 6, between delete at 4 and print at 7.
    /// </summary>
    public class ActivateRight : SimpleRight<ActivateRight>
    {
        public override string Name => "R_Activate";
        public override string LocalizedName => SR.Activate;
        public override short Value => 5;
    }

    public class DeactivateRight : SimpleRight<DeactivateRight>
    {
        public override string Name => "R_Deactivate";
        public override string LocalizedName => SR.Deactivate;
        public override short Value => 6;
    }
}
