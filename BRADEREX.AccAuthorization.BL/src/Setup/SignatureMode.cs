/*
 * Declares the signature modes as bytes, Default (0) or Double (1).
 */
using System;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.BL.Setup
{
    public enum SignatureMode : byte
    {
        Default,
        Double,
    }
}
