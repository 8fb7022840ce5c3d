using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Tech.BL.ExportImport.PDF;

namespace MiroLin.Web.Controllers.BaseController
{
	/// <summary>
	/// Builds a file from the chosen ids; templateId and pageSettings are optional.
	/// </summary>
	public interface IUserExportControllerBase<TId> where TId : IEquatable<TId>
	{
		/// <summary>
		/// Generation of file by using id of entity
		/// </summary>
		FileContentResult GenerateTicket( IEnumerable<TId> ids, string filterId, string viewId, long? templateId = null, PdfPageSettings pageSettings = null );
	}
}
