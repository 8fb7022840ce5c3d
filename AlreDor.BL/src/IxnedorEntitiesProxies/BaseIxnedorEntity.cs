/*
 * Read-only contracts for entity proxies: a row-version byte array, contact details and postal
 * address fields, each exposed by a getter only, with no setters here.
 */
namespace AlreDor.BL.IxnedorEntitiesProxies
{
    public interface IBaseIxnedorEntity
    {
        byte[] RowVersion { get; }
    }

    public interface IContact
    {
        string Name { get; }

        string Department { get; }

        string Email { get; }

        string Phone { get; }

        string Fax { get; }
    }

    public interface IAddress
    {
        string StreetAddress1 { get; }

        string StreetAddress2 { get; }

        string City { get; }

        string ZipCode { get; }

        string Area { get; }

        string CountryCode { get; }
    }
}
