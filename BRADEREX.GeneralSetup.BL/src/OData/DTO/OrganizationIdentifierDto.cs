/*
 * Gives each owner kind an OData DTO for its organization identifiers: counterparty, company, bank
 * branch and bank. Each is tied by DtoEntity to its identifier entity and shares a generic base
 * with an int id.
 */
using System;
using MiroLin.OData;
using MiroLin.OData.DTO;
using MiroLin.OData.Edm;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    [DtoEntity(typeof(OrganizationIdentifierCP))]
    internal class OrganizationIdentifierCPDto : OrganizationIdentifierDto<int>
    {

    }

    [DtoEntity(typeof(OrganizationIdentifierC))]
    internal class OrganizationIdentifierCDto : OrganizationIdentifierDto<int>
    {

    }

    [DtoEntity(typeof(OrganizationIdentifierBB))]
    internal class OrganizationIdentifierBBDto : OrganizationIdentifierDto<int>
    {

    }

    [DtoEntity(typeof(OrganizationIdentifierB))]
    internal class OrganizationIdentifierBDto : OrganizationIdentifierDto<int>
    {

    }

    /// <summary>
    /// Holds the main flag plus the type and code taken from the linked identifier, which the
    /// AutoMapper profile copies in both directions.
    /// </summary>
    internal class OrganizationIdentifierDto<TId> : IDtoEntity<TId>
    {
        public TId Id { get; set; }

        public virtual bool Main { get; set; }

        public virtual IdentifierType Type { get; set; }

        public virtual string IdentifierCode { get; set; }
    }
}
