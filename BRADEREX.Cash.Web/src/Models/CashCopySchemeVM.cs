using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// View model of a copy scheme: the scheme's fields plus the copy options shown on its card and the source and target
    /// entities it was opened for.
    /// </summary>
    public class CashCopySchemeVM : CopyScheme, IViewModel<CopyScheme>
    {
        public bool CopyValueDate { get; set; } = true;
        public bool CopyTrnDate { get; set; } = true;
        public bool CopyVoucherNo { get; set; }
        public bool CopyDescription { get; set; }
        public bool CopyTrnAmountAndCurrency { get; set; } = true;
        public string SourceEntityId { get; set; }
        public string TargetEntityId { get; set; }

        public IEntity Owner { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as CopyScheme, this);
        }

        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as CopyScheme);
        }

        public bool Default { get; set; } = true;

        public bool WithExtenders { get; set; } = true;
    }
}
