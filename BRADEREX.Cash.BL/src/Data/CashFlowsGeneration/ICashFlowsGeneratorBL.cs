/*
 * Declares the business logic for entities that generate cash flows. The generic interface covers
 * checking, creating, syncing, deleting and recalculating flows and setting up a clone. The
 * non-generic base reacts to updates and initialization of single flows.
 */
using System.Collections.Generic;
namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public interface ICashFlowsGeneratorBL<T> : ICashFlowsGeneratorBL where T : CashFlowsGenerator
    {
        bool IsCanCreateCashFlows(T entity);
        bool CreateCashFlows(T entity);
        void InitCloned(T entity, T clonedEntity);
        void SyncCashFlows(T entity);
        void DeleteCashFlows(T entity);
        void RecalculateFlows(T entity);
    }

    public interface ICashFlowsGeneratorBL
    {
        void OnCashFlowUpdate(CashFlow cashFlow);
        void OnCashFlowInitialize(ICashFlowInitializer cashFlowInitializer, CashFlow cashFlow, bool isEntityTransient, IList<string> dirtyProperties,out string[] skipInitializationForProperties);
    }
}
