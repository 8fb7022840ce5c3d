using BRADEREX.AccAuthorization.BL.Modularity;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using System;

namespace BRADEREX.AccAuthorization.BL.Setup
{
	#region Entity

	/// <summary>
	/// Подтип операции
	/// </summary>
	[DisplayResource(new Type[] { typeof(SR) })]
	[ClassId("C8526C78-30EA-4F21-91DF-E76F62DE3803")]
	public class AccountOperationSubType : CmpPsevdoOwned<int, AccountOperationType>
	{
		/// <summary>
		/// Описание подтипа
		/// </summary>
		public virtual string Description { get; set; }
	}

	#endregion

	#region Validator

	/// <summary>
	/// Валидация подтипов операции н/з подтипы не в словаре
	/// </summary>
	public class AccountOperationSubTypeValidator : ValidationDefEx<AccountOperationSubType>
	{
	}

	#endregion
}
