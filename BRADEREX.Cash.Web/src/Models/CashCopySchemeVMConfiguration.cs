/*
 * Excludes the copy scheme view model's Name and IsDefault properties from batch updates.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.Web.Models
{
    public class CashCopySchemeVMConfiguration : EntityConfiguration<CashCopySchemeVM>
    {
        public CashCopySchemeVMConfiguration()
        {
            Define(e => e.Name).SetExcludeFromBatchUpdate();
            Define(e => e.IsDefault).SetExcludeFromBatchUpdate();
        }
    }
}
