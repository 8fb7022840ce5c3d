/*
 * Maps between the InterestRate entity and its batch-edit view model. Toward the entity, the
 * nullable inputs collapse to plain decimals. Toward the view model, the plain rate members are
 * ignored and the nullable copies carry the values, so a record with Id 0 shows empty cells
 * instead of zeros.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;

namespace BRADEREX.GeneralSetup.Web.Models.InterestRate
{
    public class InterestRateBatchEditVMProfile : BaseViewModelProfile<BL.InterestRate, InterestRateBatchEditVM>
    {
        public InterestRateBatchEditVMProfile()
        {
            MapVMtoEntity.ForMember(e => e.Borrower, opt =>
            {
                // An empty Borrower input (null) is written to the entity as 0.
                opt.MapFrom(x => x.BorrowerNullable.GetValueOrDefault());
            });
            MapVMtoEntity.ForMember(e => e.Lender, opt =>
            {
                opt.MapFrom(x => x.LenderNullable.GetValueOrDefault());
            });

            // The plain Borrower, Lender and Average are skipped here; the nullable members mapped
            // below carry their values instead.
            MapEntitytoVM.ForMember(e => e.Borrower, opt =>
            {
                opt.Ignore();
            });
            MapEntitytoVM.ForMember(e => e.Lender, opt =>
            {
                opt.Ignore();
            });
            MapEntitytoVM.ForMember(e => e.Average, opt =>
            {
                opt.Ignore();
            });
            MapEntitytoVM.ForMember(e => e.BorrowerNullable, opt =>
            {
                // Id 0 gives null, so the cell is blank; Id 5 with Borrower 1.25 gives 1.25.
                opt.MapFrom(x => (x.Id != 0 ? (decimal?) x.Borrower : null));
            });
            MapEntitytoVM.ForMember(e => e.LenderNullable, opt =>
            {
                opt.MapFrom(x => (x.Id != 0 ? (decimal?)x.Lender : null));
            });
            MapEntitytoVM.ForMember(e => e.AverageNullable, opt =>
            {
                opt.MapFrom(x => (x.Id != 0 ? (decimal?)x.Average : null));
            });
            MapEntitytoVM.ForMember(e => e.IdStr, opt =>
            {
                // The Id is turned into culture-independent text, so the string does not depend on
                // the server's locale.
                opt.MapFrom(x => x.Id.ToStringInvariant());
            });
        }
    }
}
