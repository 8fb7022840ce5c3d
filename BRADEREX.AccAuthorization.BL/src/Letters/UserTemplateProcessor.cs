/*
 * Renders a letter as a report string, using a user template and the user's culture. Both
 * repositories arrive as Lazy wrappers and are resolved only when first used. The culture is read
 * once, in the constructor. Each GetTemplate overload loads the letter by id without eager
 * loading, wraps it in LetterToBankModelByAccounts and asks that model for the report string.
 */
using System;
using System.Globalization;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.AccAuthorization.BL.Letters
{
	public class UserTemplateProcessor : IDisposable
	{
		private Lazy<IRepository<LetterUserTemplate, int>> _templateRepository;
		private Lazy<IRepository<AccAuthLetter, long>> _letterRepository;
		private readonly CultureInfo _cultureInfo;

		public IRepository<LetterUserTemplate, int> TemplateRepository => _templateRepository.Value;
		public IRepository<AccAuthLetter, long> LetterRepository => _letterRepository.Value;

		public UserTemplateProcessor(Lazy<IRepository<LetterUserTemplate, int>> templateRepo,
			Lazy<IRepository<AccAuthLetter, long>> letterRepo,
			IUserLocalization userLocalization)
		{
			if (userLocalization == null)
			{
				throw new ArgumentNullException(nameof(userLocalization));
			}

			_templateRepository = templateRepo;
			_letterRepository = letterRepo;
			_cultureInfo = userLocalization.CultureInfo;
		}

		/// <summary>
		/// Only drops the Lazy references. After this, any GetTemplate call throws
		/// NullReferenceException, because the repository properties read .Value on null.
		/// </summary>
		public void Dispose()
		{
			_templateRepository = null;
			_letterRepository = null;
		}

		public string GetTemplate(long letterId, int userTemplateId)
		{
			var letter = LetterRepository.Get(letterId, EagerLoadingMode.None);
			var template = TemplateRepository.Get(userTemplateId, EagerLoadingMode.None);

			var vm = new LetterToBankModelByAccounts(letter);

			return vm.GetReportString(template, _cultureInfo);
		}

		/// <summary>
		/// Takes a template object the caller already holds instead of loading one by id.
		/// </summary>
		public string GetTemplate(long letterId, LetterUserTemplate template)
		{
			var letter = new LetterToBankModelByAccounts(LetterRepository.Get(letterId, EagerLoadingMode.None));
			
			string result = letter.GetReportString(template, _cultureInfo);
			return result;
		}
	}
}
