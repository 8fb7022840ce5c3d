/*
 * Sets how rule entity trees are ordered and compared. Init builds two sort groups: the main group
 * holds rule settings and elements and is registered before the other groups; the technical group
 * holds params and processes and is registered after them. Both groups are filled before they are
 * registered.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL.EntityTree;

namespace MiroLin.Tech.BL.RecEngine
{
    public abstract class RcnRuleBaseTreeComparer<TRule, TPrm, TElement, TProcess, TProc2Rule>
        :EntityTreeComparer<TRule>
        where TRule : RcnRuleBase<TRule, TPrm, TElement, TProcess, TProc2Rule>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TElement : RcnRuleElementBase<TRule>
        where TProcess :  RcnProcessBase<TProcess, TRule, TProc2Rule>
        where TProc2Rule: RcnProc2RuleBase<TProcess, TRule>
    {
        protected override void Init()
        {
            // Each group is fully configured before it is registered, so whatever the registration
            // call reads already sees every selector.
            var mainGrp = new EntityTreeSortGroup<TRule>();
            ConfigureMainGrp(mainGrp);
            AddBeforeOtherGroup(mainGrp);

            var techGrp = new EntityTreeSortGroup<TRule>();
            ConfigureTechGrp(techGrp);
            AddAfterOtherGroup(techGrp);
        }

        /// <summary>
        /// Virtual so that a derived comparer can add selectors to the main group or replace them.
        /// </summary>
        protected virtual void ConfigureMainGrp(EntityTreeSortGroup<TRule> mainGrp)
        {
            if (mainGrp == null) throw new ArgumentNullException("mainGrp");
            // Value-type properties are boxed to object by the selectors' conversion, so each
            // fits the same object-returning expression shape as the collection selectors.
            mainGrp.AddProperty(e => e.RuleType);
            mainGrp.AddProperty(e => e.IsMetaRule);
            mainGrp.AddProperty(e => e.IsSimplifiedRule);
            mainGrp.AddProperty(e => e.StatementRelation);
            mainGrp.AddProperty(e => e.Ent1GroupingType);
            mainGrp.AddProperty(e => e.Ent2GroupingType);
            mainGrp.AddProperty(e => e.UseSmartGrouping);
            mainGrp.AddProperty(e => e.MaxGroupCapacity);
            // Elements is a collection; it sits in the main group with the scalar rule settings.
            mainGrp.AddProperty(e => e.Elements);
        }

        protected virtual void ConfigureTechGrp(EntityTreeSortGroup<TRule> techGrp)
        {
            if (techGrp == null) throw new ArgumentNullException("techGrp");
            techGrp.AddProperty(e => e.Params);
            techGrp.AddProperty(e => e.Processes);
        }
    }
}
