/*
 * Default card model for LetterUserTemplate entities keyed by int, with card name
 * LetterUserTemplateMCE, an empty layout name and LetterTemplatesViewModel as its view
 * configuration.
 */
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.Web.Models.Letters;
using MiroLin.Web.Models.CardModel;
using System;

namespace BRADEREX.AccAuthorization.Web.Models.Reports
{
    public class LetteUserTemplateCardModel : DefaultCardModel<LetterUserTemplate, int>
    {
        public override string GetCardName() => "LetterUserTemplateMCE";

        public override string GetLayoutName() => string.Empty;

        public override Type GetViewConfiguration() => typeof(LetterTemplatesViewModel);
    }
}
