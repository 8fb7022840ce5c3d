/*
 * Sets the comparison order for payment transfer properties in three groups. The main group gets
 * the rate fields after the inherited ones through the AddPropsToMainGrp override. Init then adds
 * an additional group placed before the other groups and a technical group placed after them. Each
 * group-filling method is virtual, so derived comparers can extend a group.
 */
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.EntityTree;
using System;
using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public abstract class PaymentTransferBasePropertiesTreeComparer<TEnt>
        : TransactionPropertiesTreeComparer<TEnt>
        where TEnt : PaymentTransferBaseProperties
    {
        protected override void Init()
        {
            // The inherited setup runs first, so the two groups built below are added after it.
            base.Init();

            var addGrp = new EntityTreeSortGroup<TEnt>();
            AddPropsToAdditionalGrp(addGrp);
            AddBeforeOtherGroup(addGrp);

            var techGrp = new EntityTreeSortGroup<TEnt>();
            AddPropsToTechGrp(techGrp);
            AddAfterOtherGroup(techGrp);
        }

        protected override void AddPropsToMainGrp(EntityTreeSortGroup<TEnt> mainAmtGrp)
        {
            if (mainAmtGrp == null)
            {
                throw new ArgumentNullException(nameof(mainAmtGrp));
            }
            // Base fields are added first, so the applied rate, quotation place and rate date
            // follow them in the main group.
            base.AddPropsToMainGrp(mainAmtGrp);
            mainAmtGrp.AddProperty(p => p.AppliedRate);
            mainAmtGrp.AddProperty(p => p.QP);
            mainAmtGrp.AddProperty(p => p.RateDate);
        }

        /// <summary>
        /// Derived comparers that override this should call it to keep these four fields.
        /// </summary>
        protected virtual void AddPropsToAdditionalGrp(EntityTreeSortGroup<TEnt> addGrp)
        {
            if (addGrp == null)
            {
                throw new ArgumentNullException(nameof(addGrp));
            }
            addGrp.AddProperty(p => p.InstructionPriority);
            addGrp.AddProperty(p => p.EconomicType);
            addGrp.AddProperty(p => p.Country);
            addGrp.AddProperty(p => p.Reasons);
        }

        /// <summary>
        /// Reference and Origin sit in the trailing technical group.
        /// </summary>
        protected virtual void AddPropsToTechGrp(EntityTreeSortGroup<TEnt> techGrp)
        {
            if (techGrp == null)
            {
                throw new ArgumentNullException(nameof(techGrp));
            }
            techGrp.AddProperty(p => p.Reference);
            techGrp.AddProperty(p => p.Origin);
        }
    }
}
