/*
 * Builds and reads '#'-separated marker strings that describe a field of an import structure. A
 * variable field carries an offset and a delimiter, and a fixed field a start and a length.
 * GetStructurePPIAdditionalValue writes these, and the TryParse methods read them back from the
 * last two parts. The Is methods classify an additional value by which markers it holds, and
 * GetUnicStructureFieldName and GetStructureId cut the path and structure id out of it by marker
 * positions.
 */
using System;

namespace MiroLin.BL.Filtering
{
    public static class ImportRejectHQLFilterHelper
    {
        /// <summary>
        /// Every marker ends in '=', so Contains, IndexOf and Replace find and strip the key
        /// together with its equals sign.
        /// </summary>
        public const string STRUCTURE_FIELD_OFFSET_INDEX = "SRT_FLD_OFFSET=";
        public const string STRUCTURE_FIELD_DELIMITER = "SRT_FLD_DELIMITER=";
        public const string STRUCTURE_FIELD_START_INDEX = "SRT_FLD_START=";
        public const string STRUCTURE_FIELD_TYPE = "SRT_FLD_TYPE=";
        public const string STRUCTURE_FIELD_LENGTH = "SRT_FLD_LENGTH=";
        public const string STRUCTURE_ID = "STRUCTURE_ID=";
        public const string STRUCTURE_FIELD_PATH = "STRUCTURE_FIELD_PATH=";

        public const string FIELD_TYPE_FIXED = "FIXED";
        public const string FIELD_TYPE_VARIABLE = "VARBL";

        public static bool IsAdditionalValueForImportReject(string additionalValue)
        {
            // Requires the id, path and field type markers together.
            return !string.IsNullOrEmpty(additionalValue) &&
                additionalValue.Contains(STRUCTURE_ID) &&
                additionalValue.Contains(STRUCTURE_FIELD_PATH) &&
                additionalValue.Contains(STRUCTURE_FIELD_TYPE);
        }

        public static bool IsAdditionalValueForUpdateDB(string additionalValue)
        {
            // Same markers as the import-reject check but without a field type, so no value
            // satisfies both checks.
            return !string.IsNullOrEmpty(additionalValue) &&
                additionalValue.Contains(STRUCTURE_ID) &&
                additionalValue.Contains(STRUCTURE_FIELD_PATH) &&
                !additionalValue.Contains(STRUCTURE_FIELD_TYPE);
        }

        //METHOD для обратной совместимости
        public static bool TEMPORARY_OLD_IsAdditionalValueForImportReject(string additionalValue)
        {
            // Ignores the field type, so it is true for every value that either of the two checks
            // above accepts.
            return !string.IsNullOrEmpty(additionalValue) &&
                    additionalValue.Contains(STRUCTURE_ID) &&
                    additionalValue.Contains(STRUCTURE_FIELD_PATH);
        }

        public static string GetUnicStructureFieldName(string additionalValue)
        {
            if (additionalValue == null)
            {
                throw new ArgumentNullException("additionalValue");
            }
            // Expects the path to end one character before the id marker. Example:
            // "STRUCTURE_FIELD_PATH=Doc.Amount#STRUCTURE_ID=42" gives start 21 and end 31, so the
            // path is "Doc.Amount" and the result is "STRUCTURE_FIELD_PATH_Doc_Amount".
            var path_start_Index = additionalValue.IndexOf(STRUCTURE_FIELD_PATH, StringComparison.InvariantCulture) + STRUCTURE_FIELD_PATH.Length;
            // Without the id marker, or with it placed before the path, the length goes negative
            // and Substring throws ArgumentOutOfRangeException.
            var path_end_Index = additionalValue.IndexOf(STRUCTURE_ID, StringComparison.InvariantCulture) - 1;
            // Drops the trailing '=' of the marker and turns dots in the path into underscores.
            return STRUCTURE_FIELD_PATH.Substring(0, STRUCTURE_FIELD_PATH.Length - 1) +
                "_" +
                additionalValue.Substring(path_start_Index, path_end_Index - path_start_Index).Replace('.', '_');
        }

        public static bool TryParseAdditionalDataForValiableStructure(string additionalData, out byte offsetIndex, out string delimiter)
        {
            offsetIndex = 0;
            delimiter = null;

            // Both markers must be present; otherwise the method returns false with offset 0 and a
            // null delimiter.
            if (string.IsNullOrEmpty(additionalData) ||
                !additionalData.Contains(STRUCTURE_FIELD_OFFSET_INDEX) ||
                !additionalData.Contains(STRUCTURE_FIELD_DELIMITER)
                )
            {
                return false;
            }

            //структура additionalData: 
            //                          начинается с 
            //                                      '#'
            //                                      STRUCTURE_FIELD_OFFSET_INDEX
            //                          valueOffsetIndex := символы от STRUCTURE_FIELD_OFFSET_INDEX до '#'
            //										    '#'
            //										    STRUCTURE_FIELD_DELIMITER
            //                          valueDelimiter := символы от STRUCTURE_FIELD_DELIMITER до '#'(не включительно)
            //
            //                          пример: "#SRT_FLD_OFFSET=12#SRT_FLD_DELIMITER=|"

            //подразумеваем, что данные разделены '#'
            var dataParts = additionalData.Split(new char[] { '#' });
            //пример частей данных: 
            //dataParts[0] == ""
            //dataParts[1] == "SRT_FLD_OFFSET=12"
            //dataParts[2] == "SRT_FLD_DELIMITER=|"

            //подразумеваем, что присутствуют только данные, попарно определенные для полей настройки структуры импорта
            if (dataParts.Length == 0)
            {
                return false;
            }

            //значение для OffsetIndex находится в части данных, предшествующей последней
            offsetIndex = byte.Parse(dataParts[dataParts.Length - 2].Replace(STRUCTURE_FIELD_OFFSET_INDEX, string.Empty));
            //значение для Delimiter находится в последней части данных
            delimiter = dataParts[dataParts.Length - 1].Replace(STRUCTURE_FIELD_DELIMITER, string.Empty);

            return true;
        }

