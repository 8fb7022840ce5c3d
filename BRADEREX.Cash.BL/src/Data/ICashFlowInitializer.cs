/*
 * Disposable helper that decides whether a cash flow should get a value date.
 */
using System;

namespace BRADEREX.Cash.BL.Data
{
    public interface ICashFlowInitializer : IDisposable
    {
        bool IsToSetValueDate(CashFlow entity);
    }
}
