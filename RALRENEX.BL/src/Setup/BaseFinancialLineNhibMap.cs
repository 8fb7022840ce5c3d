/*
 * Maps BaseFinancialLine with NHibernate by code as a joined subclass in table FNLINE, keyed by
 * FINLINE_ID. Details and Fees are inverse sets that are saved and deleted along with the line.
 * The four scoping sets each use their own many-to-many link table, which the line writes.
 * IsLinkedToTrn is left out of the mapping.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.FinLine.Fees;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Setup;

public class BaseFinancialLineNhibMap : JoinedSubclassMapping<BaseFinancialLine> {
    public const string TABLE_NAME = "FNLINE";

    public BaseFinancialLineNhibMap() {
        this.TableName(TABLE_NAME);
        this.TablePKColName("FINLINE_ID");
        //.Mapping fo component
        this.TableName(t => t.MaturityDates, "");
        this.BasePropName(t => t.Rates, "RT");

        // details
        Set(x => x.Details, prop => {
            // Inverse(true) leaves the foreign key to the detail side, so the line does not issue
            // updates for it.
            prop.Inverse(true);
            // DeleteOrphans also deletes a detail row as soon as it is removed from the set, not
            // only when the line itself is deleted.
            prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
        });

        // TREASURY TRANSACTION TYPES
        this.TableName(x => x.TrnTypes, "FNLINE2TRNTP");
        this.TableName(x => x.Companies, "FNLINE2CMPS");
        this.TableName(x => x.CounterpartyBranches, "FNLINE2BRNCH");
        this.TableName(x => x.Accounts, "FNLINE2ACCS");

        // Inverse(false) makes the line the side that inserts and deletes the link table rows.
        Set(x => x.TrnTypes, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
        Set(x => x.Companies, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
        Set(x => x.CounterpartyBranches, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });
        Set(x => x.Accounts, colmap => { colmap.Inverse(false); }, map => { map.ManyToMany(); });

        this.TableName(x => x.Fees, "FNLINE_FS");

        Set(x => x.Fees, prop => {
            prop.Inverse(true);
            prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
        });

        this.NotMapped(x => x.IsLinkedToTrn);
    }

}
