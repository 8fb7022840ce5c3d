/*
 * A field belonging to an AccAuthLetterUserTemplate, with an int key through CmpPsevdoOwned. It
 * carries a name, a suppression flag and a sub-suffix.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using static BRADEREX.AccAuthorization.BL.SR.Keys_SR;
using MiroLin.BL.Localization;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    [DisplayResource( typeof( SR ) )]
    [ClassId( "5C61E101-F9FF-4031-B3FB-923424E7160C" )]
    public class LetterField : CmpPsevdoOwned<int, AccAuthLetterUserTemplate>
    {
        public virtual string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Suppressed is a plain flag with no logic in this class.
        /// </summary>
        public virtual bool Suppressed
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
