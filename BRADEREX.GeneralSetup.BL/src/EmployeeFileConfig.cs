/*
 * Builds two calculated view columns for employees: a photo cell made from the Thumb file and a
 * name cell made from the last and first names. The constructor builds both columns, and
 * AllConfigs lists them. Each column takes an array of source property expressions, and its lambda
 * gets their values in p in that same order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;

using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeFileConfig : BaseCalcFieldsConfig<Employee, int, object>
    {
        public IEntityViewColumnConfig FullPersonName { get; private set; }
        public IEntityViewColumnConfig Photo { get; private set; }
        private IEnumerable<IEntityViewColumnConfig> _allConfigs;

        /// <summary>
        /// The list is built on first read. The constructor has already filled both properties by
        /// then, so it holds the finished columns.
        /// </summary>
        public override IEnumerable<IEntityViewColumnConfig> AllConfigs
        {
            get { return _allConfigs ??= new List<IEntityViewColumnConfig>
            {
                FullPersonName, Photo
            }; }
        }

        public EmployeeFileConfig()
        {
            InitFields();
        }

        void InitFields()
        {
            Photo = EntityViewParametersExtensions.GetNewCalcColumn<Employee, int>(
                new Expression<Func<Employee, object>>[] { x => x.Thumb },
                (p, _) =>
                {
                    // p[0] holds the Thumb value, which is read as text and parsed as a long file
                    // id using invariant culture.
                    var fileId = long.Parse(p[0].ToString(), CultureInfo.InvariantCulture);
                    var file = IocContainer.Get<IBaseAttachmentHelper<AttachedFileStore>>().GetFileBy(fileId);
                    // A missing file and empty content both give an empty string, so the cell gets
                    // no img tag.
                    var base64 = file == null ? "" : System.Convert.ToBase64String(file.GetContentPrepared());
                    if (base64.Length <= 0)
                    {
                        return "";
                    }
                    // The content is put in as a JPEG data URI, stretched to the cell's full
                    // width.
                    return $"<img class=cell-photo style=width:100% src=data:image/jpeg;base64,{base64}>";
                },
                "Photo",
                SR.Picture);

            FullPersonName = EntityViewParametersExtensions.GetNewCalcColumn<Employee, int>(
                new Expression<Func<Employee, object>>[] { x => x.Contact.Person.Last, x => x.Contact.Person.First },
                (p, _) =>
                {
                    // Values that are null or not strings become empty before the JSON-string
                    // conversion; p[0] is Last and p[1] is First.
                    var last = EntityViewParameters.GetJsonString(p[0] as string ?? "");
                    var first = EntityViewParameters.GetJsonString(p[1] as string ?? "");

                    // The comma is added only when both parts are non-blank. Last "L" and first
                    // "F" give "L, F", while a blank last name gives just "F". The raw parts are
                    // passed along with the joined text.
                    return EntityViewParameters.GetJsonValue(
                        $"{last}{(string.IsNullOrWhiteSpace(last) || string.IsNullOrWhiteSpace(first) ? "" : ", ")}{first}",
                        new[] { last, first });
                },
                "FullPersonName",
                SR.PersonName,
                null,
                new[] { 1 });
        }
    }
}
