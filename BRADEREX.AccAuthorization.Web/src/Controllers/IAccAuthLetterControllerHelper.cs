/*
 * Declares two contracts for delegation letters. The letter helper builds letter templates and
 * template view models, renders HTML into an EvoPdf Document, and loads letters by id or
 * predicate. It also sends a letter's document for electronic signing and checks its signing
 * status. The repository factory exposes one repository for letters, keyed by long, and two for
 * user templates, keyed by int.
 */
using System;
using System.Collections.Generic;

using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.Web.Models.ESign;
using BRADEREX.AccAuthorization.Web.Models.Letters;

using EvoPdf;

using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
	public interface IAccAuthLetterControllerHelper : IControllerHelper, IDisposable
	{
		string GetLetterTemplate(long id, string templateName, bool useRuleTemplate = false);
		LetterTemplatesViewModel GetLetterTemplatesModel(List<long> ids, string actionName = "ShowLetter", bool showTemplateByRuleLink = false, string byRuleTemplateActionName = "");
		LetterTemplatesViewModel GetLetterTemplatesModelCr(List<long> ids);
		/// <summary>
		/// Uri resolution and attachment loading arrive as caller-supplied delegates rather than as
		/// helper dependencies.
		/// </summary>
		Document PdfFileGeneration(string htmlContent, long letterId, bool addAttachments, System.Func<string, System.Uri> getUri, System.Func<long, AttachedFileStore> getFileById);

		EntityWithExtenders<AccAuthLetterVM, long> GetLetterViewTemplate(EntityWithExtenders<AccAuthLetterVM, long> entity);
		EntityWithExtenders<AccAuthLetter, long> GetLetterEntity(long id);
		AccAuthLetter GetLetterById(long id);
		/// <summary>
		/// The predicate is a compiled Func rather than an expression tree, so an expression-based
		/// query provider cannot translate it.
		/// </summary>
		List<AccAuthLetter> GetLettersBy(System.Func<AccAuthLetter, bool> predicate);

		AttachedFileStore GetDocumentFromLetter(long letterId);
		void SendDSDocForSign(long letterId, ESignSendToDSSettingsModal settings);
		/// <summary>
		/// The result comes back through two out parameters: whether the status changed and the
		/// status text.
		/// </summary>
		void CheckUpdateDSDocStatus(long letterId, out bool isStatusUpdated, out string updatedStatus);

		void UpdateLetters(IList<AccAuthLetter> list);
	}


	public interface IAccAuthLettersRepoFactory : IRepositoryFactory, IDisposable
	{
		IRepository<AccAuthLetter, long> LetterRepository { get; }
		IRepository<AccAuthLetterUserTemplate, int> AccAuthLetterUserTemplateRepository { get; }
		IRepository<LetterUserTemplate, int> LetterUserTemplateRepository { get; }
	}
}
