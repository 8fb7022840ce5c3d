/*
 * Declares the types setup category with a fixed id, the code "types" and a localized name. It
 * also publishes the card orders 41 and 42 for attachment types and roles.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL
{
    public class TypeCategoryStp : BaseGSCategoryStp
    {
        /// <summary>Orders of the attachment type and role cards in the category.</summary>
        public const byte AttachmentType = 41, AttachmentRole = 42;

        #region Overrids

        public override Guid CategoryUID => new Guid("E3AC9F23-92B0-4E82-9CE7-5A4D9C570329");

        public override String CategoryCode => "types";

        public override Expression<Func<String>> LocalizationExpr()
        {
            return () => MiroLin.Tech.BL.SR.Types;
        }
        #endregion
    }
}
