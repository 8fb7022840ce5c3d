/*
 * Holds the wording of a letter template as plain string properties on a long-keyed entity: the
 * sender section, recipient and object phrases, a code phrase, four body phrases and two closing
 * phrases.
 */
using BRADEREX.AccAuthorization.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Letters {
    [ClassId("7255AF50-BCCE-499D-B600-2A0086F37BF2")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(ManagementCategoryAuth), EntityUsage.AllPossible, order: 20)]
    public class LetterTemplate : EntityWithWarnAndXEye<long> {
        /// <summary>
        /// TemplateCode is the only property here that is not letter text.
        /// </summary>
        public virtual string TemplateCode { get; set; }
        public virtual string SenderSectionTitle { get; set; }
        public virtual string SenderDepartmentName { get; set; }
        public virtual string SenderTelephonePhrase { get; set; }
        public virtual string SenderTelephone { get; set; }
        public virtual string SenderPlace { get; set; }
        public virtual string RecipientAttPhrase { get; set; }
        public virtual string ObjectPhrase { get; set; }
        public virtual string ObjectTitle { get; set; }
        public virtual string BSDCodePhrase { get; set; }
        /// <summary>
        /// The body and polite phrases are numbered slots. This class enforces no order, length or
        /// required value on them.
        /// </summary>
        public virtual string BodyPhrase1 { get; set; }
        public virtual string BodyPhrase2 { get; set; }
        public virtual string BodyPhrase3 { get; set; }
        public virtual string BodyPhrase4 { get; set; }
        public virtual string PolitePhrase1 { get; set; }
        public virtual string PolitePhrase2 { get; set; }
    }
}
