/*
 * Adds a generator sort group to the entity tree comparer, holding the cash flows and the
 * description, and registers it through AddAfterOtherGroup; subclasses extend that group by
 * overriding AddPropsToCfGrp.
 */
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tech.BL.EntityTree;
using System;

namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    /// <summary>
    /// Настройки сравнения для дерева
    /// </summary>
    public abstract class CashFlowsGeneratorTreeComparer<TEnt> : EntityTreeComparer<TEnt>
        where TEnt: CashFlowsGenerator
    {
        protected override void Init()
        {
            // The group is filled before it is registered, and both happen before base.Init; an
            // override receives this fresh group and should call the base to keep CashFlows and
            // GeneratorDescription.
            var cfGrp = new EntityTreeSortGroup<TEnt>();
            this.AddPropsToCfGrp(cfGrp);
            this.AddAfterOtherGroup(cfGrp);
            base.Init();
        }

        /// <summary>
        /// Добавить свойства в группу cfInfoGrp
        /// </summary>
        /// <param name="cfInfoGrp">Группа свойств</param>
        protected virtual void AddPropsToCfGrp(EntityTreeSortGroup<TEnt> cfInfoGrp)
        {
            if (cfInfoGrp == null)
            {
                throw new ArgumentNullException(nameof(cfInfoGrp));
            }

            //Денежные потоки
            cfInfoGrp.AddProperty(e => e.CashFlows);
            //Описание
            cfInfoGrp.AddProperty(e => e.GeneratorDescription);
        }
    }
}
