using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.ExportImport;

#region using

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// This class is used to configure which properties of Account can be exported and imported, as well as which of them are required.
    /// Instance of this class is created in EntityExportImportConfiguration (created once for each entity)
    /// </summary>
    public class AccountExportImportFields : ExportImportFieldsConfig<Account>
    {
        #region Constructors

        public AccountExportImportFields()
        {
			// Identifiers excluded properties
            Exclude(new PropertyPathInfo(typeof(Account), "Identifiers.ValueNoCS"), ImpExpPropExcuded.Both);
			// Identifiers excluded properties
            Exclude(new PropertyPathInfo(typeof(Account), "Identifiers.CSIban"), ImpExpPropExcuded.Both);
			// Identifiers excluded properties
            Exclude(new PropertyPathInfo(typeof(Account), "Identifiers.CSNational"), ImpExpPropExcuded.Both);
			// Identifiers excluded properties
            Exclude(new PropertyPathInfo(typeof(Account), "Identifiers.IdentifierGroup"), ImpExpPropExcuded.Both);
            // IsInterco and AccOwnerType are neither exported nor imported.
            Exclude(e => e.IsInterco, ImpExpPropExcuded.Both);
            Exclude(e => e.AccOwnerType, ImpExpPropExcuded.Both);
            // Contact may be missing; Currency and AccOwner must be present.
            NotRequired(e => e.Contact);
            NotRequired(e => e.Contact.Id);
            NotRequired(e => e.Active);
            Required(e => e.AccOwner);
            Required(e => e.Code);
            Required(e => e.Currency);
            Required(e => e.Currency.Id);
        }

        #endregion
    }
}
