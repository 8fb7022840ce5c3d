/*
 * Import lookup that also lists, as lambda expressions, the fields it can compute.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.ExportImport;

public interface IImportCalculator : IImportLookup
{
	IReadOnlyList<LambdaExpression> GetApplicableFields();
}
