/*
 * Maps five party and grouping dimensions to the temp-table column name, database column and SQL
 * type that the loader uses for its temporary table. The map is then passed with the filter and
 * Company to the base FilterTrnFieldsByOutstandingFilter.
 */
using System.Collections.Generic;
using RALRENEX.BL.Data.Portlets.Outstanding;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    public class BalanceTrnFieldsManagment
        : DiTrnFieldManagmentBase<BalanceSheetNotesFilter, BalanceSheetNotesDto, BalanceSheetNotesValueObject, BalanceSheetNotesRights>
    {
        public BalanceTrnFieldsManagment(BalanceSheetNotesFilter filter, DiOutstandingDbFieldsManagment dbFields)
        {
            // Database names are read through lambdas, so they reflect whichever transaction type
            // dbFields was last initialised for.
            this._trnFieldByDimension = new Dictionary<DiOutstandingDimension, FieldInformation>
            {
                [DiOutstandingDimension.Company] = new FieldInformation("[COMPANY]", () => dbFields.COMPANY, "[INT]"),
                [DiOutstandingDimension.CounterParty] = new FieldInformation("[CNTRPRTY]", () => dbFields.CONTERPARTY, "[INT]"),
                [DiOutstandingDimension.Intermediary] = new FieldInformation("[INTRMDR]", () => dbFields.INTERMIDIARY, "[INT]"),
                [DiOutstandingDimension.Portfolio] = new FieldInformation("[PORTFOLIO]", () => dbFields.PORTFOLIO, "[NVARCHAR](255)"),
                [DiOutstandingDimension.Folder] = new FieldInformation("[FOLDER_CODE]", () => dbFields.FOLDER, "[NVARCHAR](255)"),
            };

            this.FilterTrnFieldsByOutstandingFilter(filter, new List<DiOutstandingDimension> { DiOutstandingDimension.Company });
        }
    }
}
