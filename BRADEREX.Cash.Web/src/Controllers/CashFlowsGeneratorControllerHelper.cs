/*
 * Recalculates the cash flows of a generator for display without saving them. The generic overload
 * clears the first-level cache for the generator and CashFlow types. It then loads the stored
 * generator with its flows, or a new template, and detaches both from the session. Next it maps
 * the posted view model onto that copy and runs the generator business logic. The flows are
 * returned as view models.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.Web.Models.CashGrid;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Controllers
{
	internal static class CashFlowsGeneratorControllerHelper
	{
		internal static void RecalculateFlows<T>(T entity, bool isNewEntity = true) where T : CashFlowsGenerator
		{
			// For a new generator every flow's ValueDate is reset to DateTime.MinValue before the
			// business logic recalculates it.
			if (isNewEntity)
				foreach (var cashFlow in entity.CashFlows)
					cashFlow.ValueDate = default(DateTime);

			IocContainer.Get<ICashFlowsGeneratorBL<T>>().RecalculateFlows(entity);
		}

		internal static HashSet<CashFlowModel> RecalculateFlows<T, TVM>(EntityWithExtenders<TVM, long> entityWithExtenders)
			where T : CashFlowsGenerator
			where TVM : T
		{
			var session = IocContainer.Get<ISessionHelper>();
			// Clearing both caches makes the Get below read the generator and its flows again
			// instead of reusing instances already in the session.
			session.Evict1stLevelCacheByType<T>();
			session.Evict1stLevelCacheByType<CashFlow>();
			var repository = IocContainer.Get<IRepository<T, long>>();
			// The flows are a relation of the generator (not its details): loaded with it, as the loop below walks them once it is evicted.
			var entity = repository.Get(entityWithExtenders.Entity.Id, EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations)
				?? repository.CreateNewTemplate();

			// The generator and each flow are detached, so the mapping and the recalculation do
			// not write to stored records.
			session.Evict(entity);
			foreach(var cf in entity.CashFlows)
				session.Evict(cf);

			IocContainer.Get<IMapperHelper>().GlobalMapper.Map(entityWithExtenders.Entity, entity);

			// IsEntityTransient is true when no stored generator was found and a template was
			// used. Only then are the value dates reset.
			RecalculateFlows(entity, session.IsEntityTransient(entity));

			var cashFlows = new HashSet<CashFlowModel>();
			// Flows are collected into a HashSet, so flow models that compare equal appear only
			// once.
			ViewModelHelper.Mapper.Map(entity.CashFlows, cashFlows);

			return cashFlows;
		}
	}
}
