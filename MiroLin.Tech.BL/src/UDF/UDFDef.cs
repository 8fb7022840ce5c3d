using System;
using System.Collections.Generic;
using System.Globalization;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Tickets;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.UDF
{
    public enum UDFDataType
    {
        String, Number, DateTime, Bool, Reference, Template
    }

    /// <summary>How a user-defined field gets its value: entered (None), by script, by the first true condition, or by a template.</summary>
    public enum UdfCalculatedValueMode
    {
        None, Script, ByCondition, Template
    }

    /// <summary>When a calculated field's value is computed again.</summary>
    public enum UdfRecalculationType
    {
        None
    }

    /// <summary>A type of user-defined field: its data type and format.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("B7E2D4A9-3C61-4F85-9A0E-5D8C1F6B2E47")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    [LookupEntity(false)]
    public class UDFType : EntityVersioned<long>, IUDFTpBase
    {
        public virtual string Code { get; set; }
        public virtual string Caption { get; set; }
        public virtual UDFDataType DType { get; set; }
        public virtual int Length { get; set; }
        public virtual byte Decimals { get; set; }
        public virtual bool MultiLine { get; set; }
        public virtual bool ByDictionary { get; set; }
        /// <summary>Referenced entity type (Reference fields).</summary>
        public virtual Type EntityType { get; set; }
        public virtual UserProfile Profile { get; set; }
        public virtual bool ZeroAllowed { get; set; }
        public virtual bool NegativeAllowed { get; set; }
        public virtual string Notes { get; set; }
    }

    /// <summary>A user-defined field of an entity: its type, place (EntityPath "classId[#path]"), default and calculation.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("4A9C7E12-6B3D-4E58-8F21-C0D5B9A3E764")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UDFDef : EntityVersioned<int>, IUDFDef
    {
        public virtual UDFType UDFTp { get; set; }
        public virtual string Entity { get; set; }
        public virtual string EntityPath { get; set; }
        public virtual int Order { get; set; }
        public virtual bool IsRequired { get; set; }
        public virtual bool IsReadOnly { get; set; }
        public virtual UdfRecalculationType RecalculationType { get; set; }
        public virtual string DefaultVal { get; set; }
        public virtual string CalculatedVal { get; set; }
        public virtual string ValidationScript { get; set; }
        public virtual UdfCalculatedValueMode ValueMode { get; set; }
        public virtual ISet<UdfDefValueByCondition> Condition2Values { get; set; } = new HashSet<UdfDefValueByCondition>();
        public virtual TicketTemplate CalcTemplate { get; set; }

        [SkipPropertyInMapping] IUDFTpBase IUDFDefBase.UDFTpBase => UDFTp;

        public virtual Guid GetEntityClassId() => Guid.Parse(EntityPath.Split('#')[0]);

        /// <summary>DefaultVal as a value of the field's data type (invariant culture), or null when it does not parse.</summary>
        public static object ParsedDefVal(UDFDef def)
        {
            var s = def.DefaultVal;
            var inv = CultureInfo.InvariantCulture;
            switch (def.UDFTp.DType)
            {
                case UDFDataType.Number: return decimal.TryParse(s, NumberStyles.Number, inv, out var d) ? d : null;
                case UDFDataType.DateTime: return DateTime.TryParse(s, inv, DateTimeStyles.None, out var dt) ? dt : null;
                case UDFDataType.Bool: return bool.TryParse(s, out var b) ? b : null;
                default: return s;
            }
        }
    }

    /// <summary>The value a ByCondition field takes when its condition holds; conditions are tried in Order.</summary>
    [ClassId("C3F81B56-9D2E-4A07-B6E4-8A1D5C7F0B93")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UdfDefValueByCondition : CmpPsevdoOwned<long, UDFDef>
    {
        public virtual int Order { get; set; }
        public virtual EntityCondition Condition { get; set; }
        public virtual string ConditionResultValue { get; set; }
        public virtual string Value { get; set; }
    }
}
