/*
 * Declares three simple functional rights in the operation category, with fixed names and values
 * 35, 36 and 37. Two of them have hard-coded English display names. Also declares the CRUD rights
 * class for AccAuth, which adds those three rights to the rights a user can manage. The combined
 * list is built once, on first access, from the base class list plus the three singleton
 * instances. It is then cached in a static field shared by every AccAuthRights instance.
 */
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
	#region Functional Rights

	#region Simple Rights

	[NotConditionable]
    [CheckTypes(CheckTypes.Security)]
    public class CancelAuthRight : SimpleRight<CancelAuthRight> // R_CancelAuth
	{
        public override string Name => "R_CancelAuth";

        /// <summary>
        /// Only this right takes its display name from the resource class; the other two return
        /// literal strings.
        /// </summary>
        public override string LocalizedName => SR.CancelDelegation;

        public override short Value => 35;

        public override FunctionalRightCategory Category => FunctionalRightCategory.Operation;
    }

    [NotConditionable]
    [CheckTypes(CheckTypes.Security)]
    public class ValidateAuthRight : SimpleRight<ValidateAuthRight> // R_ValidateAuth
	{
        public override string Name => "R_ValidateAuth";

        public override string LocalizedName => "Validate";

        public override short Value => 36;

        public override FunctionalRightCategory Category => FunctionalRightCategory.Operation;
    }

    [NotConditionable]
    [CheckTypes(CheckTypes.Security)]
    public class RejectValidationAuthRight : SimpleRight<RejectValidationAuthRight> // R_RejValidateAuth
    {
        public override string Name => "R_RejValidateAuth";

        public override string LocalizedName => "Reject validation";

        public override short Value => 37;

        public override FunctionalRightCategory Category => FunctionalRightCategory.Operation;
    }

    #endregion // Simple Rights

    [ClassId("4056F3BC-BE76-4D20-9D56-A292496E6372")]
    public class AccAuthRights : CrudRightsWOComments<AccAuth>
    {
        public override string NodeName => SR.AccAuth;

        /// <summary>
        /// This cache is static, so the list built on the first read of ManageByUserRights is
        /// returned for every instance from then on.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;
        /// <summary>
        /// Passes the base list as a lambda to InitRightsCol together with the validate,
        /// reject-validation and cancel rights. The result is stored, so the build runs only while
        /// the cache is still null.
        /// </summary>
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
            => _manageByUserRights ??
               (
                   _manageByUserRights = FunctionalRightsContainer.InitRightsCol(
                       () => base.ManageByUserRights,
                       new ISimpleRight[]
                       {
                       SimpleRight<ValidateAuthRight>.Inst,
                       SimpleRight<RejectValidationAuthRight>.Inst,
                       SimpleRight<CancelAuthRight>.Inst
                       }
                   )
               );
    }
    #endregion // Functional Rights
}
