/*
 * Sets up access control for UserValidator. It places the CRUD rights node under the admin rights
 * category and adds Activate and Deactivate to the manageable rights. Read is always allowed. A
 * secured repository supports activation, and a functional-right definition ties that repository
 * to these rights.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Validation
{
    [ClassId("57DE5C35-3177-45E0-A699-2732378F5B5A")]
    public class UserValidatorRights : CrudRights<UserValidator>
    {
        /// <inheritdoc />
        public override string NodeName => SR.UserValidator;

        /// <inheritdoc />
        public override Type ParentNode => typeof(RightsCategoryAdmin);

        /// <summary>
        /// Static, so it is built once on first read from the base rights plus Activate and
        /// Deactivate and then shared by every instance.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;
        /// <inheritdoc />
        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights => _manageByUserRights ??
            (_manageByUserRights = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights, SimpleRight<ActivateRight>.Inst, SimpleRight<DeactivateRight>.Inst));

        /// <summary>
        /// Every user gets Read on validators.
        /// </summary>
        private static readonly IReadOnlyCollection<ISimpleRight> _alwaysAllowedRights = new[] { SimpleRight<ReadRight>.Inst };

        /// <inheritdoc />
        public override IReadOnlyCollection<ISimpleRight> AlwaysAllowedRights => _alwaysAllowedRights;
    }

    public class UserValidatorRepository : RepositorySecured<UserValidator, long>, IDeactivationRepository<UserValidatorDeactivationModel, UserValidator, long>
    {
        /// <summary>
        /// Reports success without changing the entity.
        /// </summary>
        public bool Activate(UserValidatorDeactivationModel model, UserValidator entity)
        {
            return true;
        }
        /// <summary>
        /// Like Activate, it reports success without changing the entity.
        /// </summary>
        public bool Deactivate(UserValidatorDeactivationModel model, UserValidator entity)
        {
            return true;
        }
    }

    /// <summary>
    /// Функциональное право доступа.
    /// </summary>
    public class UserValidatorRightDef : RepositoryFunctionalRightDef<UserValidator, long, UserValidatorRepository, UserValidatorRights>
    { }
}
