/*
 * Resolves the business-logic service for a generator type from the IoC container by closing
 * ICashFlowsGeneratorBL<> over that type.
 */
using System;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public static class CashFlowsGeneratorBLHlp
    {
        private static readonly Func<Type, Type> _genBLByGenType = CacheHelper.MemoizeGlobal<Type, Type>(tp => typeof(ICashFlowsGeneratorBL<>).MakeGenericType(tp),
                                                                                                         $"{nameof(CashFlowsGeneratorBLHlp)}#{nameof(_genBLByGenType)}", true);

        public static ICashFlowsGeneratorBL GetFor(Type generatorType)
        {
            // For example, GetFor(typeof(X)) requests ICashFlowsGeneratorBL<X>; if the resolved
            // object does not implement the non-generic interface, the cast throws
            // InvalidCastException.
            return (ICashFlowsGeneratorBL)IocContainer.Get(_genBLByGenType.Invoke(generatorType));
        }
    }
}
