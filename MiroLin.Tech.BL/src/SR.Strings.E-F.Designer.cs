namespace MiroLin.Tech.BL {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class SR {
        /// <summary>
        ///   Looks up a localized string similar to Excel.
        /// </summary>
        public static string ExcelName {
            get {
                return Keys_SR.GetString("ExcelName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception.
        /// </summary>
        public static string Exception {
            get {
                return Keys_SR.GetString("Exception");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception while converting structure needed for import.
        /// </summary>
        public static string ExceptionEmptyTypeForImport {
            get {
                return Keys_SR.GetString("ExceptionEmptyTypeForImport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        public static string ExceptionMessage {
            get {
                return Keys_SR.GetString("ExceptionMessage");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External representation for type {0} not specified.
        /// </summary>
        public static string ExceptionNoExtRepForType {
            get {
                return Keys_SR.GetString("ExceptionNoExtRepForType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to StackTrace.
        /// </summary>
        public static string ExceptionStackTrace {
            get {
                return Keys_SR.GetString("ExceptionStackTrace");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exclude from export.
        /// </summary>
        public static string ExcludeFromExport {
            get {
                return Keys_SR.GetString("ExcludeFromExport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Исключать при обработке.
        /// </summary>
        public static string ExcludeFromProcess {
            get {
                return Keys_SR.GetString("ExcludeFromProcess");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executed by.
        /// </summary>
        public static string ExecutedBy {
            get {
                return Keys_SR.GetString("ExecutedBy");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow only the following user to execute:.
        /// </summary>
        public static string ExecuteUnderUser {
            get {
                return Keys_SR.GetString("ExecuteUnderUser");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ExecuteUser.
        /// </summary>
        public static string ExecuteUser {
            get {
                return Keys_SR.GetString("ExecuteUser");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execution.
        /// </summary>
        public static string Execution {
            get {
                return Keys_SR.GetString("Execution");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit code.
        /// </summary>
        public static string ExitCode {
            get {
                return Keys_SR.GetString("ExitCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Explicit.
        /// </summary>
        public static string Explicit {
            get {
                return Keys_SR.GetString("Explicit");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export by filter code prefix.
        /// </summary>
        public static string ExportByFilterPrefix {
            get {
                return Keys_SR.GetString("ExportByFilterPrefix");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select structures which have codes, starting with following prefix.
        /// </summary>
        public static string ExportByFilterPrefixHint {
            get {
                return Keys_SR.GetString("ExportByFilterPrefixHint");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files must include:.
        /// </summary>
        public static string ExportFile {
            get {
                return Keys_SR.GetString("ExportFile");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Structures, which code starting that:.
        /// </summary>
        public static string ExportStructByFilter {
            get {
                return Keys_SR.GetString("ExportStructByFilter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export structures not marked &quot;{0}&quot;.
        /// </summary>
        public static string ExportStructNotForImport {
            get {
                return Keys_SR.GetString("ExportStructNotForImport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It&apos;s must be included only additional structures, on witch the other structures are pointing..
        /// </summary>
        public static string ExportStructuresMissed {
            get {
                return Keys_SR.GetString("ExportStructuresMissed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extender.
        /// </summary>
        public static string Extender {
            get {
                return Keys_SR.GetString("Extender");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extender can be added / edited only here. Use &quot;&lt;-&quot; for removing.
        /// </summary>
        public static string ExtenderLegendDescription {
            get {
                return Keys_SR.GetString("ExtenderLegendDescription");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extender shortcut.
        /// </summary>
        public static string ExtenderShortcut {
            get {
                return Keys_SR.GetString("ExtenderShortcut");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ext..
        /// </summary>
        public static string Extension {
            get {
                return Keys_SR.GetString("Extension");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extension to rename:.
        /// </summary>
        public static string ExtensionToRename {
            get {
                return Keys_SR.GetString("ExtensionToRename");
            }
        }
		
		/// <summary>
        ///   Looks up a localized string similar to Ст. 106.
        /// </summary>
        public static string F106 {
            get {
                return Keys_SR.GetString("F106");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ст. 107.
        /// </summary>
        public static string F107 {
            get {
                return Keys_SR.GetString("F107");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ст. 108.
        /// </summary>
        public static string F108 {
            get {
                return Keys_SR.GetString("F108");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ст. 114.
        /// </summary>
        public static string F114 {
            get {
                return Keys_SR.GetString("F114");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ФЦС код.
        /// </summary>
        public static string FcsCode {
            get {
                return Keys_SR.GetString("FcsCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле.
        /// </summary>
        public static string Field {
            get {
                return Keys_SR.GetString("Field");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле &quot;{0}&quot; может быть указано только однократно.
        /// </summary>
        public static string FieldCanBeSpecifiedOnlyOnce(object localizedPath) {
            return Keys_SR.GetString("FieldCanBeSpecifiedOnlyOnce", localizedPath);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field can only be added together with lookup.
        /// </summary>
        public static string FieldCanOnlyBeAddedTogetherWithLookup {
            get {
                return Keys_SR.GetString("FieldCanOnlyBeAddedTogetherWithLookup");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field &quot;{0}&quot;.
        /// </summary>
        public static string FieldExpressionName {
            get {
                return Keys_SR.GetString("FieldExpressionName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Field &quot;{0}&quot; must follow the field &quot;{1}&quot; immediately.
        /// </summary>
        public static string FieldFollowImediatelyError {
            get {
                return Keys_SR.GetString("FieldFollowImediatelyError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле &quot;{0}&quot; не указано в файле.
        /// </summary>
        public static string FieldFromFileNotSpecified(object localizedPath) {
            return Keys_SR.GetString("FieldFromFileNotSpecified", localizedPath);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле &quot;{0}&quot; является обязательным.
        /// </summary>
        public static string FieldIsRequiredWithConditionError {
            get {
                return Keys_SR.GetString("FieldIsRequiredWithConditionError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Совпадения по полям.
        /// </summary>
        public static string FieldMatches {
            get {
                return Keys_SR.GetString("FieldMatches");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле &quot;{0}&quot; должно быть указано до указания поля &quot;{1}&quot;.
        /// </summary>
        public static string FieldMustBeSpecifiedBeforeLookup(object localizedPath, object dependentFieldLocalized) {
            return Keys_SR.GetString("FieldMustBeSpecifiedBeforeLookup", localizedPath, dependentFieldLocalized);
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поле &quot;{0}&quot; сущности является обязательным.
        /// </summary>
        public static string FieldOfEntityIsMandatoryError {
            get {
                return Keys_SR.GetString("FieldOfEntityIsMandatoryError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поля.
        /// </summary>
        public static string Fields {
            get {
                return Keys_SR.GetString("Fields");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Поля &quot;{0}&quot; и &quot;{1}&quot; должны иметь одинаковый тип.
        /// </summary>
        public static string FieldsSameTypeError {
            get {
                return Keys_SR.GetString("FieldsSameTypeError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Тип поля.
        /// </summary>
        public static string FieldType {
            get {
                return Keys_SR.GetString("FieldType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        public static string File {
            get {
                return Keys_SR.GetString("File");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File already imported.
        /// </summary>
        public static string FileAlreadyImported {
            get {
                return Keys_SR.GetString("FileAlreadyImported");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File &quot;{0}&quot; is damaged and can not be imported. Reason: {1}.
        /// </summary>
        public static string FileBroken {
            get {
                return Keys_SR.GetString("FileBroken");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File &quot;{0}&quot; Conversion error.
        /// </summary>
        public static string FileConversionFailed {
            get {
                return Keys_SR.GetString("FileConversionFailed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File &quot;{0}&quot; converted ok.
        /// </summary>
        public static string FileConvertedOk {
            get {
                return Keys_SR.GetString("FileConvertedOk");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error getting crypto key.
        /// </summary>
        public static string FileCryptoKeyGettingFailed {
            get {
                return Keys_SR.GetString("FileCryptoKeyGettingFailed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error decryption file {0} contents.
        /// </summary>
        public static string FileDecryptionFailed {
            get {
                return Keys_SR.GetString("FileDecryptionFailed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File &quot;{0}&quot; duplicates Document record with Id = {1} and has not been loaded.
        /// </summary>
        public static string FileDuplicatesImpoerted {
            get {
                return Keys_SR.GetString("FileDuplicatesImpoerted");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File encryption error {0}.
        /// </summary>
        public static string FileEncryptionFailed {
            get {
                return Keys_SR.GetString("FileEncryptionFailed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File export / import.
        /// </summary>
        public static string FileExportImport {
            get {
                return Keys_SR.GetString("FileExportImport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File&apos;s field path.
        /// </summary>
        public static string FileFieldPath {
            get {
                return Keys_SR.GetString("FileFieldPath");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The AccessFileName for \&quot;&lt;0&gt;\&quot; cannot be empty.
        /// </summary>
        public static string FileHelperMsg_AccessFileNameIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_AccessFileNameIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The args can not be empty.
        /// </summary>
        public static string FileHelperMsg_ArgsCanBeNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_ArgsCanBeNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The array for the field &quot;&lt;0&gt;&quot; is null, contains less than the minimum number of elements.
        /// </summary>
        public static string FileHelperMsg_ArrayIsNullMinLen {
            get {
                return Keys_SR.GetString("FileHelperMsg_ArrayIsNullMinLen");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The array has more than &lt;1&gt; elements on &lt;0&gt; Class.
        /// </summary>
        public static string FileHelperMsg_ArrayLengthGreaterThanMin {
            get {
                return Keys_SR.GetString("FileHelperMsg_ArrayLengthGreaterThanMin");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The array only contains &lt;1&gt; elements on \&quot;&lt;0&gt;\&quot; Class. (should contain at least &lt;2&gt; elements).
        /// </summary>
        public static string FileHelperMsg_ArrayLengthLessThanMin {
            get {
                return Keys_SR.GetString("FileHelperMsg_ArrayLengthLessThanMin");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Field \&quot;&lt;0&gt;\&quot; have MaxLength Parameter with Value &lt;2&gt; but the array should have minimum length of &lt;1&gt;.
        /// </summary>
        public static string FileHelperMsg_ArrayLenWrongMax {
            get {
                return Keys_SR.GetString("FileHelperMsg_ArrayLenWrongMax");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Field \&quot;&lt;0&gt;\&quot; have MinLength Parameter with Value &lt;1&gt; but the Length property of array is set to &lt;2&gt;.
        /// </summary>
        public static string FileHelperMsg_ArrayLenWrongMin {
            get {
                return Keys_SR.GetString("FileHelperMsg_ArrayLenWrongMin");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must always specify an Assembly name..
        /// </summary>
        public static string FileHelperMsg_AssemblyIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_AssemblyIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The string &lt;2&gt; could not be converted to a boolean value. Consider using the attribute BoolConverterAttribute with FieldConverter. Line: &lt;1&gt; Column: &lt;3&gt;.
        /// </summary>
        public static string FileHelperMsg_BoolNotRecognized {
            get {
                return Keys_SR.GetString("FileHelperMsg_BoolNotRecognized");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The bufferSize must be &gt; 0 (zero or negative no valido).
        /// </summary>
        public static string FileHelperMsg_BufferSizeIsNonPositive {
            get {
                return Keys_SR.GetString("FileHelperMsg_BufferSizeIsNonPositive");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;0&gt; can&apos;t be null.
        /// </summary>
        public static string FileHelperMsg_CantBeNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_CantBeNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The source and the dest path must be different.
        /// </summary>
        public static string FileHelperMsg_CantBeSame {
            get {
                return Keys_SR.GetString("FileHelperMsg_CantBeSame");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record class &quot;&lt;0&gt;&quot; must contain at least one field definition..
        /// </summary>
        public static string FileHelperMsg_ClassTooShort {
            get {
                return Keys_SR.GetString("FileHelperMsg_ClassTooShort");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record class \&quot;&lt;0&gt;\&quot; have not a default constructor.
        /// </summary>
        public static string FileHelperMsg_ClassWithOutDefaultConstructor {
            get {
                return Keys_SR.GetString("FileHelperMsg_ClassWithOutDefaultConstructor");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must always define one ore more fields on all the Record classes. name your file: &quot;&lt;0&gt;&quot;.
        /// </summary>
        public static string FileHelperMsg_ClassWithOutFields {
            get {
                return Keys_SR.GetString("FileHelperMsg_ClassWithOutFields");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record class &quot;&lt;0&gt;&quot; does not have the attribute DelimitedRecordAttribute or DelimitedRecordAttribute..
        /// </summary>
        public static string FileHelperMsg_ClassWithOutRecordAttribute {
            get {
                return Keys_SR.GetString("FileHelperMsg_ClassWithOutRecordAttribute");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The last column is &lt;3&gt; and the length of the row is : &lt;1&gt; Row &lt;0&gt; Field Class &lt;4&gt; (&lt;2&gt;).
        /// </summary>
        public static string FileHelperMsg_ColumnOutOfRange {
            get {
                return Keys_SR.GetString("FileHelperMsg_ColumnOutOfRange");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Converter &lt;0&gt; does not have a constructor with the required parameters (e.g. Decimal Value, Type EnumValue).
        /// </summary>
        public static string FileHelperMsg_ConstructorForConverterNotFound {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConstructorForConverterNotFound");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The string &lt;2&gt; could not be converted. Line: &lt;1&gt; Column: &lt;3&gt;.
        /// </summary>
        public static string FileHelperMsg_ConversionError {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConversionError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The converter &quot;&lt;2&gt;&quot; for the field &quot;&lt;0&gt;&quot; does not converts to the type &quot;&lt;1&gt;&quot;.
        /// </summary>
        public static string FileHelperMsg_ConverterIsWrong {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConverterIsWrong");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The converter &lt;0&gt; was not found.
        /// </summary>
        public static string FileHelperMsg_ConverterNotFound {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConverterNotFound");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Class &lt;0&gt; with the String &lt;4&gt; throws an exception in the conversion process execution of a CustomConverter Incorrect result. Line: &lt;1&gt; Column: &lt;5&gt; Extra information: &lt;6&gt;.
        /// </summary>
        public static string FileHelperMsg_ConvertExceptionCustomConverterException {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConvertExceptionCustomConverterException");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Class &lt;0&gt; with the string &lt;2&gt; does not fill completely the record. Line: &lt;1&gt; Before: &lt;3&gt;.
        /// </summary>
        public static string FileHelperMsg_ConvertExceptionLessChars {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConvertExceptionLessChars");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to /The Class &lt;0&gt; with the string &lt;2&gt; caused a buffer overflow when reading the Record, check the configuration of FixedLength Nombre linea &lt;1&gt;: Exceso: &lt;3&gt;.
        /// </summary>
        public static string FileHelperMsg_ConvertExceptionMoreChars {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConvertExceptionMoreChars");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The string &lt;2&gt; could not be converted using the format &lt;3&gt;. Line: &lt;1&gt; Column: &lt;4&gt;.
        /// </summary>
        public static string FileHelperMsg_ConvertExceptionUsingFormat {
            get {
                return Keys_SR.GetString("FileHelperMsg_ConvertExceptionUsingFormat");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insufficient data to the header file CSV.
        /// </summary>
        public static string FileHelperMsg_CSVNotEnoughInfo {
            get {
                return Keys_SR.GetString("FileHelperMsg_CSVNotEnoughInfo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field &lt;0&gt;: is not a supported attribute. Remove the attributes &lt;1&gt;, &lt;2&gt;, or &lt;3&gt;..
        /// </summary>
        public static string FileHelperMsg_CustomAttrNotSupported {
            get {
                return Keys_SR.GetString("FileHelperMsg_CustomAttrNotSupported");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Custom Converter must inherit from ConverterBase.
        /// </summary>
        public static string FileHelperMsg_CustomConverterMustInheritConverterBase {
            get {
                return Keys_SR.GetString("FileHelperMsg_CustomConverterMustInheritConverterBase");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Field &lt;0&gt; must have a CustomConverter, because it&apos;s a Enum that not map to a C# int type enum..
        /// </summary>
        public static string FileHelperMsg_CustomConverterNeeded {
            get {
                return Keys_SR.GetString("FileHelperMsg_CustomConverterNeeded");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The database name cannot be empty.
        /// </summary>
        public static string FileHelperMsg_DatabaseNameIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_DatabaseNameIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Entities1 can not be null.
        /// </summary>
        public static string FileHelperMsg_DataLink1RecordTypeIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_DataLink1RecordTypeIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Entities2 can not be null.
        /// </summary>
        public static string FileHelperMsg_DataLink2RecordTypeIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_DataLink2RecordTypeIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The string &lt;0&gt; could not be converted to a boolean value. Consider attribute FieldConverter BoolConverter.
        /// </summary>
        public static string FileHelperMsg_DefaultBoolNotRecognized {
            get {
                return Keys_SR.GetString("FileHelperMsg_DefaultBoolNotRecognized");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passing class &lt;0&gt; to the Delimited Engine and it does not have the attribute DelimitedRecord..
        /// </summary>
        public static string FileHelperMsg_DelimitedRecordAttributeAbsent {
            get {
                return Keys_SR.GetString("FileHelperMsg_DelimitedRecordAttributeAbsent");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You always must specify a delimiter..
        /// </summary>
        public static string FileHelperMsg_DelimiterIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_DelimiterIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The delimiter char&apos;&lt;2&gt;&apos; could not be found after field Name: &lt;3&gt; Class: &lt;5&gt;. Line: &lt;1&gt; Column: &lt;4&gt;.
        /// </summary>
        public static string FileHelperMsg_DelimiterNotFoundAfterField {
            get {
                return Keys_SR.GetString("FileHelperMsg_DelimiterNotFoundAfterField");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The CBR-NotifiableSystemEvent file cannot contain different record types.
        /// </summary>
        public static string FileHelperMsg_DiffRecordTypeUsed {
            get {
                return Keys_SR.GetString("FileHelperMsg_DiffRecordTypeUsed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The number of elements to be written from the array are different from the recordTypes array.
        /// </summary>
        public static string FileHelperMsg_ElementsNumberNotSame {
            get {
                return Keys_SR.GetString("FileHelperMsg_ElementsNumberNotSame");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have to specify a name for the Dynamically built class..
        /// </summary>
        public static string FileHelperMsg_EmptyClassName {
            get {
                return Keys_SR.GetString("FileHelperMsg_EmptyClassName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The comment token can not be empty..
        /// </summary>
        public static string FileHelperMsg_EmptyCommentString {
            get {
                return Keys_SR.GetString("FileHelperMsg_EmptyCommentString");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The CustomConverter &lt;0&gt; have not a constructorFoundParams with parameters.
        /// </summary>
        public static string FileHelperMsg_EmptyConstructorForConverter {
            get {
                return Keys_SR.GetString("FileHelperMsg_EmptyConstructorForConverter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify the name of the DynamicField.
        /// </summary>
        public static string FileHelperMsg_EmptyFieldName {
            get {
                return Keys_SR.GetString("FileHelperMsg_EmptyFieldName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify the type of the DynamicField.
        /// </summary>
        public static string FileHelperMsg_EmptyFieldType {
            get {
                return Keys_SR.GetString("FileHelperMsg_EmptyFieldType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; An empty string was found when reading the field &lt;3&gt; The parameter NullValue is needed for parsing this field Protected Since records not having this info have problems if the field is empty.
        /// </summary>
        public static string FileHelperMsg_EmptyStringFound {
            get {
                return Keys_SR.GetString("FileHelperMsg_EmptyStringFound");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The array recordTypes cannot be empty.
        /// </summary>
        public static string FileHelperMsg_EmptyTypeArrNotValidMultiRecordEngine {
            get {
                return Keys_SR.GetString("FileHelperMsg_EmptyTypeArrNotValidMultiRecordEngine");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field &lt;0&gt; has not the proper quotation, End Of Stream was reached before ending . Line: &lt;1&gt; Class: &lt;3&gt; Field: &lt;2&gt;.
        /// </summary>
        public static string FileHelperMsg_EndOfStreamInsideField {
            get {
                return Keys_SR.GetString("FileHelperMsg_EndOfStreamInsideField");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; value &lt;2&gt; not found in enum &lt;3&gt;. Line: &lt;4&gt; Column: &lt;1&gt;.
        /// </summary>
        public static string FileHelperMsg_EnumValueNotFound {
            get {
                return Keys_SR.GetString("FileHelperMsg_EnumValueNotFound");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field &lt;0&gt; has not the proper quotation, EOL char was found before ending the field. Line: &lt;1&gt; Class: &lt;3&gt; Field: &lt;2&gt;.
        /// </summary>
        public static string FileHelperMsg_EOLInsideField {
            get {
                return Keys_SR.GetString("FileHelperMsg_EOLInsideField");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generating the code to parse fields &lt;0&gt; the expression has an error: &lt;1&gt; Revise the Condition configured in the FieldCondition Atribute and used conjunction with the field &lt;2&gt; from the class &lt;3&gt;.
        /// </summary>
        public static string FileHelperMsg_ErrorCompilingExpression {
            get {
                return Keys_SR.GetString("FileHelperMsg_ErrorCompilingExpression");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Excel file &lt;0&gt; not found..
        /// </summary>
        public static string FileHelperMsg_ExcelFileNotFound {
            get {
                return Keys_SR.GetString("FileHelperMsg_ExcelFileNotFound");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The ExecuteInBatch parameter cannot be zero.
        /// </summary>
        public static string FileHelperMsg_ExecuteInBatchSizeIsZero {
            get {
                return Keys_SR.GetString("FileHelperMsg_ExecuteInBatchSizeIsZero");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Can not specify Optional field in the middle of the record. Field: &lt;0&gt; .
        /// </summary>
        public static string FileHelperMsg_ExpectingFieldOptional {
            get {
                return Keys_SR.GetString("FileHelperMsg_ExpectingFieldOptional");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute FieldAlign for the Field &lt;0&gt; is wrong. The method of alignment cannot be valid alignmentMethod.Auto.
        /// </summary>
        public static string FileHelperMsg_FieldAlignAttrIsWrong {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldAlignAttrIsWrong");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The FieldArrayLengthAttribute parameter minLength cannot be negative on &lt;0&gt; Class..
        /// </summary>
        public static string FileHelperMsg_FieldArrayLengthAttrIsInvalid {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldArrayLengthAttrIsInvalid");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute FieldArrayLength for the Field \&quot;&lt;0&gt;\&quot; is wrong. The start can not be less than or equal to 0, and in FixedLength Record class the length should be greater that the size four fields less than 1.
        /// </summary>
        public static string FileHelperMsg_FieldArrayLengthAttrIsWrong {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldArrayLengthAttrIsWrong");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute FieldDelimiter for the Field &lt;0&gt; is wrong. The delimiter cannot be null or an empty string..
        /// </summary>
        public static string FileHelperMsg_FieldDelimiterAttrIsWrong {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldDelimiterAttrIsWrong");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The FieldFixedLength attribute cannot be used together with the FieldDelimiter or FieldQuoted attributes.
        /// </summary>
        public static string FileHelperMsg_FieldFixedLengthAttrConflict {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldFixedLengthAttrConflict");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute FieldFixedLength for the Field &lt;0&gt; is wrong. The length must be greater than 0..
        /// </summary>
        public static string FileHelperMsg_FieldFixedLengthAttrIsWrong {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldFixedLengthAttrIsWrong");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Field &lt;0&gt; cannot have zero length..
        /// </summary>
        public static string FileHelperMsg_FieldLengthIsZero {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldLengthIsZero");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type of the Field &lt;0&gt; is not supported, Only arrays of primitive types can be parsed with this attribute. Unsupported type &lt;1&gt; Possible solution: make the field a primitive type.
        /// </summary>
        public static string FileHelperMsg_FieldNonComparable {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldNonComparable");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Field &lt;0&gt; was not found in the class &lt;1&gt;, Check the Name of the field in the File Excel or in the condition..
        /// </summary>
        public static string FileHelperMsg_FieldNotFound {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldNotFound");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; field &lt;2&gt; doesn&apos;t begin with the quoted char, instead it begins with &lt;3&gt;. Line: &lt;1&gt; Column: &lt;4&gt;.
        /// </summary>
        public static string FileHelperMsg_FieldNotStartsWithQuotedChar {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldNotStartsWithQuotedChar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Field &lt;0&gt; is adjacent to the field &lt;3&gt;, in a nested field structure. Or do you mean: &lt;4&gt; or &lt;5&gt;.
        /// </summary>
        public static string FileHelperMsg_FieldNullValueIsMissing {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldNullValueIsMissing");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field &lt;0&gt; can only be optional if it&apos;s the last field..
        /// </summary>
        public static string FileHelperMsg_FieldOptional {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldOptional");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute FieldQuoted for the Field &lt;0&gt; is wrong. the char cannot be \0.
        /// </summary>
        public static string FileHelperMsg_FieldQuotedAttrIsWrong {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldQuotedAttrIsWrong");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are arrays of primitive types with size 0 and array length attributes MinLength and MaxLength is 0. Add FieldNullValue property to the FieldArrayLengthAttribute. Example: [FieldArrayLength(0, 0, FieldNullValue = &quot;&quot;)].
        /// </summary>
        public static string FileHelperMsg_FieldSeparatorNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_FieldSeparatorNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The File Storage Provider &lt;0&gt; must have a non empty name..
        /// </summary>
        public static string FileHelperMsg_FileStorageProviderNoName {
            get {
                return Keys_SR.GetString("FileHelperMsg_FileStorageProviderNoName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  The File Storage Provider &lt;0&gt; must have the type specified.
        /// </summary>
        public static string FileHelperMsg_FileStorageProviderNoType {
            get {
                return Keys_SR.GetString("FileHelperMsg_FileStorageProviderNoType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The FillRecordCallback cannot be null.
        /// </summary>
        public static string FileHelperMsg_FillRecordCallbackIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_FillRecordCallbackIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passing class &lt;0&gt; to the FixedLength Engine and it does not have the attribute FixedLengthRecord..
        /// </summary>
        public static string FileHelperMsg_FixedLengthRecordAttrAbsent {
            get {
                return Keys_SR.GetString("FileHelperMsg_FixedLengthRecordAttrAbsent");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Delimiter cannot contain the burred  char &lt;0&gt;.
        /// </summary>
        public static string FileHelperMsg_ForbiddenDelimiter {
            get {
                return Keys_SR.GetString("FileHelperMsg_ForbiddenDelimiter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The GetInsertSql callback cannot be null.
        /// </summary>
        public static string FileHelperMsg_GetInsertSqlCallbackIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_GetInsertSqlCallbackIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The System Type specified is not a enum.
        /// </summary>
        public static string FileHelperMsg_ImputIsNotEnum {
            get {
                return Keys_SR.GetString("FileHelperMsg_ImputIsNotEnum");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute CharConverterAttribute of field &lt;0&gt; has a invalid format for char conversion. StrTo must contain two characters, StrFrom must contain a char. These errors usually occur when the template records are incomplete or outdated. Please re-load the template and try again..
        /// </summary>
        public static string FileHelperMsg_InvalidCharCOnverterFormat {
            get {
                return Keys_SR.GetString("FileHelperMsg_InvalidCharCOnverterFormat");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute FieldConverter of field &lt;0&gt; cannot be a null or empty string using conversion of type DateTime..
        /// </summary>
        public static string FileHelperMsg_InvalidDateTimeConverterFormat {
            get {
                return Keys_SR.GetString("FileHelperMsg_InvalidDateTimeConverterFormat");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Guid format is invalid: &lt;0&gt;.
        /// </summary>
        public static string FileHelperMsg_InvalidGUIDFormat {
            get {
                return Keys_SR.GetString("FileHelperMsg_InvalidGUIDFormat");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field has an invalid identifier &quot;&lt;0&gt;&quot;.
        /// </summary>
        public static string FileHelperMsg_InvalidIdentifier {
            get {
                return Keys_SR.GetString("FileHelperMsg_InvalidIdentifier");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jagged Arrays not supported on field &lt;0&gt;, Only single dimension arrays are supported.
        /// </summary>
        public static string FileHelperMsg_JaggedArrayNotSupported {
            get {
                return Keys_SR.GetString("FileHelperMsg_JaggedArrayNotSupported");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An empty line was found on line &lt;0&gt;.
        /// </summary>
        public static string FileHelperMsg_LineIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_LineIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify the FieldArrayLength attribute for all fields, except the last one if it is an array..
        /// </summary>
        public static string FileHelperMsg_MissingFieldArrayLenghtInNotLastField {
            get {
                return Keys_SR.GetString("FileHelperMsg_MissingFieldArrayLenghtInNotLastField");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can not mix Auto-Properties and fields on the class Forms, You should use fields or Auto-Properties in all the class..
        /// </summary>
        public static string FileHelperMsg_MixOfStandardAndAutoPropertiesFields {
            get {
                return Keys_SR.GetString("FileHelperMsg_MixOfStandardAndAutoPropertiesFields");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must call BeginReadFile to start the reading..
        /// </summary>
        public static string FileHelperMsg_MustCallBeginReadBeforeLoop {
            get {
                return Keys_SR.GetString("FileHelperMsg_MustCallBeginReadBeforeLoop");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Neither null nor empty.
        /// </summary>
        public static string FileHelperMsg_NeitherNullOrEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_NeitherNullOrEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; A newline was found inside the field &lt;3&gt; In a non quoted string this is invalid. Line: &lt;1&gt; Column: &lt;2&gt;.
        /// </summary>
        public static string FileHelperMsg_NewLineInsideValue {
            get {
                return Keys_SR.GetString("FileHelperMsg_NewLineInsideValue");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The method BeginReadFile not called Not posible read the file..
        /// </summary>
        public static string FileHelperMsg_NoBeginReadFileCall {
            get {
                return Keys_SR.GetString("FileHelperMsg_NoBeginReadFileCall");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The method BeginWriteFile not called Not posible write to the file..
        /// </summary>
        public static string FileHelperMsg_NoBeginWriteFileCall {
            get {
                return Keys_SR.GetString("FileHelperMsg_NoBeginWriteFileCall");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The field &lt;0&gt; doesn&apos;t have the atttribute [FieldFixedLength] and you are using a FixedLength Engine. Each field of the record should have this Attribute..
        /// </summary>
        public static string FileHelperMsg_NoFieldFixedLengthAttr {
            get {
                return Keys_SR.GetString("FileHelperMsg_NoFieldFixedLengthAttr");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record class &quot;&lt;0&gt;&quot; must contain at least one scope field definition with the attributes _FieldDelimiter_, _FieldQuoted_ or _FieldFixedLength_..
        /// </summary>
        public static string FileHelperMsg_NoFieldInRecordClass {
            get {
                return Keys_SR.GetString("FileHelperMsg_NoFieldInRecordClass");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The string &lt;2&gt; does not have any of the configured formats. Used formats: &lt;3&gt; Line: &lt;1&gt;.
        /// </summary>
        public static string FileHelperMsg_NoFormatMatched {
            get {
                return Keys_SR.GetString("FileHelperMsg_NoFormatMatched");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NULL Assigned.
        /// </summary>
        public static string FileHelperMsg_NullAssigned {
            get {
                return Keys_SR.GetString("FileHelperMsg_NullAssigned");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The attribute FieldConverter of field &lt;0&gt; cannot be a null or empty string using conversion of type DateTime..
        /// </summary>
        public static string FileHelperMsg_NullDateTimeConverter {
            get {
                return Keys_SR.GetString("FileHelperMsg_NullDateTimeConverter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record class cannot be null.
        /// </summary>
        public static string FileHelperMsg_NullRecordClass {
            get {
                return Keys_SR.GetString("FileHelperMsg_NullRecordClass");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The array recordTypes cannot be null.
        /// </summary>
        public static string FileHelperMsg_NullTypeArrNotValidMultiRecordEngine {
            get {
                return Keys_SR.GetString("FileHelperMsg_NullTypeArrNotValidMultiRecordEngine");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; An empty value was found on field &lt;1&gt;, Line &lt;2&gt; and Column &lt;3&gt;. StackTrace: The field is not marked with the attribute FieldNullValue and so it can&apos;t be empty. This exception is usually thrown when you have an empty string on a non marked field..
        /// </summary>
        public static string FileHelperMsg_NullValueFoundNoFieldNullValueAttribute {
            get {
                return Keys_SR.GetString("FileHelperMsg_NullValueFoundNoFieldNullValueAttribute");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value of the attribute FieldNullValue &lt;0&gt; has an invalid type &lt;1&gt;, The type should match the attribute type &lt;2&gt;..
        /// </summary>
        public static string FileHelperMsg_NullValueWrongType {
            get {
                return Keys_SR.GetString("FileHelperMsg_NullValueWrongType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Connection String cannot be empty.
        /// </summary>
        public static string FileHelperMsg_OleDbConnectionIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_OleDbConnectionIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We should specify the FieldOrder attribute in all the fields of the class or any field has the same Order, It is invalid: &lt;0&gt;.
        /// </summary>
        public static string FileHelperMsg_PartialFieldOrder {
            get {
                return Keys_SR.GetString("FileHelperMsg_PartialFieldOrder");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify the FieldOrder attribute in all auto-properties of the class..
        /// </summary>
        public static string FileHelperMsg_PartialFieldOrderInAutoProperty {
            get {
                return Keys_SR.GetString("FileHelperMsg_PartialFieldOrderInAutoProperty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The path cannot be empty.
        /// </summary>
        public static string FileHelperMsg_PathIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_PathIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Source Provider cannot be null.
        /// </summary>
        public static string FileHelperMsg_Provider1IsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_Provider1IsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Dest Provider cannot be null.
        /// </summary>
        public static string FileHelperMsg_Provider2IsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_Provider2IsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Provider cannot be null.
        /// </summary>
        public static string FileHelperMsg_ProviderIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_ProviderIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The quoted character &apos;&lt;2&gt;&apos; does not occur before a separator. Only white spaces are allowed between the quoted char and the separator. Line: &lt;1&gt;.
        /// </summary>
        public static string FileHelperMsg_QuotedCharBeforeSeparator {
            get {
                return Keys_SR.GetString("FileHelperMsg_QuotedCharBeforeSeparator");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The quote char cannot be \0..
        /// </summary>
        public static string FileHelperMsg_QuotedNullChar {
            get {
                return Keys_SR.GetString("FileHelperMsg_QuotedNullChar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must first call BeginRead to start reading the stream..
        /// </summary>
        public static string FileHelperMsg_ReadNotStarted {
            get {
                return Keys_SR.GetString("FileHelperMsg_ReadNotStarted");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must declare a FileMode as Read or ReadWrite in order to use Reading methods..
        /// </summary>
        public static string FileHelperMsg_ReadWhileWriting {
            get {
                return Keys_SR.GetString("FileHelperMsg_ReadWhileWriting");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You cannot call this method now because the record &lt;0&gt; cannot be handled by this MasterDetailEngine..
        /// </summary>
        public static string FileHelperMsg_RecordCannotBeHandled {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordCannotBeHandled");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The RecordType &lt;0&gt; at index &lt;1&gt; cannot be handled by this MasterDetailEngine..
        /// </summary>
        public static string FileHelperMsg_RecordCannotBeHandledAtIndex {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordCannotBeHandledAtIndex");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The class &lt;0&gt; not support IComparable so you cannot use a Sort function in the engine..
        /// </summary>
        public static string FileHelperMsg_RecordClassNonComparable {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordClassNonComparable");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record can not be null (it is null at index &lt;0&gt; =.
        /// </summary>
        public static string FileHelperMsg_RecordIsNullAtIndex {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordIsNullAtIndex");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The records array cannot be null.
        /// </summary>
        public static string FileHelperMsg_RecordsCannotBeNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordsCannotBeNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The RecordSelector cannot be Null.
        /// </summary>
        public static string FileHelperMsg_RecordselectorIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordselectorIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must specify a record type using the RecordSelector.
        /// </summary>
        public static string FileHelperMsg_RecordSelectorIsNullOnRead {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordSelectorIsNullOnRead");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error: The type is not &lt;0&gt;.
        /// </summary>
        public static string FileHelperMsg_RecordTypeMismatch {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordTypeMismatch");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The type &lt;0&gt; have not a Class in the Array RecordType: &lt;1&gt; Record processed: &lt;2&gt;.
        /// </summary>
        public static string FileHelperMsg_RecordTypeNotConfigured {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordTypeNotConfigured");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record class &quot;&lt;0&gt;&quot; must contain at least one field that can retrieve the masterBinding value (foreign key)..
        /// </summary>
        public static string FileHelperMsg_RecordWithoutValues {
            get {
                return Keys_SR.GetString("FileHelperMsg_RecordWithoutValues");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We should specify the FieldOrder attribute in all the fields of the class or the FieldOrder cannot be the same, It is invalid: &lt;0&gt;.
        /// </summary>
        public static string FileHelperMsg_SameFieldOrder {
            get {
                return Keys_SR.GetString("FileHelperMsg_SameFieldOrder");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This field is the last field and it has the array lenght attributes MinLenght (&lt;0&gt;) and MaxLength (&lt;1&gt;) with the same value, so you can remove this attributes becasue it&apos;s the equal to use a fixed array with: [FieldArrayLength( &lt;0&gt;)].
        /// </summary>
        public static string FileHelperMsg_SameMinMaxLengthForArrayNotLastField {
            get {
                return Keys_SR.GetString("FileHelperMsg_SameMinMaxLengthForArrayNotLastField");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The record type &lt;0&gt; is missing..
        /// </summary>
        public static string FileHelperMsg_SecondTypeIsMissing {
            get {
                return Keys_SR.GetString("FileHelperMsg_SecondTypeIsMissing");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selector function throws an exception: &lt;0&gt; on line &lt;1&gt; with the string &lt;2&gt; or make sure you did call BeginRead and not BeginWrite..
        /// </summary>
        public static string FileHelperMsg_SelectorFailed {
            get {
                return Keys_SR.GetString("FileHelperMsg_SelectorFailed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TableName aren&apos;t empty on RecordClass &lt;0&gt; for use in the Create Delete y SelectSql methods.
        /// </summary>
        public static string FileHelperMsg_SelectSqlPropIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_SelectSqlPropIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The server name cannot be empty.
        /// </summary>
        public static string FileHelperMsg_ServerNameIsEmpty {
            get {
                return Keys_SR.GetString("FileHelperMsg_ServerNameIsEmpty");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; Is not valid a white space before the QuoteChar within the fields it&apos;s used on LineFeed: &lt;1&gt; Column: &lt;2&gt; Char: &apos;&lt;3&gt;&apos; .
        /// </summary>
        public static string FileHelperMsg_SpaceBeforeQuotedChar {
            get {
                return Keys_SR.GetString("FileHelperMsg_SpaceBeforeQuotedChar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The StreamReader cannot be null..
        /// </summary>
        public static string FileHelperMsg_StreamReaderIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_StreamReaderIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The StreamWriter cannot be null..
        /// </summary>
        public static string FileHelperMsg_StreamWriterIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_StreamWriterIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The field &lt;4&gt; is Longerthan &lt;5&gt; characters, it has &lt;1&gt;. Line: &lt;2&gt; Column: &lt;3&gt;.
        /// </summary>
        public static string FileHelperMsg_StringLenGreaterThanDefined {
            get {
                return Keys_SR.GetString("FileHelperMsg_StringLenGreaterThanDefined");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The field &lt;4&gt; is shorter than &lt;5&gt; characters , has &lt;1&gt;. Line: &lt;2&gt; Column: &lt;3&gt;.
        /// </summary>
        public static string FileHelperMsg_StringLenLessThanDefined {
            get {
                return Keys_SR.GetString("FileHelperMsg_StringLenLessThanDefined");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; field &lt;2&gt; doesn&apos;t begin with the char set in attribute quoteChar, instead it begins with &lt;3&gt;. Line: &lt;1&gt; Column: &lt;4&gt;.
        /// </summary>
        public static string FileHelperMsg_StringNotStartsWithQuoteChar {
            get {
                return Keys_SR.GetString("FileHelperMsg_StringNotStartsWithQuoteChar");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The class &lt;0&gt; is a structure. In order to use it in the File Helpers you should Convert It into a Class..
        /// </summary>
        public static string FileHelperMsg_StructRecordClass {
            get {
                return Keys_SR.GetString("FileHelperMsg_StructRecordClass");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configurated Method Callback to selector Types throws the literal Exception: &lt;0&gt; info on Line &lt;1&gt; with the text &lt;2&gt; verify overwrite the method BeginRead in order to not BeginWrite.
        /// </summary>
        public static string FileHelperMsg_SuppliedRecordSelectorFailed {
            get {
                return Keys_SR.GetString("FileHelperMsg_SuppliedRecordSelectorFailed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The template file &lt;0&gt; does not exist on disk..
        /// </summary>
        public static string FileHelperMsg_TemplateFileNotFound {
            get {
                return Keys_SR.GetString("FileHelperMsg_TemplateFileNotFound");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; The QuotedChar &apos;&lt;2&gt;&apos; was found inside the field &lt;3&gt;, and this is invalid. If you want to include quotes inside the field Consider using double quotes (ex: &quot;Hello &quot;&quot;World&quot;&quot;&quot;). Line: &lt;1&gt;.
        /// </summary>
        public static string FileHelperMsg_TestQuote {
            get {
                return Keys_SR.GetString("FileHelperMsg_TestQuote");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Record &lt;0&gt; There where characters found after the QuotedChar &apos;&lt;2&gt;&apos; and before a newline. Only a delimiter or spaces can be found here. For. Line: &lt;1&gt;.
        /// </summary>
        public static string FileHelperMsg_TextBeforeNewLine {
            get {
                return Keys_SR.GetString("FileHelperMsg_TextBeforeNewLine");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The TextReader cannot be null..
        /// </summary>
        public static string FileHelperMsg_TextReaderIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_TextReaderIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The TextWriter cannot be null..
        /// </summary>
        public static string FileHelperMsg_TextWriterIsNull {
            get {
                return Keys_SR.GetString("FileHelperMsg_TextWriterIsNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The array only support one dimension arrays..
        /// </summary>
        public static string FileHelperMsg_TooManyArrayDimensions {
            get {
                return Keys_SR.GetString("FileHelperMsg_TooManyArrayDimensions");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The TrimMode &lt;0&gt; of the field &lt;1&gt; is invalid to the field type &lt;2&gt;..
        /// </summary>
        public static string FileHelperMsg_TrimModeIsInvalid {
            get {
                return Keys_SR.GetString("FileHelperMsg_TrimModeIsInvalid");
            }
        }
    }
}
