/*
 * Secured repository for user letter templates; cloning builds a new template from an existing
 * one.
 */
using System;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL;

namespace BRADEREX.AccAuthorization.BL.Letters
{
	public class LetterUserTemplateRepository : RepositorySecured<LetterUserTemplate, int>
	{
		/// <summary>
		/// Throws on null input. Copies the description and every header, footer, page-header and
		/// page-footer field. Both detail sections go through LetterTemplateDetail.Copy, so the
		/// clone gets its own detail chains and does not share them with the source.
		/// </summary>
		protected override LetterUserTemplate CloneImpl(LetterUserTemplate entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException(nameof(entity));
			}
			return new LetterUserTemplate
			{
				Description = entity.Description,
				HeaderTemplateContent = entity.HeaderTemplateContent,

				DtTmpl = LetterTemplateDetail.Copy(entity.DtTmpl),
				DtCnc = LetterTemplateDetail.Copy(entity.DtCnc),
				GeneralInfoTemplateContent = entity.GeneralInfoTemplateContent,
				FooterTemplateContent = entity.FooterTemplateContent,

				PageHeaderTemplateContent = entity.PageHeaderTemplateContent,
				PageHeaderStartPage = entity.PageHeaderStartPage,
				PageFooterTemplateContent = entity.PageFooterTemplateContent,
				PageFooterStartPage = entity.PageFooterStartPage
			};
		}
	}
}
