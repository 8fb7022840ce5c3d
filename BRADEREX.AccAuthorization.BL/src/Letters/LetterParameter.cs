/*
 * A name-value parameter belonging to an AccAuthLetterUserTemplate, with an int key through
 * CmpPsevdoOwned. It also carries a sub-suffix.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using static BRADEREX.AccAuthorization.BL.SR.Keys_SR;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    [DisplayResource( typeof( SR ) )]
    [ClassId( "7ADD3CEE-03CF-4DEB-A030-519E9C9F4F65" )]
    public class LetterParameter : CmpPsevdoOwned<int, AccAuthLetterUserTemplate>
    {
        public virtual string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Value is held as a string whatever the parameter means.
        /// </summary>
        public virtual string Value
        {
            get;
            set;
        }

        public virtual string SubSuffix
        {
            get;
            set;
        }
    }
}
