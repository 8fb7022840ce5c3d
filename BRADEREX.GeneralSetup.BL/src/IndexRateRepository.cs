using System;
using System.Linq;
using NHibernate;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

using MiroLin.Tech.BL;
namespace BRADEREX.GeneralSetup.BL
{
	public class IndexRateRepository : RepositorySecured<IndexRate, int>, IIndexRateRepository
	{
		protected override IndexRate SaveOrUpdateImpl(IndexRate entity)
		{
			if (null == entity)
			{
				throw new ArgumentNullException(nameof(entity));
			}

			// Rates are rescaled only when an existing index rate changes basis; a new index rate
			// has no stored rates yet. An edit card is bound onto the stored index rate, so its stored basis is
			// read from the database (the session flushes on commit only).
			if (!entity.IsTransient(Ses) && Ses.CreateQuery("select i.Basis from IndexRate i where i.Id = :id").SetParameter("id", entity.Id).UniqueResult<Basis>() != entity.Basis)
			{
				UpdateInterestRatesBorrowerLender(entity);
			}

			return base.SaveOrUpdateImpl(entity); ;
		}


		/// <summary>
		/// Rescales every interest rate of this index to the new basis, e.g. a monthly 0.5 becomes
		/// a yearly 6, and a yearly 6 becomes a monthly 0.5.
		/// </summary>
		private static void UpdateInterestRatesBorrowerLender(IndexRate indexRate)
		{
			var entityIndexRate = indexRate.Basis;
			var interestRateRepo = IocContainer.Get<IRepository<InterestRate, long>>();
			var curRates = interestRateRepo.Queryable.Where(x => x.IndexRate.Id == indexRate.Id);
			// Each division by 12 is rounded to 8 places by the setters, so switching to month and
			// back to year may not restore the exact value.
			foreach (var rate in curRates)
			{
				// to year
				if (entityIndexRate == Basis.Year)
				{
					rate.Borrower *= 12;
					rate.Lender *= 12;
				}
				else if (entityIndexRate == Basis.Month)
				{
					rate.Borrower /= 12;
					rate.Lender /= 12;
				}
			}

			interestRateRepo.Update(curRates);
		}
	}
}
