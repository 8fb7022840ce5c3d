namespace MiroLin.BL
{
	using System;
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	public class SR
	{
		
		internal SR()
		{
		}
		
		public static string Activable_Active
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Activable_Active);
			}
		}
		
		public static string Activable_CloseDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Activable_CloseDate);
			}
		}
		
		public static string All
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.All);
			}
		}
		
		public static string AllColumns
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.AllColumns);
			}
		}
		
		public static string AlreadyActivated
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.AlreadyActivated);
			}
		}
		
		public static string AlreadyDeactivated
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.AlreadyDeactivated);
			}
		}
		
		public static string ApplyTimeLag
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ApplyTimeLag);
			}
		}
		
		public static string Average
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Average);
			}
		}
		
		public static string BalType
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.BalType);
			}
		}
		
		public static string BusinessDay
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.BusinessDay);
			}
		}
		
		public static string BusinessDayLegendMessage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.BusinessDayLegendMessage);
			}
		}
		
		public static string ByStructureFields
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ByStructureFields);
			}
		}
		
		public static string CalculatedDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.CalculatedDate);
			}
		}
		
		public static string CalendarDay
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.CalendarDay);
			}
		}
		
		public static string CantDeleteReferencedEntity(object issuedEntName, object refPropName, object refEntName)
		{
			return Keys_SR.GetString(Keys_SR.CantDeleteReferencedEntity, new object[] {
					issuedEntName,
					refPropName,
					refEntName});
		}
		
		public static string CantInsertUpdateReferencedEntity(object refEntName, object propName, object issuedEntName)
		{
			return Keys_SR.GetString(Keys_SR.CantInsertUpdateReferencedEntity, new object[] {
					refEntName,
					propName,
					issuedEntName});
		}
		
		public static string Caption
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Caption);
			}
		}
		
		public static string Catalan
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Catalan);
			}
		}
		
		public static string Changed
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Changed);
			}
		}
		
		public static string ClassId
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ClassId);
			}
		}
		
		public static string Code
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Code);
			}
		}
		
		public static string ColumnPercentage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ColumnPercentage);
			}
		}
		
		public static string Contains
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Contains);
			}
		}
		
		public static string Copy
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Copy);
			}
		}
		
		public static string Count
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Count);
			}
		}
		
		public static string CountDistinct
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.CountDistinct);
			}
		}
		
		public static string Current
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Current);
			}
		}
		
		public static string CurrentDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.CurrentDate);
			}
		}
		
		public static string Date
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Date);
			}
		}
		
		public static string DateFrom
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.DateFrom);
			}
		}
		
		public static string DateTo
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.DateTo);
			}
		}
		
		public static string Day
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Day);
			}
		}
		
		public static string Days
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Days);
			}
		}
		
		public static string DayType
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.DayType);
			}
		}
		
		public static string DBConstraint
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.DBConstraint);
			}
		}
		
		public static string Description
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Description);
			}
		}
		
		public static string Direction
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Direction);
			}
		}
		
		public static string DoesNotContain
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.DoesNotContain);
			}
		}
		
		public static string Empty
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Empty);
			}
		}
		
		public static string EndsWith
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EndsWith);
			}
		}
		
		public static string English
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.English);
			}
		}
		
		public static string Entity
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Entity);
			}
		}
		
		public static string EntityExtender_Master_Hint
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EntityExtender_Master_Hint);
			}
		}
		
		public static string EntityId
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EntityId);
			}
		}
		
		public static string EntityNotExist
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EntityNotExist);
			}
		}
		
		public static string EntityNotFound
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EntityNotFound);
			}
		}
		
		public static string EntityPath
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EntityPath);
			}
		}
		
		public static string EntityPathSuffix
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EntityPathSuffix);
			}
		}
		
		public static string EntityType
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.EntityType);
			}
		}
		
		public static string Equal
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Equal);
			}
		}
		
		public static string ErrAlreadyExist
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrAlreadyExist);
			}
		}
		
		public static string ErrCannotDeleteOrCreate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrCannotDeleteOrCreate);
			}
		}
		
		public static string ErrFieldIsReadonly(object field)
		{
			return Keys_SR.GetString(Keys_SR.ErrFieldIsReadonly, new object[] {
					field});
		}
		
		public static string Error
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Error);
			}
		}
		
		public static string ErrorFieldNotNullNotEmpty
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorFieldNotNullNotEmpty);
			}
		}
		
		public static string ErrorFieldsNotNullNotEmpty
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorFieldsNotNullNotEmpty);
			}
		}
		
		public static string ErrorIn
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorIn);
			}
		}
		
		public static string ErrorInvalidValueOfRange
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorInvalidValueOfRange);
			}
		}
		
		public static string ErrorMaxLength
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorMaxLength);
			}
		}
		
		public static string ErrorNbrIn
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorNbrIn);
			}
		}
		
		public static string ErrorNonUniqueValue
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorNonUniqueValue);
			}
		}
		
		public static string ErrorOnlyOneMain
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorOnlyOneMain);
			}
		}
		
		public static string ErrorPredifinedCantBeDeleted
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorPredifinedCantBeDeleted);
			}
		}
		
		public static string ErrorPredifinedCantBeUpdated
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ErrorPredifinedCantBeUpdated);
			}
		}
		
		public static string Exists
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Exists);
			}
		}
		
		public static string Extender
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Extender);
			}
		}
		
		public static string Fake
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Fake);
			}
		}
		
		public static string FilterBy
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.FilterBy);
			}
		}
		
		public static string FilterByDescription
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.FilterByDescription);
			}
		}
		
		public static string First
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.First);
			}
		}
		
		public static string FixedDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.FixedDate);
			}
		}
		
		public static string ForbiddenCharsInCodeField
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ForbiddenCharsInCodeField);
			}
		}
		
		public static string ForeingKeyException
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ForeingKeyException);
			}
		}
		
		public static string Formula
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Formula);
			}
		}
		
		public static string Fourth
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Fourth);
			}
		}
		
		public static string FreeForm
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.FreeForm);
			}
		}
		
		public static string French
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.French);
			}
		}
		
		public static string Friday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Friday);
			}
		}
		
		public static string GreaterThan
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.GreaterThan);
			}
		}
		
		public static string GreaterThanMessage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.GreaterThanMessage);
			}
		}
		
		public static string GreaterThanOrEqual
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.GreaterThanOrEqual);
			}
		}
		
		public static string HasWarnings
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.HasWarnings);
			}
		}
		
		public static string Holiday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Holiday);
			}
		}
		
		public static string HolidayLegendMessage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.HolidayLegendMessage);
			}
		}
		
		public static string Iban
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Iban);
			}
		}
		
		public static string Id
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Id);
			}
		}
		
		public static string IEntity
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.IEntity);
			}
		}
		
		public static string ImportActionIgnore
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ImportActionIgnore);
			}
		}
		
		public static string ImportActionMerge
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ImportActionMerge);
			}
		}
		
		public static string ImportActionNew
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ImportActionNew);
			}
		}
		
		public static string ImportActionNone
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ImportActionNone);
			}
		}
		
		public static string ImportActionReplace
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ImportActionReplace);
			}
		}
		
		public static string ImportActionUnknown
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ImportActionUnknown);
			}
		}
		
		public static string In
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.In);
			}
		}
		
		public static string InvalidAddExtender2DeactivatedMaster
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.InvalidAddExtender2DeactivatedMaster);
			}
		}
		
		public static string InvalidEmptyCloseDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.InvalidEmptyCloseDate);
			}
		}
		
		public static string InvalidNotEmptyCloseDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.InvalidNotEmptyCloseDate);
			}
		}
		
		public static string IsDefault
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.IsDefault);
			}
		}
		
		public static string IsWarningsIgnored
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.IsWarningsIgnored);
			}
		}
		
		public static string Italian
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Italian);
			}
		}
		
		public static string Last
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Last);
			}
		}
		
		public static string LedgerCurrency
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.LedgerCurrency);
			}
		}
		
		public static string LessThan
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.LessThan);
			}
		}
		
		public static string LessThanOrEqual
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.LessThanOrEqual);
			}
		}
		
		public static string Level
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Level);
			}
		}
		
		public static string Like
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Like);
			}
		}
		
		public static string Local
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Local);
			}
		}
		
		public static string Master
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Master);
			}
		}
		
		public static string Max
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Max);
			}
		}
		
		public static string MenuCategory_Balanes
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_Balanes);
			}
		}
		
		public static string MenuCategory_BankData
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_BankData);
			}
		}
		
		public static string MenuCategory_ImpExp
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_ImpExp);
			}
		}
		
		public static string MenuCategory_MainData
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_MainData);
			}
		}
		
		public static string MenuCategory_Managment
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_Managment);
			}
		}
		
		public static string MenuCategory_Portlets
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_Portlets);
			}
		}
		
		public static string MenuCategory_Reports
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_Reports);
			}
		}
		
		public static string MenuCategory_SetupAnalysis
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_SetupAnalysis);
			}
		}
		
		public static string MenuCategory_SetupGeneral
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_SetupGeneral);
			}
		}
		
		public static string MenuCategory_SetupModuleSpecific
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_SetupModuleSpecific);
			}
		}
		
		public static string MenuCategory_SetupRecon
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_SetupRecon);
			}
		}
		
		public static string MenuCategory_Undefined
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.MenuCategory_Undefined);
			}
		}
		
		public static string Min
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Min);
			}
		}
		
		public static string Monday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Monday);
			}
		}
		
		public static string Month
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Month);
			}
		}
		
		public static string Months
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Months);
			}
		}
		
		public static string Name
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Name);
			}
		}
		
		public static string Next
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Next);
			}
		}
		
		public static string Not
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Not);
			}
		}
		
		public static string NotEqual
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.NotEqual);
			}
		}
		
		public static string NotEqualMessage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.NotEqualMessage);
			}
		}
		
		public static string Notes
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Notes);
			}
		}
		
		public static string NothingToChange
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.NothingToChange);
			}
		}
		
		public static string NotNull
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.NotNull);
			}
		}
		
		public static string Null
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Null);
			}
		}
		
		public static string Number
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Number);
			}
		}
		
		public static string Of
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Of);
			}
		}
		
		public static string Order
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Order);
			}
		}
		
		public static string Owner
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Owner);
			}
		}
		
		public static string Percentage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Percentage);
			}
		}
		
		public static string Portuguese
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Portuguese);
			}
		}
		
		public static string Previous
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Previous);
			}
		}
		
		public static string PropertyCaptionTemplate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.PropertyCaptionTemplate);
			}
		}
		
		public static string PropertyName
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.PropertyName);
			}
		}
		
		public static string PropertyPath
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.PropertyPath);
			}
		}
		
		public static string Quarter
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Quarter);
			}
		}
		
		public static string ReferenceDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ReferenceDate);
			}
		}
		
		public static string ReferenceOnDeactivatedEntity
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ReferenceOnDeactivatedEntity);
			}
		}
		
		public static string ReferenceOnEntityUnderXEye
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ReferenceOnEntityUnderXEye);
			}
		}
		
		public static string ReferenceOnEntityValDeactivated
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ReferenceOnEntityValDeactivated);
			}
		}
		
		public static string ReferenceOnEntityValUnderXEye
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ReferenceOnEntityValUnderXEye);
			}
		}
		
		public static string RollingDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.RollingDate);
			}
		}
		
		public static string RowPercentage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.RowPercentage);
			}
		}
		
		public static string Saturday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Saturday);
			}
		}
		
		public static string Second
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Second);
			}
		}
		
		public static string SelectDayTypeMessage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.SelectDayTypeMessage);
			}
		}
		
		public static string Shouldbe
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Shouldbe);
			}
		}
		
		public static string ShouldbeEmptyOr
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ShouldbeEmptyOr);
			}
		}
		
		public static string ShouldbeOr
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ShouldbeOr);
			}
		}
		
		public static string ShowInFilters
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ShowInFilters);
			}
		}
		
		public static string SixMonths
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.SixMonths);
			}
		}
		
		public static string Slave
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Slave);
			}
		}
		
		public static string SlidingDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.SlidingDate);
			}
		}
		
		public static string Spanish
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Spanish);
			}
		}
		
		public static string StaleObjectState
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.StaleObjectState);
			}
		}
		
		public static string StaleObjectStateDuplicateTab
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.StaleObjectStateDuplicateTab);
			}
		}
		
		public static string StartsWith
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.StartsWith);
			}
		}
		
		public static string StatementsStaleObjectState
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.StatementsStaleObjectState);
			}
		}
		
		public static string Status
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Status);
			}
		}
		
		public static string StructDecimalNumbers_AllSignificant
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.StructDecimalNumbers_AllSignificant);
			}
		}
		
		public static string StructDecimalNumbers_AsDecimal
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.StructDecimalNumbers_AsDecimal);
			}
		}
		
		public static string StructDecimalNumbers_ByCurrency
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.StructDecimalNumbers_ByCurrency);
			}
		}
		
		public static string Success
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Success);
			}
		}
		
		public static string Suchalreadyexists
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Suchalreadyexists);
			}
		}
		
		public static string Sum
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Sum);
			}
		}
		
		public static string Sunday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Sunday);
			}
		}
		
		public static string Template
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Template);
			}
		}
		
		public static string TenDays
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.TenDays);
			}
		}
		
		public static string Third
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Third);
			}
		}
		
		public static string ThisIsIdProp
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ThisIsIdProp);
			}
		}
		
		public static string Thursday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Thursday);
			}
		}
		
		public static string TimeFrom
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.TimeFrom);
			}
		}
		
		public static string TimeLag
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.TimeLag);
			}
		}
		
		public static string TimeTo
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.TimeTo);
			}
		}
		
		public static string Tuesday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Tuesday);
			}
		}
		
		public static string TwoWeeks
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.TwoWeeks);
			}
		}
		
		public static string UDFBool
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UDFBool);
			}
		}
		
		public static string UDFDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UDFDate);
			}
		}
		
		public static string UdfIsReadOnly
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UdfIsReadOnly);
			}
		}
		
		public static string UDFNum
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UDFNum);
			}
		}
		
		public static string UDFRef
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UDFRef);
			}
		}
		
		public static string UDFStr
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UDFStr);
			}
		}
		
		public static string UnableAcquireLock
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UnableAcquireLock);
			}
		}
		
		public static string Undefined
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Undefined);
			}
		}
		
		public static string UniqueConstrViolation
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.UniqueConstrViolation);
			}
		}
		
		public static string User
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.User);
			}
		}
		
		public static string Users
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Users);
			}
		}
		
		public static string ValidationErrors
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ValidationErrors);
			}
		}
		
		public static string ValidationErrPropRequired
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ValidationErrPropRequired);
			}
		}
		
		public static string ValidationOfEntityNErrors
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.ValidationOfEntityNErrors);
			}
		}
		
		public static string Value
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Value);
			}
		}
		
		public static string Ver
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Ver);
			}
		}
		
		public static string Wednesday
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Wednesday);
			}
		}
		
		public static string Week
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Week);
			}
		}
		
		public static string WorkingDay
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.WorkingDay);
			}
		}
		
		public static string WorkingDayLegendMessage
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.WorkingDayLegendMessage);
			}
		}
		
		public static string WrongDateFormat
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.WrongDateFormat);
			}
		}
		
		public static string WrongFormatDate
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.WrongFormatDate);
			}
		}
		
		public static string XEye_LockedByXE
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEye_LockedByXE);
			}
		}
		
		public static string XEyeErr_CannotDeleteUnderActiveXEye
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeErr_CannotDeleteUnderActiveXEye);
			}
		}
		
		public static string XEyeFlags
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeFlags);
			}
		}
		
		public static string XEyeState
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState);
			}
		}
		
		public static string XEyeState_Active
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState_Active);
			}
		}
		
		public static string XEyeState_Approved
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState_Approved);
			}
		}
		
		public static string XEyeState_Declined
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState_Declined);
			}
		}
		
		public static string XEyeState_DeclinedCreation
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState_DeclinedCreation);
			}
		}
		
		public static string XEyeState_DeleteApproved
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState_DeleteApproved);
			}
		}
		
		public static string XEyeState_DependentActive
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState_DependentActive);
			}
		}
		
		public static string XEyeState_No
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.XEyeState_No);
			}
		}
		
		public static string Year
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Year);
			}
		}
		
		public static string Years
		{
			get
			{
				return Keys_SR.GetString(Keys_SR.Years);
			}
		}
		
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
		public class Keys_SR
		{
			
			public static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("MiroLin.BL.SR.srt", typeof(global::MiroLin.BL.SR).Assembly);
			
			public const string Activable_Active = "Activable_Active";
			
			public const string Activable_CloseDate = "Activable_CloseDate";
			
			public const string All = "All";
			
			public const string AllColumns = "AllColumns";
			
			public const string AlreadyActivated = "AlreadyActivated";
			
			public const string AlreadyDeactivated = "AlreadyDeactivated";
			
			public const string ApplyTimeLag = "ApplyTimeLag";
			
			public const string Average = "Average";
			
			public const string BalType = "BalType";
			
			public const string BusinessDay = "BusinessDay";
			
			public const string BusinessDayLegendMessage = "BusinessDayLegendMessage";
			
			public const string ByStructureFields = "ByStructureFields";
			
			public const string CalculatedDate = "CalculatedDate";
			
			public const string CalendarDay = "CalendarDay";
			
			public const string CantDeleteReferencedEntity = "CantDeleteReferencedEntity";
			
			public const string CantInsertUpdateReferencedEntity = "CantInsertUpdateReferencedEntity";
			
			public const string Caption = "Caption";
			
			public const string Catalan = "Catalan";
			
			public const string Changed = "Changed";
			
			public const string ClassId = "ClassId";
			
			public const string Code = "Code";
			
			public const string ColumnPercentage = "ColumnPercentage";
			
			public const string Contains = "Contains";
			
			public const string Copy = "Copy";
			
			public const string Count = "Count";
			
			public const string CountDistinct = "CountDistinct";
			
			public const string Current = "Current";
			
			public const string CurrentDate = "CurrentDate";
			
			public const string Date = "Date";
			
			public const string DateFrom = "DateFrom";
			
			public const string DateTo = "DateTo";
			
			public const string Day = "Day";
			
			public const string Days = "Days";
			
			public const string DayType = "DayType";
			
			public const string DBConstraint = "DBConstraint";
			
			public const string Description = "Description";
			
			public const string Direction = "Direction";
			
			public const string DoesNotContain = "DoesNotContain";
			
			public const string Empty = "Empty";
			
			public const string EndsWith = "EndsWith";
			
			public const string English = "English";
			
			public const string Entity = "Entity";
			
			public const string EntityExtender_Master_Hint = "EntityExtender_Master_Hint";
			
			public const string EntityId = "EntityId";
			
			public const string EntityNotExist = "EntityNotExist";
			
			public const string EntityNotFound = "EntityNotFound";
			
			public const string EntityPath = "EntityPath";
			
			public const string EntityPathSuffix = "EntityPathSuffix";
			
			public const string EntityType = "EntityType";
			
			public const string Equal = "Equal";
			
			public const string ErrAlreadyExist = "ErrAlreadyExist";
			
			public const string ErrCannotDeleteOrCreate = "ErrCannotDeleteOrCreate";
			
			public const string ErrFieldIsReadonly = "ErrFieldIsReadonly";
			
			public const string Error = "Error";
			
			public const string ErrorFieldNotNullNotEmpty = "ErrorFieldNotNullNotEmpty";
			
			public const string ErrorFieldsNotNullNotEmpty = "ErrorFieldsNotNullNotEmpty";
			
			public const string ErrorIn = "ErrorIn";
			
			public const string ErrorInvalidValueOfRange = "ErrorInvalidValueOfRange";
			
			public const string ErrorMaxLength = "ErrorMaxLength";
			
			public const string ErrorNbrIn = "ErrorNbrIn";
			
			public const string ErrorNonUniqueValue = "ErrorNonUniqueValue";
			
			public const string ErrorOnlyOneMain = "ErrorOnlyOneMain";
			
			public const string ErrorPredifinedCantBeDeleted = "ErrorPredifinedCantBeDeleted";
			
			public const string ErrorPredifinedCantBeUpdated = "ErrorPredifinedCantBeUpdated";
			
			public const string Exists = "Exists";
			
			public const string Extender = "Extender";
			
			public const string Fake = "Fake";
			
			public const string FilterBy = "FilterBy";
			
			public const string FilterByDescription = "FilterByDescription";
			
			public const string First = "First";
			
			public const string FixedDate = "FixedDate";
			
			public const string ForbiddenCharsInCodeField = "ForbiddenCharsInCodeField";
			
			public const string ForeingKeyException = "ForeingKeyException";
			
			public const string Formula = "Formula";
			
			public const string Fourth = "Fourth";
			
			public const string FreeForm = "FreeForm";
			
			public const string French = "French";
			
			public const string Friday = "Friday";
			
			public const string GreaterThan = "GreaterThan";
			
			public const string GreaterThanMessage = "GreaterThanMessage";
			
			public const string GreaterThanOrEqual = "GreaterThanOrEqual";
			
			public const string HasWarnings = "HasWarnings";
			
			public const string Holiday = "Holiday";
			
			public const string HolidayLegendMessage = "HolidayLegendMessage";
			
			public const string Iban = "Iban";
			
			public const string Id = "Id";
			
			public const string IEntity = "IEntity";
			
			public const string ImportActionIgnore = "ImportActionIgnore";
			
			public const string ImportActionMerge = "ImportActionMerge";
			
			public const string ImportActionNew = "ImportActionNew";
			
			public const string ImportActionNone = "ImportActionNone";
			
			public const string ImportActionReplace = "ImportActionReplace";
			
			public const string ImportActionUnknown = "ImportActionUnknown";
			
			public const string In = "In";
			
			public const string InvalidAddExtender2DeactivatedMaster = "InvalidAddExtender2DeactivatedMaster";
			
			public const string InvalidEmptyCloseDate = "InvalidEmptyCloseDate";
			
			public const string InvalidNotEmptyCloseDate = "InvalidNotEmptyCloseDate";
			
			public const string IsDefault = "IsDefault";
			
			public const string IsWarningsIgnored = "IsWarningsIgnored";
			
			public const string Italian = "Italian";
			
			public const string Last = "Last";
			
			public const string LedgerCurrency = "LedgerCurrency";
			
			public const string LessThan = "LessThan";
			
			public const string LessThanOrEqual = "LessThanOrEqual";
			
			public const string Level = "Level";
			
			public const string Like = "Like";
			
			public const string Local = "Local";
			
			public const string Master = "Master";
			
			public const string Max = "Max";
			
			public const string MenuCategory_Balanes = "MenuCategory_Balanes";
			
			public const string MenuCategory_BankData = "MenuCategory_BankData";
			
			public const string MenuCategory_ImpExp = "MenuCategory_ImpExp";
			
			public const string MenuCategory_MainData = "MenuCategory_MainData";
			
			public const string MenuCategory_Managment = "MenuCategory_Managment";
			
			public const string MenuCategory_Portlets = "MenuCategory_Portlets";
			
			public const string MenuCategory_Reports = "MenuCategory_Reports";
			
			public const string MenuCategory_SetupAnalysis = "MenuCategory_SetupAnalysis";
			
			public const string MenuCategory_SetupGeneral = "MenuCategory_SetupGeneral";
			
			public const string MenuCategory_SetupModuleSpecific = "MenuCategory_SetupModuleSpecific";
			
			public const string MenuCategory_SetupRecon = "MenuCategory_SetupRecon";
			
			public const string MenuCategory_Undefined = "MenuCategory_Undefined";
			
			public const string Min = "Min";
			
			public const string Monday = "Monday";
			
			public const string Month = "Month";
			
			public const string Months = "Months";
			
			public const string Name = "Name";
			
			public const string Next = "Next";
			
			public const string Not = "Not";
			
			public const string NotEqual = "NotEqual";
			
			public const string NotEqualMessage = "NotEqualMessage";
			
			public const string Notes = "Notes";
			
			public const string NothingToChange = "NothingToChange";
			
			public const string NotNull = "NotNull";
			
			public const string Null = "Null";
			
			public const string Number = "Number";
			
			public const string Of = "Of";
			
			public const string Order = "Order";
			
			public const string Owner = "Owner";
			
			public const string Percentage = "Percentage";
			
			public const string Portuguese = "Portuguese";
			
			public const string Previous = "Previous";
			
			public const string PropertyCaptionTemplate = "PropertyCaptionTemplate";
			
			public const string PropertyName = "PropertyName";
			
			public const string PropertyPath = "PropertyPath";
			
			public const string Quarter = "Quarter";
			
			public const string ReferenceDate = "ReferenceDate";
			
			public const string ReferenceOnDeactivatedEntity = "ReferenceOnDeactivatedEntity";
			
			public const string ReferenceOnEntityUnderXEye = "ReferenceOnEntityUnderXEye";
			
			public const string ReferenceOnEntityValDeactivated = "ReferenceOnEntityValDeactivated";
			
			public const string ReferenceOnEntityValUnderXEye = "ReferenceOnEntityValUnderXEye";
			
			public const string RollingDate = "RollingDate";
			
			public const string RowPercentage = "RowPercentage";
			
			public const string Saturday = "Saturday";
			
			public const string Second = "Second";
			
			public const string SelectDayTypeMessage = "SelectDayTypeMessage";
			
			public const string Shouldbe = "Shouldbe";
			
			public const string ShouldbeEmptyOr = "ShouldbeEmptyOr";
			
			public const string ShouldbeOr = "ShouldbeOr";
			
			public const string ShowInFilters = "ShowInFilters";
			
			public const string SixMonths = "SixMonths";
			
			public const string Slave = "Slave";
			
			public const string SlidingDate = "SlidingDate";
			
			public const string Spanish = "Spanish";
			
			public const string StaleObjectState = "StaleObjectState";
			
			public const string StaleObjectStateDuplicateTab = "StaleObjectStateDuplicateTab";
			
			public const string StartsWith = "StartsWith";
			
			public const string StatementsStaleObjectState = "StatementsStaleObjectState";
			
			public const string Status = "Status";
			
			public const string StructDecimalNumbers_AllSignificant = "StructDecimalNumbers_AllSignificant";
			
			public const string StructDecimalNumbers_AsDecimal = "StructDecimalNumbers_AsDecimal";
			
			public const string StructDecimalNumbers_ByCurrency = "StructDecimalNumbers_ByCurrency";
			
			public const string Success = "Success";
			
			public const string Suchalreadyexists = "Suchalreadyexists";
			
			public const string Sum = "Sum";
			
			public const string Sunday = "Sunday";
			
			public const string Template = "Template";
			
			public const string TenDays = "TenDays";
			
			public const string Third = "Third";
			
			public const string ThisIsIdProp = "ThisIsIdProp";
			
			public const string Thursday = "Thursday";
			
			public const string TimeFrom = "TimeFrom";
			
			public const string TimeLag = "TimeLag";
			
			public const string TimeTo = "TimeTo";
			
			public const string Tuesday = "Tuesday";
			
			public const string TwoWeeks = "TwoWeeks";
			
			public const string UDFBool = "UDFBool";
			
			public const string UDFDate = "UDFDate";
			
			public const string UdfIsReadOnly = "UdfIsReadOnly";
			
			public const string UDFNum = "UDFNum";
			
			public const string UDFRef = "UDFRef";
			
			public const string UDFStr = "UDFStr";
			
			public const string UnableAcquireLock = "UnableAcquireLock";
			
			public const string Undefined = "Undefined";
			
			public const string UniqueConstrViolation = "UniqueConstrViolation";
			
			public const string User = "User";
			
			public const string Users = "Users";
			
			public const string ValidationErrors = "ValidationErrors";
			
			public const string ValidationErrPropRequired = "ValidationErrPropRequired";
			
			public const string ValidationOfEntityNErrors = "ValidationOfEntityNErrors";
			
			public const string Value = "Value";
			
			public const string Ver = "Ver";
			
			public const string Wednesday = "Wednesday";
			
			public const string Week = "Week";
			
			public const string WorkingDay = "WorkingDay";
			
			public const string WorkingDayLegendMessage = "WorkingDayLegendMessage";
			
			public const string WrongDateFormat = "WrongDateFormat";
			
			public const string WrongFormatDate = "WrongFormatDate";
			
			public const string XEye_LockedByXE = "XEye_LockedByXE";
			
			public const string XEyeErr_CannotDeleteUnderActiveXEye = "XEyeErr_CannotDeleteUnderActiveXEye";
			
			public const string XEyeFlags = "XEyeFlags";
			
			public const string XEyeState = "XEyeState";
			
			public const string XEyeState_Active = "XEyeState_Active";
			
			public const string XEyeState_Approved = "XEyeState_Approved";
			
			public const string XEyeState_Declined = "XEyeState_Declined";
			
			public const string XEyeState_DeclinedCreation = "XEyeState_DeclinedCreation";
			
			public const string XEyeState_DeleteApproved = "XEyeState_DeleteApproved";
			
			public const string XEyeState_DependentActive = "XEyeState_DependentActive";
			
			public const string XEyeState_No = "XEyeState_No";
			
			public const string Year = "Year";
			
			public const string Years = "Years";
			
			public static string GetString(string key)
			{
				if ((Localization.LocalizationHelper.DisplayLocalizationConst() == 0))
				{
					return resourceManager.GetString(key, Localization.LocalizationHelper.CurrentUserCultureInfo);
				}
				else
				{
					return ("l:" + key);
				}
			}
			
			public static string GetString(string key, object[] args)
			{
				if ((Localization.LocalizationHelper.DisplayLocalizationConst() != 0))
				{
					return ("l:" + key);
				}
				else
				{
					return string.Format(resourceManager.GetString(key, Localization.LocalizationHelper.CurrentUserCultureInfo), args);
				}
			}
		}
	}
}
