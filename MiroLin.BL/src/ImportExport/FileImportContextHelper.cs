/*
 * Registers and checks import and export operation contexts, keyed by FileImportContext values, on
 * the IOprnContext that is fetched from IocContainer on every call. The Add methods register a
 * context and return the helper produced by AddContext. The import and formats contexts carry a
 * data object, while reimport and export carry null. The Is members later test whether a key is
 * active, and two of them also cast the stored data back to its type.
 */
using MiroLin.BL.Validation;

namespace MiroLin.BL.ImportExport
{
    public static class FileImportContextHelper
    {
      public static IOprnContextHelper<FileImportContext> AddImportFormatsContext(string dateFormat, string dateTimeFormat) 
      {
        // The two format strings are stored as this context's data, and
        // IsImportFormatsContextActiveData reads them back.
        return IocContainer.Get<IOprnContext>().AddContext(FileImportContext.ImportFormats, true, new ImportFormatsContext() { DateFormat = dateFormat, DateTimeFormat = dateTimeFormat});
      }

      public static IOprnContextHelper<FileImportContext> AddImportContext() 
      {
        return IocContainer.Get<IOprnContext>().AddContext(FileImportContext.Import, true, new EntityValidationXEYeContext());
      }
      
      public static IOprnContextHelper<FileImportContext> AddReimportContext() 
      {
        return IocContainer.Get<IOprnContext>().AddContext(FileImportContext.RejectReImport, false, null);
      }

      public static IOprnContextHelper<FileImportContext> AddExportContext() 
      {
        return IocContainer.Get<IOprnContext>().AddContext(FileImportContext.Export, false, null);
      }
      

      public static bool IsImportContextActive 
      {
        get { return IocContainer.Get<IOprnContext>().IsContextActive<FileImportContext>(FileImportContext.Import); }
      }
      
      public static bool IsImportContextActiveData(out EntityValidationXEYeContext entityValidationXEYeContext) 
      { 
        var (isContextActive, data) = IocContainer.Get<IOprnContext>().IsContextActiveData<FileImportContext>(FileImportContext.Import);
        // If the stored data is null or of another type, the cast gives null even when the
        // returned flag is true, so callers should check the out value as well as the result.
        entityValidationXEYeContext = data as EntityValidationXEYeContext;
        return isContextActive;
      }
      
      public static bool IsImportFormatsContextActiveData(out ImportFormatsContext importFormatsContext) 
      { 
        var (isContextActive, data) = IocContainer.Get<IOprnContext>().IsContextActiveData<FileImportContext>(FileImportContext.ImportFormats);
        // As with the import context, a true result can still come with a null
        // importFormatsContext.
        importFormatsContext = data as ImportFormatsContext;
        return isContextActive;
      }
      
      public static bool IsExportContextActive 
      {
        get { return IocContainer.Get<IOprnContext>().IsContextActive<FileImportContext>(FileImportContext.Export); }
      }
      
      public static bool IsReimportContextActive 
      {
        get { return IocContainer.Get<IOprnContext>().IsContextActive<FileImportContext>(FileImportContext.RejectReImport); }
      }
      
      public static bool IsUndoContextActive 
      {
        get { return IocContainer.Get<IOprnContext>().IsContextActive<FileImportContext>(FileImportContext.UndoImport); }
      }
    }
}
