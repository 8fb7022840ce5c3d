/*
 * Full-text field container for delegations, which declares no fields of its own.
 */
using MiroLin.Tech.BL.FullText;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeDelegationFTFields : FullTextFieldsContainer<EmployeeDelegations>
    {
    }
}
