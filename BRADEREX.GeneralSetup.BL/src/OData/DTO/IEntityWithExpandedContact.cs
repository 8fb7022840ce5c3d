/*
 * Declares internal contact fields flattened onto a DTO: a person name, notes, department and job
 * title, plus sets of phones and network addresses with generic element types.
 */
using System.Collections.Generic;
using MiroLin.OData;
using MiroLin.OData.DTO;
using MiroLin.OData.Edm;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
	internal interface IEntityWithExpandedContact<TPhones, TNetAddresses>
	{
		PersonName ContactPerson { get; set; }
		string ContactNotes { get; set; }
		string ContactDepartment { get; set; }
		string ContactJobTitle { get; set; }
		ISet<TPhones> ContactPhones { get; set; }
		ISet<TNetAddresses> ContactNetAddresses { get; set; }
	}
}
