/*
 * Stores files attached to employees through the base file store, with a localized display name
 * and a class id.
 */
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;

namespace BRADEREX.GeneralSetup.BL
{
    [DisplayResource(typeof(SR))]
    [ClassId("AD9DB9FF-7FEF-4AA2-A48A-17866D9E738B")]
    [DisplayEntityName("EmployeeFileStore", typeof(SR))]
    public class EmployeeFileStore : BaseFileStore<Employee>
    {
    }
}
