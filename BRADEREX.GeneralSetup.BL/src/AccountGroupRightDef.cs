/*
 * Ties AccountGroup functional rights to AccountGroupRepository and the AccountGroupRights CRUD
 * rights definition.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System;

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("47ec6fdf-ca8d-4e85-bc62-5458be380af5")]
    public class AccountGroupRightDef : RepositoryFunctionalRightDef<AccountGroup, Int64, AccountGroupRepository, AccountGroupRights>
    {
    }
}
