/*
 * OData controller for users that adds GET actions reporting the company and account codes each
 * user's security rules do not deny. A user's roles lead to distinct security policies, and their
 * SecuritiesBy filters lead to definitions. Each definition's permission is merged per entity Id
 * with ComparePermission, and entries whose merged result is Deny are dropped.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.Http;

using MiroLin.BL;
using MiroLin.OData.Controllers;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace MiroLin.OData.TechBL
{
    public class UserODataController : NextODataController<User, int>
    {
        public UserODataController(IRepository<User, int> helper, IReferenceManager referenceManager) : base(helper, referenceManager)
        {
        }

        [HttpGet]
        public IHttpActionResult AccessPermissions()
        {
            var temp = new List<AccessPermissionsDTO>();
            // Builds one result per user, walking each user's roles and policies in memory.
            foreach (var user in Repository.Queryable)
                temp.Add(GetPersissons(user));
            return Ok(temp);
        }

        [HttpGet]
        public IHttpActionResult AccessPermissions(int key) 
        {
            // Loads the user with cascading details and first-level relations before its roles and
            // policies are walked.
            var user = Repository.Get(key, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
            return Ok(GetPersissons(user));
        }

        private AccessPermissionsDTO GetPersissons(User user) 
        {
            // Distinct stops a policy reached through several roles from contributing its filters
            // twice. A filter shared by different policies can still repeat, and the merge below
            // tolerates that.
            var list = user.UserRoles.SelectMany(x => x.SecurityPolicies).Distinct()
                .SelectMany(x => x.SecuritiesBy);

            // This version has no security-by supervisor right: every user's restrictions are read from its definitions.
            var companyRestrictions = new Dictionary<IEntity, SecurityPermission>();
            var accountRestrictions = new Dictionary<IEntity, SecurityPermission>();
            foreach (var filters in list)
            {
                foreach (var byDef in filters.Defs)
                {
                    // Only filters named exactly "CompanySByDef" or "AccountBaseCompanySByDef"
                    // contribute, and any other name is ignored.
                    if (filters.Name == "CompanySByDef")
                    {
                        // Entries are matched by entity Id, not by reference, so different
                        // instances with the same Id merge into one entry. A missing match gives a
                        // default pair whose Key is null. Every add passes through this check, so
                        // at most one key per Id exists and SingleOrDefault does not throw.
                        var restriction = companyRestrictions.SingleOrDefault(x => x.Key.Id == byDef.Ent.Id);
                        if (restriction.Key == null)
                        {
                            companyRestrictions.Add(byDef.Ent, byDef.Permission);
                        }
                        else
                        {
                            // Merging keeps any earlier Allow. For example, Deny then Allow gives
                            // Allow, and Allow then Deny stays Allow.
                            companyRestrictions[restriction.Key] = ComparePermission(restriction.Value, byDef.Permission);
                        }
                    }
                    if (filters.Name == "AccountBaseCompanySByDef")
                    {
                        var restriction = accountRestrictions.SingleOrDefault(x => x.Key.Id == byDef.Ent.Id);
                        if (restriction.Key == null)
                        {
                            accountRestrictions.Add(byDef.Ent, byDef.Permission);
                        }
                        else
                        {
                            accountRestrictions[restriction.Key] = ComparePermission(restriction.Value, byDef.Permission);
                        }
                    }
                    
                }
            }
            // Undefined entries are kept as well, because only Deny is excluded. The code
            // sequences are lazy, so the cast to IEntityWithCode runs when the result is
            // enumerated.
            return new AccessPermissionsDTO(user.Id, user.Code, companyRestrictions.Where(x => x.Value != SecurityPermission.Deny).Select(x => ((IEntityWithCode)x.Key).Code), accountRestrictions.Where(x => x.Value != SecurityPermission.Deny).Select(x => ((IEntityWithCode)x.Key).Code));
        }

        /// <summary>
        /// Allow outranks Deny, and Deny outranks Undefined. The result is Allow if either value is
        /// Allow, otherwise Deny if either is Deny, otherwise Undefined. A value outside these
        /// three throws ArgumentException.
        /// </summary>
        private static SecurityPermission ComparePermission(SecurityPermission current, SecurityPermission candidate)
        {
            switch (current)
            {
                case SecurityPermission.Undefined:
                    switch (candidate)
                    {
                        case SecurityPermission.Undefined:
                            return SecurityPermission.Undefined;
                        case SecurityPermission.Deny:
                            return SecurityPermission.Deny;
                        case SecurityPermission.Allow:
                            return SecurityPermission.Allow;
                        default:
                            throw new ArgumentException(null, "candidate");
                    }
                case SecurityPermission.Deny:
                    switch (candidate)
                    {
                        case SecurityPermission.Undefined:
                        case SecurityPermission.Deny:
                            return SecurityPermission.Deny;
                        case SecurityPermission.Allow:
                            return SecurityPermission.Allow;
                        default:
                            throw new ArgumentException(null, "candidate");
                    }
                case SecurityPermission.Allow:
                    switch (candidate)
                    {
                        case SecurityPermission.Undefined:
                        case SecurityPermission.Deny:
                        case SecurityPermission.Allow:
                            return SecurityPermission.Allow;
                        default:
                            throw new ArgumentException(null, "candidate");
                    }
                default:
                    throw new ArgumentException(null, "current");
            }
        }
    }

    /// <summary>
    /// Holds one user's id, code and two code lists. The lists are stored exactly as passed, which
    /// in GetPersissons means unevaluated queries.
    /// </summary>
    public class AccessPermissionsDTO 
    {
        public int UserId { get; set; }
        public string UserCode { get; set; }
        public IEnumerable<string> RestrictedCompanies { get; set; }
        public IEnumerable<string> RestrictedAccounts { get; set; }

        public AccessPermissionsDTO(int userId, string code, IEnumerable<string> companies, IEnumerable<string> accounts) 
        {
            UserCode = code;
            UserId = userId;
            RestrictedCompanies = companies;
            RestrictedAccounts = accounts;
        }
    }
}
