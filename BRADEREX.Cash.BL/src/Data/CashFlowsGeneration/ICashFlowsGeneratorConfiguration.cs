/*
 * Declares a configuration that lists, as property expressions, the properties of a generator type
 * that are used in flow generation.
 */
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public interface ICashFlowsGeneratorConfiguration<TTrn> where TTrn : CashFlowsGenerator
    {
        Expression<Func<TTrn, Object>>[] GetPropsUsedInGeneration();
    }
}
