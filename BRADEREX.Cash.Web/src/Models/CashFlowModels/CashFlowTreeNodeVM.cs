/*
 * Holds the flat data for one node of a cash flow tree and an extension that marks a property
 * descriptor with the custom data type "FeeTreeList".
 */
using System;
using System.ComponentModel.DataAnnotations;

using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.Web.Models.CashFlowModels
{
    public class CashFlowTreeNodeVM
    {
        public string Id { get; set; }

        /// <summary>
        /// Nullable, unlike the string Id, so a node can carry no parent flow Id.
        /// </summary>
        public long? ParentFlowId { get; set; }

        public string Account { get; set; }

        public string FlowCode { get; set; }

        public string BudgetCode { get; set; }

        public string Status { get; set; }

        public decimal Amount { get; set; }

        public string CurrencyId { get; set; }

        public string Description { get; set; }

        public string Reference { get; set; }

        public DateTime ValueDate { get; set; }

        public bool IsNotFee { get; set; }
    }

    internal static class TreeModelPropertyMetadataDescriptor
    {
        /// <summary>
        /// Written as an extension that returns the descriptor from SetCustomDataType, so it can
        /// sit in a Define(...) chain like those in the configurators.
        /// </summary>
        internal static PropertyMetadataDescriptor SetTreeModelProperty(this PropertyMetadataDescriptor propertyDescriptor)
        {
            return propertyDescriptor.SetCustomDataType("FeeTreeList");
        }
    }
}
