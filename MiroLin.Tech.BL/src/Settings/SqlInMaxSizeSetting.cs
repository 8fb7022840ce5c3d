using System;
using MiroLin.BL.DB;

namespace MiroLin.Tech.BL.Settings
{
    /// <summary>Largest number of values written as an IN list (SqlInStatementHelper.MaxInParamsCount); above it the values go through a table.</summary>
    public class SqlInMaxSizeSetting : BaseSetting<int>, ISqlInMaxSizeSetting
    {
        public SqlInMaxSizeSetting() : base(new Guid("5D0E7B1C-8A42-4F6B-9C3E-2B71A6D4F905"), SettingDefLevel.Global, true) { }

        public override int DefaultValue => 1000;
        public override int ValueFromString(string str) => int.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
    }
}
