/*
 * A generic rolling step for an owner type TOwner. It adds free-text Description and Formula
 * strings to the CmpPsevdoOwned<int, TOwner> base.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;


namespace BRADEREX.Cash.BL.Setup
{
    public class RollingStep<TOwner> : CmpPsevdoOwned<int, TOwner>
    {
        #region Virtual properties

        public virtual string Description { get; set; }
        public virtual string Formula { get; set; }
        
        #endregion Virtual properties
    }

}
