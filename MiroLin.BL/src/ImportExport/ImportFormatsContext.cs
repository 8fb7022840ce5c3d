/*
 * Holds the date and date-time format strings stored by AddImportFormatsContext.
 */
namespace MiroLin.BL.ImportExport
{
  public class ImportFormatsContext
  {
    public string DateFormat { get; set; }
    public string DateTimeFormat { get; set; }
  }
}
