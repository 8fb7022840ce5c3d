/*
 * Core web category with code "notdefined", a fixed static identifier and display text taken from
 * the NotDefined localized string. All instances report the same CategoryUID.
 */
using System;
using System.Linq.Expressions;

namespace MiroLin.Web.Modularity
{
    public class NotDefinedCategory : CoreWebCategory
    {
        public override Expression<Func<string>> LocalizationExpr()
        {
            return () => Tech.BL.SR.NotDefined;
        }

        private static readonly Guid _categoryUid = new Guid("D04611BD-EFC6-4712-9F99-AC77737FD745");

        public override Guid CategoryUID
        {
            get { return _categoryUid; }
        }

        public override string CategoryCode
        {
            get { return "notdefined"; }
        }
    }
}
