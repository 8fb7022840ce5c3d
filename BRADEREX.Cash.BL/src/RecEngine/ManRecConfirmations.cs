/*
 * Defines combinable confirmation flags: None is 0, and asking for both cancellation and
 * reconciliation gives 1 | 2 = 3.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.RecEngine
{
    [Flags]
    public enum ManRecConfirmations
    {
        None=0,
        Cancellation = 1,
        Reconciliation = 2
    }
}
