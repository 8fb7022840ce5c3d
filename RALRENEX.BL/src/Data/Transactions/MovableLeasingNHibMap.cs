using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using NHibernate;
using MiroLin.BL;
using RALRENEX.BL.Setup.Transaction;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using RALRENEX.BL.Schedule;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	/// Mapping Between <see cref="MovableLeasing"/> And DB
	/// </summary>
	public class MovableLeasingNHibMap : BaseTransactionsCashFlowsGeneratorNHibMap<MovableLeasing, DITransactionGeneralInfo, DITransactionType>
	{
		#region Declaration
		/// <summary>
		/// Name Of The Table For this class
		/// </summary>
		public const string TABLE_NAME = "ML";

		/// <summary>
		/// Prefix Of The Related Tables
		/// </summary>
		public const string TABLE_PREFIX = TABLE_NAME + "_";
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor . set mapping information 
		/// </summary>
		public MovableLeasingNHibMap()
			: base(TABLE_NAME)
		{
			// Each base property name is a short code used to build that component's column or
			// table names.
			this.BasePropName(t => t.Amortizations, "AMR");

			this.BasePropName(t => t.Interests, "INT");

			this.BasePropName(t => t.RegulatedInterests, "RINT");

			this.BasePropName(t => t.Setup, "PRP");

			this.BasePropName(t => t.Flows, "F");

			this.BasePropName(t => t.PrevVersion, "PRV");

			//Genereted Decpisable Schdule: rows in the schedule's own table, pointing back by TRANSACTION_ID

			Set(x => x.Schedule, prop =>
			{
				prop.Inverse(true);
				// Inverse means the child rows own the foreign key, so each schedule item must
				// reference this leasing to be saved. DeleteOrphans removes items taken out of the
				// set.
				prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
				prop.Key(k => k.Column("TRANSACTION_ID"));
			}, rel => rel.OneToMany());

			// RecalculateSchedule is kept in memory only and resets to false on every load.
			this.NotMapped(x => x.RecalculateSchedule);

			//Global generated Repayment Schedule
			this.TableName(x => x.GlobalSchedule, TABLE_NAME + "2GSCHDL");

			Set(x => x.GlobalSchedule, colmap =>
			{
				colmap.Inverse(true);
				// Remove is excluded, so deleting a leasing does not delete shared global schedule
				// rows. Only the link rows in the join table go.
				colmap.Cascade(Cascade.All.Exclude(Cascade.Remove));
			},
			map => map.ManyToMany()
			);

			this.TableName(x => x.Taxes, TABLE_PREFIX + "TX");

			Set(x => x.Taxes, prop =>
			{
				prop.Inverse(true);
				// Taxes are owned by the leasing and are deleted with it or when dropped from the
				// set.
				prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
			});

			this.TableName(x => x.Fees, TABLE_PREFIX + "FS");

			Set(x => x.Fees, prop =>
			{
				prop.Inverse(true);
				prop.Cascade(Cascade.All.Include(Cascade.DeleteOrphans));
			});

		}
		#endregion

	}
}
