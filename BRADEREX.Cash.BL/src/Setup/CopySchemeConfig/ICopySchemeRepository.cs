/*
 * Declares the CopyScheme repository, keyed by long, with lookups by source and target type and
 * default handling for each CopySchemeType.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup.CopySchemeConfig;

public interface ICopySchemeRepository : IRepository<CopyScheme, long>
{
    IReadOnlyCollection<CopyScheme> GetForEntities(Type source, Type target);
    /// <summary>
    /// Takes source and target as Guids, while GetForEntities takes Types.
    /// </summary>
    void SetDefaultToFalseForAllByType(Guid source, Guid target, CopySchemeType type, long[] ignoreIds = null);
    CopyScheme GetDefaultCopySchemeByType(CopySchemeType type);
}
