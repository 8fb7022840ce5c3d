/*
 * Defines calculated grid columns for several administration lists, spread over five namespaces.
 * Each config builds its columns once, in a constructor or a property initializer, through
 * GetNewCalcColumn. That call takes an expression naming the property to read, a lambda that turns
 * the read value p[0] into display text, a column name and a localized header. AllConfigs returns
 * each config's columns in a fixed order. Most columns turn a stored class id into the entity's
 * localized caption, and yield null when the value is not a string or no type is registered for
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Models.EntityProjectionSettings
{
    /// <summary>The saved settings' lists: the caption of the entity a setting is for (its EntityPath is the class id).</summary>
    public abstract class EntityProjectionSettingConfig<T> : BaseCalcFieldsConfig<T, long, object> where T : EntityProjectionSettingParameters
    {
        /// <summary>
        /// The two pattern matches mean that an unregistered class id gives null, instead of
        /// passing a null type to GetEntityCaption.
        /// </summary>
        protected EntityProjectionSettingConfig() =>
            EntityName = EntityViewParametersExtensions.GetNewCalcColumn<T, long>(new Expression<Func<T, object>>[] { e => e.EntityPath },
                (p, _) => p[0] is string classId && ClassesByIdRegistry.GetTypeById(classId) is Type type ? LocalizationHelper.GetEntityCaption(type) : null,
                nameof(EntityName), MiroLin.Tech.BL.SR.EntityName);

        public IEntityViewColumnConfig EntityName { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }

    /// <summary>
    /// These concrete closures of the generic config serve filter settings and view settings; they
    /// add nothing of their own.
    /// </summary>
    public class EntityFilterParametersConfig : EntityProjectionSettingConfig<EntityFilterParameters> { }

    public class EntityViewParametersConfig : EntityProjectionSettingConfig<EntityViewParameters> { }
}

namespace BRADEREX.Administration.Web.Models.ExportImport
{
    /// <summary>The reasons of an import reject: their property name and description in the user's language.</summary>
    public class ImportRejectReasonCalcConfig : BaseCalcFieldsConfig<ImportRejectReason, long, object>
    {
        public ImportRejectReasonCalcConfig()
        {
            // Both columns pass the stored text through TryLocalize. The as-cast turns a
            // non-string value into null before that call, and propertyType declares both columns
            // as strings.
            PropertyName = EntityViewParametersExtensions.GetNewCalcColumn<ImportRejectReason, long>(new Expression<Func<ImportRejectReason, object>>[] { e => e.PropertyName },
                (p, _) => LocalizationHelper.CalculatedLocalizedString.TryLocalize(p[0] as string), nameof(PropertyName), MiroLin.Tech.BL.SR.PropertyName, propertyType: typeof(string));
            Description = EntityViewParametersExtensions.GetNewCalcColumn<ImportRejectReason, long>(new Expression<Func<ImportRejectReason, object>>[] { e => e.Description },
                (p, _) => LocalizationHelper.CalculatedLocalizedString.TryLocalize(p[0] as string), nameof(Description), MiroLin.Tech.BL.SR.Description, propertyType: typeof(string));
        }

        public IEntityViewColumnConfig PropertyName { get; }
        public IEntityViewColumnConfig Description { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { PropertyName, Description };
    }

    /// <summary>The converters' list: the caption of the field a converter is for (its Ref is the field's property path); for a Ref
    /// the card's tree of sources gives a type by, the enum's name (its class id) or the Ref itself (a system type's full name).</summary>
    public class ConverterFileConfig : BaseCalcFieldsConfig<Converter, long, object>
    {
        /// <summary>
        /// A non-empty Ref is first tried as a property path and shown as that column's caption. If
        /// it yields no PropertyPathInfo, it is tried as a class id and shown as the type's Name.
        /// If no type is registered for it, the raw Ref is shown. For example, a Ref "X" that
        /// neither parses as a path nor names a class displays as X. An empty or non-string Ref
        /// gives null.
        /// </summary>
        public ConverterFileConfig() =>
            RefName = EntityViewParametersExtensions.GetNewCalcColumn<Converter, long>(new Expression<Func<Converter, object>>[] { e => e.Ref },
                (p, _) => p[0] is string path && path.Length > 0
                    ? MiroLin.BL.PropertyPathInfo.TryCreatePropertyPathInfo(path) is MiroLin.BL.PropertyPathInfo info ? LocalizationHelper.GetColumnCaption(null, info)
                        : ClassesByIdRegistry.GetTypeById(path)?.Name ?? path
                    : null,
                nameof(RefName), MiroLin.Tech.BL.SR.Ref, propertyType: typeof(string));

        public IEntityViewColumnConfig RefName { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { RefName };
    }
}

namespace BRADEREX.Administration.Web.Models.UDFType
{
    /// <summary>The field types' list: the caption of the entity a reference type points to.</summary>
    public class UDFTypeCalcConfig : BaseCalcFieldsConfig<MiroLin.Tech.BL.UDF.UDFType, long, object>
    {
        /// <summary>
        /// EntityType is read as a Type directly, so no registry lookup is needed. Any other value,
        /// including null, leaves the cell empty.
        /// </summary>
        public UDFTypeCalcConfig() =>
            EntityName = EntityViewParametersExtensions.GetNewCalcColumn<MiroLin.Tech.BL.UDF.UDFType, long>(new Expression<Func<MiroLin.Tech.BL.UDF.UDFType, object>>[] { e => e.EntityType },
                (p, _) => p[0] is Type type ? LocalizationHelper.GetEntityCaption(type) : null, nameof(EntityName), MiroLin.Tech.BL.SR.EntityName, propertyType: typeof(string));

        public IEntityViewColumnConfig EntityName { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }
}

namespace BRADEREX.Administration.Web.Models.UDFDef
{
    /// <summary>The user-defined fields' list: the caption of the entity a field belongs to (EntityPath "classId[#path]") and its default value.</summary>
    public class UDFDefCalcFieldsConfig : BaseCalcFieldsConfig<MiroLin.Tech.BL.UDF.UDFDef, int, object>
    {
        public UDFDefCalcFieldsConfig()
        {
            // Only the part before the first '#' is the class id. For "Cls#Sub.Prop", Split gives
            // ["Cls", "Sub.Prop"] and Cls is looked up, while a path with no '#' is used whole.
            EntityName = EntityViewParametersExtensions.GetNewCalcColumn<MiroLin.Tech.BL.UDF.UDFDef, int>(new Expression<Func<MiroLin.Tech.BL.UDF.UDFDef, object>>[] { e => e.EntityPath },
                (p, _) => p[0] is string path && ClassesByIdRegistry.GetTypeById(path.Split('#')[0]) is Type type ? LocalizationHelper.GetEntityCaption(type) : null,
                nameof(EntityName), MiroLin.Tech.BL.SR.EntityName, propertyType: typeof(string));
            // The default value passes through unchanged, and propertyType declares the column as
            // a string.
            DefaultValue = EntityViewParametersExtensions.GetNewCalcColumn<MiroLin.Tech.BL.UDF.UDFDef, int>(new Expression<Func<MiroLin.Tech.BL.UDF.UDFDef, object>>[] { e => e.DefaultVal },
                (p, _) => p[0], nameof(DefaultValue), MiroLin.Tech.BL.SR.DefaultValue, propertyType: typeof(string));
        }

        public IEntityViewColumnConfig EntityName { get; }
        public IEntityViewColumnConfig DefaultValue { get; }

        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName, DefaultValue };
    }
}

namespace BRADEREX.Administration.Web.Models.AlertDefinitions
{
    /// <summary>The alerts' list: the caption of the entity class an alert watches.</summary>
    public class AlertDefinitionCalcFields : BaseCalcFieldsConfig<MiroLin.Tech.BL.Alerts.AlertDefinition, int, object>
    {
        /// <summary>
        /// ClassId goes through the same string and registry checks as the other caption columns,
        /// so an unknown id leaves the cell empty.
        /// </summary>
        public IEntityViewColumnConfig EntityName { get; } = EntityViewParametersExtensions.GetNewCalcColumn<MiroLin.Tech.BL.Alerts.AlertDefinition, int>(
            new Expression<Func<MiroLin.Tech.BL.Alerts.AlertDefinition, object>>[] { e => e.ClassId },
            (p, _) => p[0] is string classId && ClassesByIdRegistry.GetTypeById(classId) is Type type ? LocalizationHelper.GetEntityCaption(type) : null,
            nameof(EntityName), MiroLin.Tech.BL.SR.EntityName, propertyType: typeof(string));
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs => new[] { EntityName };
    }
}
