/*
 * Registers one group of AccAuth properties with the entity tree comparer, from pack code through
 * origin template description, and places it before any other group.
 */
using System.Linq.Expressions;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    public class AccAuthTreeComparer : EntityTreeComparer<AccAuth>
	{
        protected override void Init()
        {
            // This one group holds all seventeen properties added here.
            var augrp = new EntityTreeSortGroup<AccAuth>();

            augrp.AddProperty(e => e.PackCode);
            augrp.AddProperty(e => e.Notes);
            augrp.AddProperty(e => e.StartDate);
            augrp.AddProperty(e => e.EndDate);
            augrp.AddProperty(e => e.Account);
            augrp.AddProperty(e => e.Delegatee);
            augrp.AddProperty(e => e.Signature);
            augrp.AddProperty(e => e.Document);
            augrp.AddProperty(e => e.LimitMin);
            augrp.AddProperty(e => e.LimitMax);
            augrp.AddProperty(e => e.Currency);
            augrp.AddProperty(e => e.Period);
            augrp.AddProperty(e => e.OperationType);
            augrp.AddProperty(e => e.EmpGroup);
            // Delegators is a collection, so the group covers the delegator set as well as the
            // scalar fields.
            augrp.AddProperty(e => e.Delegators);
            augrp.AddProperty(e => e.Status);
            augrp.AddProperty(e => e.OriginTemplateDescription);

            AddBeforeOtherGroup(augrp);
        }
    }
}