        public static string GetStructureId(string additionalValue)
        {
            if (additionalValue == null)
            {
                throw new ArgumentNullException("additionalValue");
            }
            // Takes the text between the first '#' after the path marker and the character before
            // the id marker. Example: "STRUCTURE_FIELD_PATH=Doc.Amount#42#STRUCTURE_ID=" gives
            // start 32 and end 34, so the id is "42".
            int path_start_Index = additionalValue.IndexOf(STRUCTURE_FIELD_PATH, StringComparison.InvariantCulture) + STRUCTURE_FIELD_PATH.Length;
            var structId_start_Index = additionalValue.IndexOf("#", path_start_Index, StringComparison.InvariantCulture) + 1;
            var structId_end_Index = additionalValue.IndexOf(STRUCTURE_ID, StringComparison.InvariantCulture) - 1;
            return additionalValue.Substring(structId_start_Index, structId_end_Index - structId_start_Index);
        }

        public static string GetStructurePPIAdditionalValue(string fieldType, string par1, string par2)
        {
            if (fieldType == null)
            {
                throw new ArgumentNullException("fieldType");
            }
            //                  в PAR1 для FIXED подается FLD_START, для VARBL - OFFSET
            //                  в PAR2 для FIXED подается FLD_LENGTH, для VARBL - DELIMITER
            //
            //                  результатом предусмотрены два варианта:
            //                              "#SRT_FLD_TYPE=FIXED#SRT_FLD_START=159#SRT_FLD_LENGTH=2"
            //                              "#SRT_FLD_TYPE=VARBL#SRT_FLD_OFFSET=71#SRT_FLD_DELIMITER=/"

            string result = STRUCTURE_FIELD_TYPE + fieldType + "#";
            // Type names are compared case-sensitively. Example: VARBL with "71" and "/" gives
            // "SRT_FLD_TYPE=VARBL#SRT_FLD_OFFSET=71#SRT_FLD_DELIMITER=/"; any other type yields
            // only "SRT_FLD_TYPE=<type>#".
            if (fieldType.Equals(FIELD_TYPE_VARIABLE, StringComparison.InvariantCulture))
            {
                result += string.Join("#",
                    new string[] { STRUCTURE_FIELD_OFFSET_INDEX + par1, STRUCTURE_FIELD_DELIMITER + par2 }
                    );
            }
            else if (fieldType.Equals(FIELD_TYPE_FIXED, StringComparison.InvariantCulture))
            {
                result += string.Join("#",
                    new string[] { STRUCTURE_FIELD_START_INDEX + par1, STRUCTURE_FIELD_LENGTH + par2 }
                    );
            }
            return result;
        }

        public static bool TryParseAdditionalDataForFixedStructure(string additionalData, out int startIndex, out int length)
        {
            startIndex = 0;
            length = 0;

            // Both markers must be present; otherwise the method returns false with both outputs
            // 0.
            if (string.IsNullOrEmpty(additionalData) ||
                !additionalData.Contains(STRUCTURE_FIELD_START_INDEX) ||
                !additionalData.Contains(STRUCTURE_FIELD_LENGTH)
                )
            {
                return false;
            }

            //структура additionalData: 
            //                          начинается с 
            //                                      '#'
            //                                      STRUCTURE_FIELD_START_INDEX
            //                          valueStartIndex := символы от STRUCTURE_FIELD_START_INDEX до '#'
            //										    '#'
            //										    STRUCTURE_FIELD_LENGTH
            //                          valueLength := символы от STRUCTURE_FIELD_LENGTH до '#'(не включительно)
            //
            //                          пример: "#SRT_FLD_START=7#SRT_FLD_LENGTH=7"

            //подразумеваем, что данные разделены '#'
            var dataParts = additionalData.Split(new char[] { '#' });
            //пример частей данных: 
            //dataParts[0] == ""
            //dataParts[1] == "SRT_FLD_START=7"
            //dataParts[2] == "SRT_FLD_LENGTH=7"

            //подразумеваем, что присутствуют только данные, попарно определенные для полей настройки структуры импорта
            if (dataParts.Length == 0)
            {
                return false;
            }

            //значение для StartIndex находится в части данных, предшествующей последней
            startIndex = int.Parse(dataParts[dataParts.Length - 2].Replace(STRUCTURE_FIELD_START_INDEX, string.Empty));
            //значение для Length находится в последней части данных
            length = int.Parse(dataParts[dataParts.Length - 1].Replace(STRUCTURE_FIELD_LENGTH, string.Empty));

            return true;
        }
    }
}
