using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MiroLin.BL;
using MiroLin.BL.UDF;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.UDF
{
    public interface IUDFManagerEx : IUDFManager
    {
        UDFDef GetEntityUdfDef(Type entityType, string udfCode);
    }

    /// <summary>
    /// The user-defined fields of entities: their definitions (read once, until ClearUdfDefStore), the complete value set of
    /// an entity, defaults, values by condition or script, saving and deleting.
    /// Script code is "=" and a C# expression over Entity and Value (dynamic); "Name(args)" calls a script function.
    /// </summary>
    public class UDFManager : IUDFManagerEx
    {
        private static volatile IReadOnlyList<UDFDef> _defs;

        public static UDFManager Instance => (UDFManager)UDFManagerBase.Instance;

        private static readonly Regex ScriptFunctionRx = new Regex(@"^\s*([A-Za-z_]\w*)\((.*)\)\s*$", RegexOptions.Singleline);

        /// <summary>Checks of script function arguments by function name; functions without one pass.</summary>
        public static readonly Dictionary<string, Func<string, bool>> FuncValidators = new Dictionary<string, Func<string, bool>>();

        public static bool IsScriptCode(string value) => value != null && value.TrimStart().StartsWith("=");
        public static bool IsScriptFunction(string value) => value != null && ScriptFunctionRx.IsMatch(value);
        public static string GetScriptFunctionName(string value) => ScriptFunctionRx.Match(value).Groups[1].Value;
        public static string GetFunctionBody(string value) => ScriptFunctionRx.Match(value).Groups[2].Value;

        /// <summary>False when a number value (not a script) does not parse or has more digits than the type's Length and Decimals.</summary>
        public static bool CheckNumericString(UDFType type, string value, out string message)
        {
            message = null;
            if (IsScriptCode(value) || IsScriptFunction(value)) return true;
            var parts = value.Trim().TrimStart('-', '+').Split('.');
            var ok = decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out _)
                && (parts.Length < 2 || parts[1].Length <= type.Decimals) && (type.Length <= 0 || parts[0].Replace(",", "").TrimStart('0').Length <= type.Length - type.Decimals);
            if (!ok) message = $"Error when trying to store {SR.UDF} {type.Code}: {value} does not fit a number of {type.Length} digits with {type.Decimals} decimals.";
            return ok;
        }

        /// <summary>True when the script is empty or compiles (as a bool with checkOnBooleanValue).</summary>
        public static bool ValidateScript(string script, bool checkOnBooleanValue = false)
        {
            if (string.IsNullOrWhiteSpace(script)) return true;
            try { CSScriptLib.CSScript.Evaluator.CompileCode(ScriptClass(ScriptMethod("Check", script, checkOnBooleanValue))); return true; }
            catch (Exception) { return false; }
        }

        /// <summary>The code of the class with the definition's scripts (Default, Calculated, Validate); empty when it has none.</summary>
        public static string CombineScript(UDFDefStore store)
        {
            var d = store.Def;
            var isScript = d.ValueMode == UdfCalculatedValueMode.Script;
            var code = ScriptMethod("Default", isScript || IsScriptCode(d.DefaultVal) ? d.DefaultVal : null, false)
                + ScriptMethod("Calculated", isScript ? d.CalculatedVal : null, false) + ScriptMethod("Validate", d.ValidationScript, true);
            return code.Length == 0 ? "" : ScriptClass(code);
        }

        private static readonly SimpleCache<string, UDFDefStore> _stores = new SimpleCache<string, UDFDefStore>("UDFManager#_stores", true);

        /// <summary>Runs a script method of the definition, compiled once per script text.</summary>
        internal static object EvalScript(UDFDef def, string method, object entity, object value)
        {
            var store = new UDFDefStore(def);
            return _stores.GetOrAdd(CombineScript(store), store).Eval(method, entity, value);
        }

        private static string ScriptClass(string methods) => "public static class UDFScript {\n" + methods + "}";

        private static string ScriptMethod(string name, string script, bool isBool) => string.IsNullOrWhiteSpace(script) ? "" :
            $"public static {(isBool ? "bool" : "object")} {name}(dynamic Entity, dynamic Value) => {script.TrimStart().TrimStart('=')}\n;\n";

        /// <summary>A definition with its scripts compiled once (on first use).</summary>
        public class UDFDefStore
        {
            private readonly Lazy<Type> _scripts;
            public UDFDef Def { get; }

            public UDFDefStore(UDFDef def)
            {
                Def = def;
                _scripts = new Lazy<Type>(() => CSScriptLib.CSScript.Evaluator.CompileCode(CombineScript(this)).GetTypes().First(t => t.Name == "UDFScript"));
            }

            /// <summary>The result of the script method (Default, Calculated, Validate) for the entity and the field's value.</summary>
            public object Eval(string method, object entity, object value) => _scripts.Value.GetMethod(method).Invoke(null, new[] { entity, value });
        }

        /// <summary>The value column of the "{entity table}_U" table that holds values of the type.</summary>
        public static string GetValueColumnName(UDFDataType dataType, bool byDictionary)
        {
            if (byDictionary) return "UDFDICT_ID";
            switch (dataType)
            {
                case UDFDataType.Number: return "VALUENUM";
                case UDFDataType.DateTime: return "VALUEDATE";
                case UDFDataType.Bool: return "VALUEBOOL";
                default: return "VALUESTR";
            }
        }

        /// <summary>The definitions of the entity type (all with null), in Order.</summary>
        public virtual IEnumerable<UDFDef> GetDefs(Type entityType = null)
        {
            // the field types are read with them: the definitions outlive the session that read them
            var defs = _defs ?? (_defs = NHibernate.Linq.EagerFetchingExtensionMethods.Fetch(IocContainer.Get<IRepository<UDFDef, int>>().Queryable, d => d.UDFTp).ToList().OrderBy(d => d.Order).ToList());
            if (entityType == null) return defs;
            // A view model (CashFlowVM : CashFlow) has the class id of the entity it derives from.
            if (!ClassesByIdRegistry.TryFindIdByTypeWithInheritance(entityType, out var classId))
                return Enumerable.Empty<UDFDef>();
            return defs.Where(d => d.EntityPath != null && d.GetEntityClassId() == classId);
        }

        public virtual void ClearUdfDefStore() => _defs = null;
        public virtual bool IsUDFsConfiguredForEntity(Type entityType) => GetDefs(entityType).Any();
        public virtual IEnumerable<IUDFDefBase> GetDefsBase(Type entityType) => GetDefs(entityType);
        public virtual UDFDef GetEntityUdfDef(Type entityType, string udfCode) => GetDefs(entityType).FirstOrDefault(d => d.UDFTp.Code == udfCode);
        public virtual Type GetEntityTypeReferencedByUdf(Type entityType, string udfCode) => GetEntityUdfDef(entityType, udfCode)?.UDFTp.EntityType;

        public virtual ISet<IEntityUDFBase<TEntity, TId>> GetCompleteUDFsSet<TEntity, TId>(TEntity entity, ISet<IEntityUDFBase<TEntity, TId>> stored)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        {
            var res = new HashSet<IEntityUDFBase<TEntity, TId>>(stored ?? Enumerable.Empty<IEntityUDFBase<TEntity, TId>>());
            var udfType = ClassesByIdRegistry.IdByType.Keys.FirstOrDefault(t => !t.IsAbstract && typeof(EntityUDF<TEntity, TId>).IsAssignableFrom(t));
            if (udfType == null) return res;
            foreach (var def in GetDefs(typeof(TEntity)).Where(d => res.All(u => ((EntityUDF<TEntity, TId>)u).Def?.Id != d.Id)))
            {
                var udf = (EntityUDF<TEntity, TId>)Activator.CreateInstance(udfType);
                udf.Id = new UdfId<UDFDef, TEntity>(def, entity);
                res.Add(udf);
            }
            return res;
        }

        /// <summary>Empty fields entered by the user (no calculation) get their definition's default.</summary>
        public virtual void SetUDFDefaults<TEntity, TId>(EntityWithExtenders<TEntity, TId> entity)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        {
            foreach (var udf in entity.UDFs.OfType<EntityUDF<TEntity, TId>>().Where(u => u.Value == null && u.Def.ValueMode == UdfCalculatedValueMode.None
                && !u.Def.UDFTp.ByDictionary && !string.IsNullOrEmpty(u.Def.DefaultVal)))
                udf.Value = IsScriptCode(udf.Def.DefaultVal) ? EvalScript(udf.Def, "Default", entity.Entity, null) : UDFDef.ParsedDefVal(udf.Def);
        }

        /// <summary>Fields by condition take the result value of their first condition (in Order) that holds; fields by script their Calculated script's.</summary>
        public virtual void CalcUDFValues<TEntity, TId>(IEnumerable<EntityWithExtenders<TEntity, TId>> entities)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        {
            foreach (var e in entities)
                foreach (var udf in e.UDFs.OfType<EntityUDF<TEntity, TId>>())
                    if (udf.Def.ValueMode == UdfCalculatedValueMode.ByCondition)
                    {
                        var hit = udf.Def.Condition2Values.OrderBy(c => c.Order).FirstOrDefault(c => c.Condition != null && c.Condition.IsTrueFor(e.Entity));
                        udf.Value = hit == null ? null : UDFDef.ParsedDefVal(new UDFDef { UDFTp = udf.Def.UDFTp, DefaultVal = hit.ConditionResultValue });
                    }
                    else if (udf.Def.ValueMode == UdfCalculatedValueMode.Script && !string.IsNullOrWhiteSpace(udf.Def.CalculatedVal))
                        udf.Value = EvalScript(udf.Def, "Calculated", e.Entity, udf.Value);
        }

        /// <summary>Saves the fields that have a value and deletes the stored ones that lost it; true when something was written.</summary>
        public virtual bool SaveCompleteUDFsSet<TEntity, TId>(TEntity entity, ISet<IEntityUDFBase<TEntity, TId>> udfs, ISet<IEntityUDFBase<TEntity, TId>> stored, ISessionHelper ses)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        {
            var changed = false;
            foreach (var udf in udfs.OfType<EntityUDF<TEntity, TId>>())
            {
                var repo = RepositoryHelper.GetRepositoryByType(udf.GetType());
                udf.Id.UDFOwnr = entity;
                if (udf.Value != null) repo.Update(udf);
                else if (stored != null && stored.Contains(udf)) repo.Delete(udf);
                else continue;
                changed = true;
            }
            return changed;
        }

        public virtual void DeleteCompleteUDFsSet<TEntity, TId>(TEntity entity, ISet<IEntityUDFBase<TEntity, TId>> stored, ISessionHelper ses)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
        {
            foreach (var udf in stored ?? Enumerable.Empty<IEntityUDFBase<TEntity, TId>>())
                RepositoryHelper.GetRepositoryByType(udf.GetType()).Delete(udf);
        }
    }
}
