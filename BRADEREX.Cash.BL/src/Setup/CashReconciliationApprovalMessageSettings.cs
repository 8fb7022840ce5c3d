/*
 * A tenant-level boolean setting that controls whether a message is shown after a Cash Master file
 * reconciliation is approved. Its description and default are fixed, and its stored text is
 * converted back to a bool.
 */
using System;
using MiroLin.Tech.BL.Settings;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Свойства отображения диалогового окна после успешного выполнения операции Approve сверки Cash Master file.
    /// </summary>
    public class CashReconciliationApprovalMessageSettings : BaseSetting<bool>
    {
        #region Overrides of BaseSetting<bool>
        
        public CashReconciliationApprovalMessageSettings()
        : base(new Guid("0D1FE02C-A85D-4638-9193-2FB54B470972"), SettingDefLevel.Tenant, false, MiroLin.Tech.BL.SR.Keys_SR.GetString, "SettingsRecEngine", "SettingShowRecApprovalMessage")
        {
        }
        
        public override string Description
        {
            get
            {
                return MiroLin.Tech.BL.SR.SettingShowRecApprovalMessageHint;
            }
        }

        /// <summary>
        /// The setting is off unless a tenant enables it.
        /// </summary>
        public override bool DefaultValue
        {
            get { return false; }
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case and throws on any other text or
        /// on null.
        /// </summary>
        public override bool ValueFromString(string str)
        {
            return bool.Parse(str);
        }
        
        #endregion
    }
}
