/*
 * Validates a UDF definition before it is stored. The constructor declares not-null rules for
 * UDFTp, Entity and EntityPath, plus one instance rule. That rule checks uniqueness against all
 * stored definitions, blocks data type changes, and checks defaults, templates, conditions and
 * scripts through the private helpers. A failing default or type change ends the rule at once,
 * while other errors are gathered first. Only a definition that passes everything has its combined
 * script compiled, and the outcome is cached by the script's hash code.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.UDF;

namespace MiroLin.Tech.BL.UDF {
    public class UDFDefValidator : ValidationDefEx<UDFDef> {
        /// <summary>
        /// Maps a combined script's hash code to its compile error; a stored null or empty message
        /// means the script compiled.
        /// </summary>
        static readonly Tools.SimpleCache<int, string> _checkedScriptsHC = new("UDFDefValidator#_checkedScriptsHC", true);

        /// <summary>
        /// Checks DefaultVal against the data type of newDef.UDFTp and stops at the first problem,
        /// so at most one default error is added. oriDef is null for a definition not found among
        /// the stored ones.
        /// </summary>
        private static bool ValidateDefault(UDFDef oriDef, UDFDef newDef, IConstraintValidatorContext validationContext) {
            var dataType = newDef.UDFTp.DType;
            var defaultVal = newDef.DefaultVal;
            if (string.IsNullOrWhiteSpace(defaultVal)) return true;

            switch (dataType) {
                case UDFDataType.String:
                case UDFDataType.Reference:
                    break;
                default:
                    // For every type other than String and Reference, the value must be script
                    // code, a script function, or parse through ParsedDefVal. A Bool default that
                    // does not parse, for example, gets the Bool wording, and any type other than
                    // Bool or DateTime gets the numeric wording.
                    if (!UDFManager.IsScriptCode(defaultVal)
                        && !UDFManager.IsScriptFunction(defaultVal)
                        && UDFDef.ParsedDefVal(newDef) == null) {
                        var message = dataType == UDFDataType.Bool ? MiroLin.BL.SR.UDFBool : dataType == UDFDataType.DateTime ? MiroLin.BL.SR.UDFDate : MiroLin.BL.SR.UDFNum; 
                        validationContext.AddInvalid($"Error when trying to store {SR.UDF} {newDef.UDFTp.Code}: {defaultVal} is not proper {message} value.");
                        return false;
                    }
                    break;
            }

            // A new required definition may not take its default from script code.
            if (oriDef is null && newDef.IsRequired && UDFManager.IsScriptCode(defaultVal.ToString())) {
                validationContext.AddInvalid($"Error when trying to store {SR.UDF} {newDef.UDFTp.Code}: Script in {SR.DefaultVal} is not allowed whith new {SR.IsRequired}.");
                return false;
            }

            if (UDFManager.IsScriptFunction(defaultVal)) {
                var funcName = UDFManager.GetScriptFunctionName(defaultVal);
                // Only function names with a registered validator are checked, against the
                // function body; other functions pass here.
                if (UDFManager.FuncValidators.ContainsKey(funcName) && !UDFManager.FuncValidators[funcName](UDFManager.GetFunctionBody(defaultVal))) {
                    validationContext.AddInvalid($"Invalid {SR.DefaultVal}.Validation not passed for function {funcName}");
                    return false;
                }
            }

            // Numbers are also checked against the UDF type by CheckNumericString, which supplies
            // its own message.
            if (dataType == UDFDataType.Number && !UDFManager.CheckNumericString(newDef.UDFTp, defaultVal, out var message1)) {
                validationContext.AddInvalid(message1);
                return false;
            }

            if (dataType == UDFDataType.Reference) {
                var type = newDef.UDFTp.EntityType;
                // The default is converted to the Id type of the referenced entity type. If
                // conversion is not valid, for example "abc" for an int Id, id stays null and the
                // default is rejected.
                var idConverter = TypeDescriptor.GetConverter(MappingConvention.GetIdType(type));
                dynamic id = idConverter.IsValid(defaultVal) ? idConverter.ConvertFrom(defaultVal) : null;
                if (id == null || RepositoryHelper.Get(type, id) == null) {
                    validationContext.AddInvalid($"Error when trying to store {SR.UDF} {newDef.UDFTp.Code}: {SR.DefaultVal} is not correct, it must be reference to existing entity.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Collects every script error instead of stopping at the first one; valid turns false once
        /// any error is added.
        /// </summary>
        private static bool ValidateScripts(UDFDef def, IConstraintValidatorContext validationContext) {
            var valid = true;

            void AddValidationError(string message) {
                valid = false;
                validationContext.AddInvalid(message);
            }

            // ValidationScript is checked in every mode, with checkOnBooleanValue set.
            if (!UDFManager.ValidateScript(def.ValidationScript, checkOnBooleanValue: true)) {
                AddValidationError($"Error when trying to store Validate Script.");
            }

            if (def.ValueMode == UdfCalculatedValueMode.Script) {
                if (!UDFManager.ValidateScript(def.DefaultVal)) {
                    AddValidationError($"Error when trying to store {SR.DefaultVal}.");
                }

                if (!UDFManager.ValidateScript(def.CalculatedVal)) {
                    AddValidationError($"Error when trying to store Calculated Value.");
                }
            } else if (!string.IsNullOrEmpty(def.CalculatedVal)) {
                AddValidationError("Script fields must be empty if not Script Mode");
            }

            return valid;
        }

        /// <summary>
        /// Condition2Values is allowed only in ByCondition mode, where every entry needs a
        /// condition whose ClassId, read as a Guid, equals the UDF's entity class id. An empty list
        /// in ByCondition mode passes.
        /// </summary>
        private static bool ValidateConditions(UDFDef def, IConstraintValidatorContext validationContext) {
            var valid = true;

            if (def.ValueMode != UdfCalculatedValueMode.ByCondition) {
                if (def.Condition2Values.Count > 0) {
                    validationContext.AddInvalid($"{SR.ConditionsMustBeEmptyInNotByConditionMode}");
                    valid = false;
                }
                return valid;
            }
            
            if (def.Condition2Values.Any(x => x.Condition == null)) {
                validationContext.AddInvalid($"{SR.ConditionsCannotBeNullInByConditionMode}");
                valid = false;
            }

            var udfEntType = def.GetEntityClassId();
            if (def.Condition2Values.Any(x => x.Condition != null && new Guid(x.Condition.ClassId) != udfEntType)) {
                validationContext.AddInvalid($"{SR.AllConditionsMustHaveEntityTypeSameAsUdfEntity}");
                valid = false;
            }

            return valid;
        }

        public UDFDefValidator() {
            Define(x => x.UDFTp).NotNullable();
            Define(x => x.Entity).NotNullableAndNotEmpty();
            Define(x => x.EntityPath).NotNullableAndNotEmpty();

            ValidateInstance.By((def, validationContext) => {
                // A missing UDFTp is reported by the NotNullable rule; all remaining checks need
                // it.
                if (def.UDFTp is null) {
                    return true;
                }

                var valid = true;
                void AddValidationError(string message) {
                    valid = false;
                    validationContext.AddInvalid(message);
                }

                // Loads every stored definition once. Both uniqueness checks and the lookup of the
                // stored original use this list, and they skip entries with the definition's own
                // Id.
                var allDefs = UDFManager.Instance.GetDefs(null).ToList();
                // For example, a second definition using the same UDF type on the same EntityPath
                // fails even when its Order differs.
                if (allDefs.Any(item => item.UDFTp.Id == def.UDFTp.Id && item.EntityPath == def.EntityPath && item.Id != def.Id)) {
                    AddValidationError($"Error when trying to store : must be unique combination of {SR.Entity} and {SR.UDF}.");
                }

                if (allDefs.Any(item => item.EntityPath == def.EntityPath && item.Order == def.Order && item.Id != def.Id)) {
                    AddValidationError($"Error when trying to store : The {SR.Order} of a {SR.UDFDef} must be unique within an {SR.Entity}.");
                }

                // oriDef stays null when no stored definition has this Id, and ValidateDefault
                // then treats the definition as new.
                var oriDef = allDefs.Find(ud => ud.Id == def.Id);

                if(oriDef is not null 
                   && oriDef.UDFTp.DType != def.UDFTp.DType) {
                    validationContext.AddInvalid($"Error when trying to store {SR.UDF} {def.UDFTp.Code}: UDF type can't be changed.");
                    return false;
                }
                if (def.IsRequired && string.IsNullOrEmpty(def.DefaultVal)) {
                    validationContext.AddInvalid<UDFDef, string>($"Default value is mandatory for required {SR.UDF}.", x => x.DefaultVal);
                    valid = false;
                }

                if(def.ValueMode == UdfCalculatedValueMode.Template && def.UDFTp.DType != UDFDataType.Template) {
                    AddValidationError(SR.ValueModeTemplateCanBeUsedOnlyWithUdfTypeTemplate);
                }
                
                // A calculation template is allowed only for Template-type UDFs and must have the
                // same ClassId as the definition's entity class.
                if(def.CalcTemplate != null) {
                    if(def.UDFTp.DType != UDFDataType.Template) {
                        AddValidationError(SR.CalcTemplateMustBeEmpty);
                    }

                    if(def.CalcTemplate.ClassId != def.GetEntityClassId()) {
                        AddValidationError(SR.TemplateEntityTypeMustBeSameAsUdfEntityType);
                    }
                }

                if(!ValidateConditions(def, validationContext)) {
                    valid = false;
                }

                // A failing default ends validation at once; errors already added stay in the
                // context.
                if (!ValidateDefault(oriDef, def, validationContext)) {
                    return false;
                }

                if (!ValidateScripts(def, validationContext)) {
                    valid = false;
                }

                // Compilation is skipped while any earlier check has failed, so compile errors
                // appear only for otherwise valid definitions.
                if (!valid) {
                    return false;
                }

                var totalScript =
                    UDFManager.CombineScript(new UDFManager.UDFDefStore(def));

                if (string.IsNullOrEmpty(totalScript)) {
                    return true;
                }

                var hc = totalScript.GetHashCode();
                string errorMessage;
                // A cached entry replays the earlier outcome. A stored message fails with the same
                // error text; otherwise the script is accepted without compiling.
                if (_checkedScriptsHC.TryGetValue(hc, out errorMessage)) {
                    if (!string.IsNullOrEmpty(errorMessage)) {
                        validationContext.AddInvalid($"Error when compiling script!{Environment.NewLine}Error: {Environment.NewLine}" +
                                        $"{errorMessage}{Environment.NewLine}In code:{Environment.NewLine}{totalScript}");
                        return false;
                    }

                    return true;
                }

                try {
                    // Compiles only to detect errors. The result is discarded and success is
                    // cached with a default message.
                    _ = CSScriptLib.CSScript.Evaluator.CompileCode(totalScript);
                    _checkedScriptsHC.TryAdd(hc, default);
                    return true;
                } catch (Exception ex) {
                    errorMessage = ex.Message;
                    _checkedScriptsHC.TryAdd(hc, errorMessage);
                    validationContext.AddInvalid($"Error when compiling script!{Environment.NewLine}Error: {Environment.NewLine}" +
                                        $"{errorMessage}{Environment.NewLine}In code:{Environment.NewLine}{totalScript}");
                    return false;
                }
            });
        }
    }
}
