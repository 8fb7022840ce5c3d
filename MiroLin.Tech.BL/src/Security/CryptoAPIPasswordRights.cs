/*
 * Declares the rights node for changing the encryption-key password. It has a single update right
 * that users can be granted, and no always-allowed or always-denied rights. The fixed class id
 * keeps the right's id the same wherever the container is used.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>Right to change the password that protects the encryption keys.</summary>
    [ClassId("EB05EC26-F25D-4D1B-BAA0-94AA804D6942")]
    public class CryptoAPIPasswordRights : FunctionalRightsContainer<object>
    {
        /// <summary>
        /// Because UpdateRight is listed here, FunctionalRightByType gives it the type
        /// IsManageByUser for this container.
        /// </summary>
        private static readonly IReadOnlyCollection<ISimpleRight> _manage = new ISimpleRight[] { SimpleRight<UpdateRight>.Inst };

        public override string NodeName => SR.EntityName_CryptoAPIPassword;
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manage;
    }
}
