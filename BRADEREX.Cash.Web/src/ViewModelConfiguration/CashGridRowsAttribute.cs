using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;

namespace BRADEREX.Cash.Web.ViewModelConfiguration
{
    /// <summary>
    /// Carries the builder of a structure's row tree (SetCashGridRows) to the _CashGridRows editor, which reads it with
    /// GetModelAttribute and builds the nodes for the structure's type and its checked rows.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CashGridRowsAttribute : Attribute
    {
        private readonly Func<CashGridType, ISet<CashGridRow>, List<CashTreeNode>> _getRows;

        public CashGridRowsAttribute(Func<CashGridType, ISet<CashGridRow>, List<CashTreeNode>> getRows)
        {
            _getRows = getRows ?? throw new ArgumentNullException(nameof(getRows));
        }

        public List<CashTreeNode> GetRows(CashGridType type, ISet<CashGridRow> rows) => _getRows(type, rows);
    }
}
