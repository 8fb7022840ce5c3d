/*
 * Account repository that accepts every activation and deactivation request. Before each update it
 * runs the real-account update helper on the entity, followed by the base update logic.
 */
#region using

using System;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL;
using MiroLin.Tools;

#endregion

namespace BRADEREX.GeneralSetup.BL
{
    public class CompanyAccountRepository : AccountBaseRepository<Account, AccountDeactivationModel>
    {
        #region Methods

        /// <summary>
        /// Returns true for any model, with no checks and no changes to the entity.
        /// </summary>
        public override bool Activate(AccountDeactivationModel model, Account entity)
        {
            return true;
        }

        public override bool Deactivate(AccountDeactivationModel model, Account entity)
        {
            return true;
        }

        protected override void BeforeUpdate(Account entity, bool isNew)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // The helper runs before the base step, so the base logic sees its changes.
            RealAccountHelper<Account, BankAccountIdentifierC>.OnUpdate(entity);

            base.BeforeUpdate(entity, isNew);            
        }

        #endregion
    }
}
