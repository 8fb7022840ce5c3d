/*
 * Maps AccAuthUDF for NHibernate with Int64 keys; the empty constructor leaves all mapping to
 * EntityUDFNhibMap.
 */
using System;
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.AccAuthorization.BL.Delegation
{ 
    public class AccAuthUDFNhibMap : EntityUDFNhibMap<AccAuthUDF, AccAuth, Int64> 
    { 
        public AccAuthUDFNhibMap() 
        { 
        }
    } 
}
