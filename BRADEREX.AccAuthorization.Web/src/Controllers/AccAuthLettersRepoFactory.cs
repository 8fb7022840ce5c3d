/*
 * Bundles three letter-related repositories behind one object, each supplied as a Lazy so that a
 * repository is only created the first time its property is read.
 */
using System;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;

namespace BRADEREX.AccAuthorization.Web.Controllers
{
	public class AccAuthLettersRepoFactory : IAccAuthLettersRepoFactory
	{
		private Lazy<IRepository<AccAuthLetter, long>> _letterRepository;
		private Lazy<IRepository<AccAuthLetterUserTemplate, int>> _accAuthLetterUserTemplateRepository;
		private Lazy<IRepository<LetterUserTemplate, int>> _letterUserTemplateRepository;

		public IRepository<AccAuthLetter, long> LetterRepository
		{
			// Reading Value builds the repository on first access and returns that same instance
			// on later reads.
			get { return _letterRepository.Value; }
		}

		public IRepository<AccAuthLetterUserTemplate, int> AccAuthLetterUserTemplateRepository
		{
			get { return _accAuthLetterUserTemplateRepository.Value; }
		}

		public IRepository<LetterUserTemplate, int> LetterUserTemplateRepository
		{
			get { return _letterUserTemplateRepository.Value; }
		}

		/// <summary>
		/// Arguments are stored without null checks, so a null Lazy only fails when its property is
		/// read.
		/// </summary>
		public AccAuthLettersRepoFactory(Lazy<IRepository<AccAuthLetter, long>> letterRepository,
			Lazy<IRepository<AccAuthLetterUserTemplate, int>> accAuthLetterUserTemplateRepository,
			Lazy<IRepository<LetterUserTemplate, int>> letterUserTemplateRepository)
		{
			_letterRepository = letterRepository;
			_accAuthLetterUserTemplateRepository = accAuthLetterUserTemplateRepository;
			_letterUserTemplateRepository = letterUserTemplateRepository;
		}

		#region IDisposable Members

		/// <summary>
		/// Only drops the references and does not dispose the repositories; any property read
		/// afterwards throws NullReferenceException.
		/// </summary>
		public void Dispose()
		{
			_letterRepository = null;
			_accAuthLetterUserTemplateRepository = null;
			_letterUserTemplateRepository = null;
		}

		#endregion
	}
}
