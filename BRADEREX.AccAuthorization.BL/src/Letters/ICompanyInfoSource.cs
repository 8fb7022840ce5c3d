/*
 * Declares the company fields that a letter data source exposes as read-write strings. It also
 * declares an enum naming the fields of a letter template detail group.
 */
namespace BRADEREX.AccAuthorization.BL.Letters
{
    public interface ICompanyInfoSource
    {
        string CompanyDescription { get; set; }
        string CompanyLegalStatus { get; set; }
        string CompanyIdentifier { get; set; }
        string CompanyIdentifierCode { get; set; }
        string CompanyAppartment { get; set; }
        string CompanyBuilding { get; set; }
        string CompanyStreet { get; set; }
        string CompanyCity { get; set; }
        string CompanyProvince { get; set; }
        string CompanyZip { get; set; }
        string CompanyCountry { get; set; }
        string CompanyAddressLine1 { get; set; }
        string CompanyAddressLine2 { get; set; }
        string CompanyCapital { get; set; }
    }

    /// <summary>
    /// Members get byte values from 0 in declaration order, so inserting or reordering members
    /// shifts the numbers of those after them.
    /// </summary>
    public enum LetterTemplateDetailGroupFields : byte
    {
        LimitMin,
        LimitMax,
        LimitMinInWords,
        LimitMaxInWords,
        Currency,
        Signature,
        SignatureGroup,
        OperationType,
        EmployeeGroup,
        Branch,
        Company
    }
}
