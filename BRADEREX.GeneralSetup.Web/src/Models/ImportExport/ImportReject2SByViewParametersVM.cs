/*
 * Holds the extra view parameter that narrows reject lists to one Structure. The constructor
 * registers a single getter and setter pair that converts between the Structure and its Id text.
 * GetEntitySpecificParams turns the stored parameter values back into display entries by looking
 * each structure up in its repository.
 */
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.GridConfiguration;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.BL;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace BRADEREX.GeneralSetup.Web.Models.ImportExport
{
    public class ImportReject2SByViewParametersVM : ExtendedEntityViewParametersBaseVM<ImportReject2SByViewParametersVM>
    {
        public Structure Structure { get; set; }

        public ImportReject2SByViewParametersVM(): base()
        {
            _params = new ExtederPropertyGetterSetter<ImportReject2SByViewParametersVM>[]
            {
                new ()
                {
                    // The Structure is stored only as its Id string. An empty or whitespace value
                    // clears it to null, and a rebuilt Structure carries only the Id.
                    Code = nameof(Structure),
                    GetVmProp = (vm) => vm.Structure != null ? vm.Structure.Id.ToString() : string.Empty,
                    SetVmProp = (vm, val) => { vm.Structure = !string.IsNullOrWhiteSpace(val) ? new (){Id = long.Parse(val!)} : null; },
                    LocalizedName = BRADEREX.GeneralSetup.Web.SR.RejectStructure
                }
            };
        }

        public override EntitySpecificParamForDisplay[] GetEntitySpecificParams()
        {
            var structureRepo = IocContainer.Get<IRepositoryExtended<Structure, long>>();

            // Only parameters that are present in EntitySpecificParameters and whose value parses
            // as a long are shown. For a value of "42", DisplayValue becomes the code of structure
            // 42, or empty if the repository returns null.
            return _params
                .Where(p => EntitySpecificParameters.ContainsKey(p.Code) && long.TryParse(EntitySpecificParameters[p.Code], out _))
                .Select(t => new EntitySpecificParamForDisplay()
                {
                    Code = t.Code,
                    LocalizedName = t.LocalizedName,
                    Value = EntitySpecificParameters[t.Code],
                    DisplayValue = structureRepo.Get(long.Parse(EntitySpecificParameters[t.Code]))?.Code ?? string.Empty
                }).ToArray();
        }
    }
}
