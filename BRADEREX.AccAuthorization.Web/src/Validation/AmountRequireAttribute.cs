/*
 * Attribute whose error text is the MaximumRequired resource, read once into Message and also
 * given by key to the localizing base.
 */
using BRADEREX.AccAuthorization.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.AccAuthorization.Web.Validation
{
    public sealed class AmountRequireAttribute : LocalizedMessageAttribute, IRuleArgs
    {
        public string Message { get; set; }= SR.MaximumRequired;

        public AmountRequireAttribute()
            : base("MaximumRequired", typeof(SR))
        {
        }  
    }
}
