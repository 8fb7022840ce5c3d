using MiroLin.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    /// <summary>
    /// CompanyDto is an IEntity only for the OData service: it has no table.
    /// </summary>
    class CompanyDtoNhibMap : ClassMapping<CompanyDto>
    {
        public CompanyDtoNhibMap()
        {
            this.NotMapped();
        }
    }
}
