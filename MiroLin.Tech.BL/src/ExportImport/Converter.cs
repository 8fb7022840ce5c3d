using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>A value conversion of import/export: in a field of Ref, LeftValue1 (and LeftValue2, joined by Delimiter) becomes RightValue.</summary>
    [ClassId("2ADAFC30-0BC0-42F7-9BB4-A2B29303E6BD")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class Converter : EntityVersioned<long>
    {
        public virtual string Ref { get; set; }
        public virtual StructureUsageType UsedIn { get; set; }
        public virtual string Delimiter { get; set; }
        public virtual string LeftValue1 { get; set; }
        public virtual string LeftValue2 { get; set; }
        public virtual string RightValue { get; set; }
    }
}
