/*
 * Reports errors into a Lazy StringBuilder, which is only built once its Value is read, given a
 * generic type and a prefix defaulting to empty.
 */
using System;
using System.Text;

namespace MiroLin.Tech.BL.ExportImport;

public interface IDTSEntity
{
	void SetErrors(Lazy<StringBuilder> sb, string genericType, string prefix = "");
}
