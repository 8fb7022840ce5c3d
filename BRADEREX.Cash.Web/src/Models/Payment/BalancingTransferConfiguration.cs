/*
 * Configures balancing transfers on top of the payment-transfer base configuration by appending
 * the three view-model properties in _props to two lists the base already builds. One list holds
 * the properties excluded from batch update, the other the properties used in generation. The
 * generation list also receives Participants.AccToCr.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Data;


namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferConfiguration : PaymentTransferBaseConfiguration<BalancingTransfer, BalancingTransferVM,
        BalancingTransferParticipants, BalancingTransferProperties>
    {
        /// <summary>
        /// Shared by both overrides, so a property added here is excluded from batch update and
        /// also treated as a generation input.
        /// </summary>
        private static readonly List<Expression<System.Func<BalancingTransferVM, object>>> _props = new List<Expression<System.Func<BalancingTransferVM, object>>>()
        {
            t=>t.CntrvAmount,
            t=>t.CntrvAmountCre,
            t=>t.CreateInterco,
        };
        
        public override Expression<System.Func<BalancingTransferVM, object>>[] GetPropsExcludedFromBatchUpdate()
        {
            // The base array is turned into a list so its result is extended rather than replaced,
            // with the base entries kept first.
            var list = base.GetPropsExcludedFromBatchUpdate().ToList();
            list.AddRange(_props);
            return list.ToArray();
        }

        public override Expression<System.Func<BalancingTransferVM, object>>[] GetPropsUsedInGeneration()
        {
            var list = base.GetPropsUsedInGeneration().ToList();
            list.AddRange(_props);
            
            // Added only to the generation list and not to the batch-update exclusions.
            list.Add(t=> t.Participants.AccToCr);
            
            return list.ToArray();
        }
    }        
}
