/*
 * Holds a stored cash grid layout: its grid type, four child collections (rows, groupings, account
 * groupings, balance rows), display flags, and style settings for header, balance, group, data and
 * cash-flow status rows. Each child collection keeps a pair of backing fields that the getter and
 * setter route through EventedCollectionExtensions, with this entity passed as the master. Style
 * getters create a default on first read, so they never return null. CashGridStructureRightDef
 * links the entity to its repository and rights class. CashGridStructureNHibMap maps it to the
 * CPW_STRCT table, with one table and a read-write cache per child collection.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
	[ClassId("64C9C4BA-1F6A-4DB2-A41D-72B611C0DD00")]
	[DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
	[DisplayEntityName("CashPortletStructure", typeof(SR))]
	[EntityCategory(typeof(OtherSetupCategory), EntityUsage.AllPossible)]
	[LookupEntity]
	public class CashGridStructure : BaseEntityViewParameters
	{
		public const string CPW_SUFFIX = "CASH_GRID";
		public const string ABA_SUFFIX = "CASH_BALANCE_GRID";
		public const string AF_SUFFIX = "AF_BALANCE_GRID";

		/// <summary>
		/// Each call returns a new CashGridRights instance as the rights container for a private
		/// profile.
		/// </summary>
		public override FunctionalRightsContainer GetRightContainerForPrivateProfile()
		{
			return new CashGridRights();
		}

		public virtual CashGridType Type { get; set; }

		#region Columns

		/// <summary>
		/// The raw set and its evented wrapper are both passed by ref, so the extension methods can
		/// create or replace either field.
		/// </summary>
		private ISet<CashGridRow> _rows;
		private EventedSetWrapper<CashGridRow> _wrappedRows;

		[System.ComponentModel.DataAnnotations.Display(Name = "Rows", ResourceType = typeof(SR))]
		public virtual ISet<CashGridRow> Rows
		{
			// The generic arguments give the child type, its key type long and this parent type,
			// and this is passed as the master of the relation.
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<CashGridRow, long, CashGridStructure>(ref _rows, ref _wrappedRows, this); }
			set
			{
				// The new set goes through SetContainer rather than straight into _rows, so the
				// raw set and the wrapper are updated together.
				EventedCollectionExtensions.SetContainer(ref _rows, ref _wrappedRows, value, this);
			}
		}

		private ISet<CashGridGrouping> _groupings;
		private EventedSetWrapper<CashGridGrouping> _wrappedGroupings;

		[System.ComponentModel.DataAnnotations.Display(Name = "Groupings", ResourceType = typeof(SR))]
		public virtual ISet<CashGridGrouping> Groupings
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<CashGridGrouping, long, CashGridStructure>(ref _groupings, ref _wrappedGroupings, this); }
			set
			{
				EventedCollectionExtensions.SetContainer(ref _groupings, ref _wrappedGroupings, value, this);
			}
		}

		private ISet<CashGridAccountsGrouping> _accountsGroupings;
		private EventedSetWrapper<CashGridAccountsGrouping> _wrappedAccountsGroupings;

		public virtual ISet<CashGridAccountsGrouping> AccountsGroupings
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<CashGridAccountsGrouping, long, CashGridStructure>(ref _accountsGroupings, ref _wrappedAccountsGroupings, this); }
			set
			{
				EventedCollectionExtensions.SetContainer(ref _accountsGroupings, ref _wrappedAccountsGroupings, value, this);
			}
		}

		private ISet<CashGridBalanceRow> _balanceRows;
		private EventedSetWrapper<CashGridBalanceRow> _wrappedBalanceRows;

		public virtual ISet<CashGridBalanceRow> BalanceRows
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<CashGridBalanceRow, long, CashGridStructure>(ref _balanceRows, ref _wrappedBalanceRows, this); }
			set
			{
				EventedCollectionExtensions.SetContainer(ref _balanceRows, ref _wrappedBalanceRows, value, this);
			}
		}

		public virtual bool HideTechRow { get; set; }
		public virtual bool HideHolidays { get; set; }
		public virtual bool ShowCodeDescr { get; set; }
		public virtual bool FrozenRow { get; set; }
		public virtual bool FrozenColumn { get; set; }
		public virtual bool HideAccRows { get; set; }

		private StyleSettings _stO;
		[System.ComponentModel.DataAnnotations.Display(Name = "CashFlowStatus_Original", ResourceType = typeof(SR))]
		public virtual StyleSettings StO
		{
			// A null field is replaced by a default style on first read and stored, so later edits
			// to that object stay on this entity; setting null makes the next read create a fresh
			// default.
			get { return _stO ??
				               (_stO = new StyleSettings { ForeColor = "#232425", BackColor = "#ffffff" });
			}
			set { _stO = value; }
		}
		private StyleSettings _stC;
		[System.ComponentModel.DataAnnotations.Display(Name = "CashFlowStatus_Confirmed", ResourceType = typeof(SR))]
		public virtual StyleSettings StC
		{
			get { return _stC ??
				               (_stC = new StyleSettings { ForeColor = "#232425", BackColor = "#ffffff" });
			}
			set { _stC = value; }
		}
		private StyleSettings _stA;
		[System.ComponentModel.DataAnnotations.Display(Name = "CashFlowStatus_Actual", ResourceType = typeof(SR))]
		public virtual StyleSettings StA
		{
			get { return _stA ??
				               (_stA = new StyleSettings { ForeColor = "#232425", BackColor = "#ffffff" });
			}
			set { _stA = value; }
		}

		private StyleSettings _header;
		public virtual StyleSettings Header
		{
			// Unlike the other style defaults, the header default also sets a bold font style.
			get { return _header ??
				               (_header = new StyleSettings { ForeColor = "#ffffff", BackColor = "#aaaaaa", FStyle = FontStyle.Bold });
			}
			set { _header = value; }
		}

		private StyleSettings _initial;
		public virtual StyleSettings Initial
		{
			get { return _initial ??
				               (_initial = new StyleSettings { ForeColor = "#232425", BackColor = "#d9f1fa" });
			}
			set { _initial = value; }
		}

		private StyleSettings _operating;
		public virtual StyleSettings Operating
		{
			get { return _operating ??
				               (_operating = new StyleSettings { ForeColor = "#232425", BackColor = "#d9f1fa" });
			}
			set { _operating = value; }
		}

		private StyleSettings _final;
		public virtual StyleSettings Final
		{
			get { return _final ??
				               (_final = new StyleSettings { ForeColor = "#232425", BackColor = "#d9f1fa" });
			}
			set { _final = value; }
		}
		/// <summary>
		/// No initializer here, so this starts at the enum's default value, while ColorNegFA below
		/// starts as Red.
		/// </summary>
		public virtual SpreadsheetFormatColor ColorNegFinal{get;set;}
		/// <summary>
		/// Both colour strings default to seven characters, which matches the Length(7) limit in
		/// the mapping.
		/// </summary>
		public virtual string ColorHoliday { get; set; } = "#ff4a87";
		public virtual string ColorCurrentDay { get; set; } = "#009fda";

		private StyleSettings _groupRow;
		public virtual StyleSettings GroupRow
		{
			get { return _groupRow ??
				               (_groupRow = new StyleSettings { ForeColor = "#232425", BackColor = "#eeeeee" });
			}
			set { _groupRow = value; }
		}
		private StyleSettings _dataRow;
		public virtual StyleSettings DataRow
		{
			get { return _dataRow ??
				               (_dataRow = new StyleSettings { ForeColor = "#232425", BackColor = "#ffffff" });
			}
			set { _dataRow = value; }
		}
		private StyleSettings _authLimitRow;
		public virtual StyleSettings AuthLimitRow
		{
			get { return _authLimitRow ??
				               (_authLimitRow = new StyleSettings { ForeColor = "#232425", BackColor = "#ffffff" });
			}
			set { _authLimitRow = value; }
		}
		private StyleSettings _finalAvailabilityRow;
		public virtual StyleSettings FinalAvailabilityRow
		{
			get { return _finalAvailabilityRow ??
				               (_finalAvailabilityRow = new StyleSettings { ForeColor = "#232425", BackColor = "#d9f1fa" });
			}
			set { _finalAvailabilityRow = value; }
		}
		public virtual SpreadsheetFormatColor ColorNegFA { get; set; } = SpreadsheetFormatColor.Red;
		/// <summary>
		/// String codes for the balance row kinds, including the partial variants and the
		/// authorised-limit and final-availability rows, whose styles are set above.
		/// </summary>
		public const string BAL_START = "BAL_START";
		public const string BAL_OPER = "BAL_OPER";
		public const string BAL_END = "BAL_END";
		public const string BAL_START_PART = "BAL_START_PART";
		public const string BAL_OPER_PART = "BAL_OPER_PART";
		public const string BAL_END_PART = "BAL_END_PART";
		public const string AUTH_LIMIT = "AUTH_LIMIT";
		public const string FINAL_AVAILABILITY = "FINAL_AVAILABILITY";

		/// <summary>
		/// String codes for the two sides of a movement.
		/// </summary>
		public const string DEBIT = "DEBIT";
		public const string CREDIT = "CREDIT";

		#endregion
	}

	/// <summary>
	/// Binds the entity, its long key, its repository and CashGridRights into one rights
	/// definition; it adds no members of its own.
	/// </summary>
	public class CashGridStructureRightDef : RepositoryFunctionalRightDef<CashGridStructure, long, CashGridStructureRepository,
		CashGridRights>
	{
	}

	public class CashGridStructureNHibMap : BaseEntityViewParametersNHibMap<CashGridStructure>
	{
		/// <summary>
		/// The base constructor receives the main table name for the entity.
		/// </summary>
		public CashGridStructureNHibMap() : base("CPW_STRCT")
		{
			// Each child collection is stored in its own table, named here per property.
			this.TableName(x => x.Rows, "CPW_STRCT_ROW");
			this.TableName(x => x.Groupings, "CPW_STRCT_GRP");
			this.TableName(x => x.AccountsGroupings, "CPW_STRCT_ACGRP");
			this.TableName(x => x.BalanceRows, "CPW_STRCT_BROW");

			// The column length is seven, so a colour string longer than the defaults does not
			// fit.
			Property(x => x.ColorHoliday, map => map.Length(7));
			Property(x => x.ColorCurrentDay, map => map.Length(7));


			Set(t => t.BalanceRows, colmap =>
			{
				// Each of the four child sets gets a read-write second-level cache, so changes
				// made through the session also update the cached collection.
				colmap.Cache(c => c.Usage(CacheUsage.ReadWrite));
			});

			Set(t => t.AccountsGroupings, colmap =>
			{
				colmap.Cache(c => c.Usage(CacheUsage.ReadWrite));
			});

			Set(t => t.Groupings, colmap =>
			{
				colmap.Cache(c => c.Usage(CacheUsage.ReadWrite));
			});

			Set(t => t.Rows, colmap =>
			{
				colmap.Cache(c => c.Usage(CacheUsage.ReadWrite));
			});
		}
	}
}
