/*
 * Adds an extension method for chained view model configuration that attaches a grid-rows
 * attribute to a property descriptor and returns the same descriptor.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Cash.Web.ViewModelConfiguration
{
    public static class CashGridRowsPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetCashGridRows(this PropertyMetadataDescriptor propertyDescriptor,
            Func<CashGridType, ISet<CashGridRow>, List<CashTreeNode>> delegatFunc)
        {
            // A null descriptor fails at once, before any attribute is created.
            if (propertyDescriptor == null)
                throw new ArgumentNullException("propertyDescriptor");

            // The delegate is wrapped as given without a null check, and it builds the tree nodes
            // from a grid type and a set of rows.
            propertyDescriptor.AddAttribute(new CashGridRowsAttribute(delegatFunc));

            return propertyDescriptor;
        }
    }
}
