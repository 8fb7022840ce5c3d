/*
 * Plain settable bag with two optional integers, a flag, a prefix string and an
 * IPropertiesLayoutBuilder; it has no logic of its own.
 */
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.UDFs
{
    public class AdditionalUDFsViewData
    {
        public int? decimalsNumber { get; set; }

        public int? fieldLength { get; set; }

        public bool hidePrefix { get; set; }

        public string HtmlFieldPrefix { get; set; }

        public IPropertiesLayoutBuilder PropertiesLayoutBuilder { get; set; }
    }
}
