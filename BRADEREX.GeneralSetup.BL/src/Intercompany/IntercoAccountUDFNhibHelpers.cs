using MiroLin.Tools;
using MiroLin.Tech.BL.UDF;
using NHibernate.Mapping.ByCode;

namespace BRADEREX.GeneralSetup.BL.Intercompany
{




    /// <summary>
    /// UDF for <see cref="IntercoAccount"/>
    /// </summary>
    /// <exclude/>
    [ClassId("A4C083AF-2B8C-4824-A483-88876AAD3374")]
    public class IntercoAccountUDF : EntityUDF<IntercoAccount, long>
    {

    }


    /// <exclude/>
    public class IntercoAccountUDFNhibMap : EntityUDFNhibMap<IntercoAccountUDF, IntercoAccount, long>
    {

    }

    /// <exclude/>
    public class IntercoAccountUDFValidator : EntityUDFValidator<IntercoAccountUDF, IntercoAccount, long>
    {

    }
}
