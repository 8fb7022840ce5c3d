/*
 * Validation for employee file stores, using only the base validator's rules.
 */
using MiroLin.Tech.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeFileStoreValidator : BaseFileStoreValidator<EmployeeFileStore>
    {
    }
}
