namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    using System.ComponentModel.DataAnnotations;
    using MiroLin.BL;
    using MiroLin.BL.Exceptions;
    using BRADEREX.Cash.BL;
    using BL;
    using Microsoft.AspNet.OData;
    using MiroLin.OData;
}
