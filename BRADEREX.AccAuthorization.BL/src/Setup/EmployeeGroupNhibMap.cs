/*
 * Maps EmployeeGroup to table EMPGRP with read-write second-level caching, and maps its Employees
 * set as many-to-many; Inverse(false) makes the group the side whose changes NHibernate writes to
 * the link rows.
 */
using MiroLin.BL;

namespace BRADEREX.AccAuthorization.BL.Setup
{
    public class EmployeeGroupNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<EmployeeGroup>
    {
        public EmployeeGroupNhibMap()
        {
            this.TableName("EMPGRP");
            
            this.Set(s => s.Employees, colmap => {
                colmap.Inverse(false);
            }, map => {
                map.ManyToMany();
            });
            this.Cache(c =>
                           {
                               c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
                           });
        }
    }
}
