/*
 * Validates AccAuthUDF for AccAuth using only the inherited EntityUDFValidator rules.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
namespace BRADEREX.AccAuthorization.BL.Delegation
{ 
    public class AccAuthUDFValidator : EntityUDFValidator<AccAuthUDF, AccAuth, long> 
    { 
    } 
}
