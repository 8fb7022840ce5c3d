/*
 * NHibernate mapping for employee file stores, taken entirely from the base map.
 */
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeFileStoreNhibMap : BaseFileStoreNhibMap<EmployeeFileStore, Employee>
    {
    }
}
