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
            foreach (var user in Repository.Queryable)
                temp.Add(GetPersissons(user as User));
            return Ok(temp);
        }

        [HttpGet]
        public IHttpActionResult AccessPermissions(int key) 
        {
            var user = Repository.Get(key, EagerLoadingMode.FullLoad) as User;
            return Ok(GetPersissons(user));
        }

        private AccessPermissionsDTO GetPersissons(User user) 
        {
            var list = user.UserRoles.SelectMany(x => x.SecurityPolicies).Distinct()
                .SelectMany(x => x.SecuritiesBy);
			
			var functionalRightForPolicy = Repository.Queryable.Where(t => t.Id == user.Id)
				.SelectMany(t => t.UserRoles)
				.SelectMany(t => t.SecurityPolicies)
				.SelectMany(t => t.Rights)
				.AsEnumerable()
				.Where(t => t.Right.SimpleRight.GetType() == typeof(SbySuperviserRight))
				.ToList();
						
            if (functionalRightForPolicy.Any(x => x.Permission == SecurityPermission.RestrictedAccess) && !functionalRightForPolicy.Any(x => x.Permission == SecurityPermission.Allowed))
            {
                return new AccessPermissionsDTO(user.Id, user.Code, Enumerable.Empty<string>(), Enumerable.Empty<string>());
            }
            else
            {
                var companyRestrictions = new List<ISByDef>();
                var accountRestrictions = new List<ISByDef>();
                foreach (var filters in list)
                {
                    foreach (var byDef in filters.Defs)
                    {
                        if (filters.Name == "CompanySByDef")
                        {
                            var restriction = companyRestrictions.SingleOrDefault(x => x.Ent.Id == byDef.Ent.Id);
                            if (restriction == null)
                            {
                                companyRestrictions.Add(byDef);
                            }
                            else
                            {
                                restriction.Permission = ComparePermission(restriction.Permission, byDef.Permission);
                            }
                        }
                        if (filters.Name == "AccountBaseCompanySByDef")
                        {
                            var restriction = accountRestrictions.SingleOrDefault(x => x.Ent.Id == byDef.Ent.Id);
                            if (restriction == null)
                            {
                                accountRestrictions.Add(byDef);
                            }
                            else
                            {
                                restriction.Permission = ComparePermission(restriction.Permission, byDef.Permission);
                            }
                        }
                        
                    }
                }
                return new AccessPermissionsDTO(user.Id, user.Code, companyRestrictions.Where(x => x.Permission != SecurityPermission.RestrictedAccess).Select(x => ((IEntityWithCode)x.Ent).Code), accountRestrictions.Where(x => x.Permission != SecurityPermission.RestrictedAccess).Select(x => ((IEntityWithCode)x.Ent).Code));
            }
        }

        private static SecurityPermission ComparePermission(SecurityPermission current, SecurityPermission candidate)
        {
            switch (current)
            {
                case SecurityPermission.Forbidden:
                    switch (candidate)
                    {
                        case SecurityPermission.Forbidden:
                            return SecurityPermission.Forbidden;
                        case SecurityPermission.RestrictedAccess:
                            return SecurityPermission.RestrictedAccess;
                        case SecurityPermission.Allowed:
                            return SecurityPermission.Allowed;
                        default:
                            throw new ArgumentException(null, "candidate");
                    }
                case SecurityPermission.RestrictedAccess:
                    switch (candidate)
                    {
                        case SecurityPermission.Forbidden:
                        case SecurityPermission.RestrictedAccess:
                            return SecurityPermission.RestrictedAccess;
                        case SecurityPermission.Allowed:
                            return SecurityPermission.Allowed;
                        default:
                            throw new ArgumentException(null, "candidate");
                    }
                case SecurityPermission.Allowed:
                    switch (candidate)
                    {
                        case SecurityPermission.Forbidden:
                        case SecurityPermission.RestrictedAccess:
                        case SecurityPermission.Allowed:
                            return SecurityPermission.Allowed;
                        default:
                            throw new ArgumentException(null, "candidate");
                    }
                default:
                    throw new ArgumentException(null, "current");
            }
        }
    }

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
