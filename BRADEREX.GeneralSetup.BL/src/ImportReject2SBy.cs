using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.GeneralSetup.BL
{
    // Extender of an import reject with the counterparty it concerns, written from the reject helpers and the web controller.
    [DisplayResource(typeof(SR))]
    [ClassId("659F0F94-A6DB-4D7D-BAC6-AB1306A8C581")]
    public class ImportReject2SBy : EntityExtender<ImportReject, long>
    {
        public virtual CounterParty CounterParty { get; set; }
        public virtual AccountBaseCompany Account { get; set; }
        public virtual Company Company { get; set; }
    }

    public class ImportReject2SByNhibMap : EntityExtenderNhibMap<ImportReject2SBy, ImportReject, long>
    {
        public ImportReject2SByNhibMap()
        {
            this.TableName("IMPREJ2SBY");
        }
    }
}
