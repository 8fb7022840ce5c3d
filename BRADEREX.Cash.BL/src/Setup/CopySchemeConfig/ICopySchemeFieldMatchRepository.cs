/*
 * Declares a repository of CopySchemeFieldMatch records, keyed by long, that returns the matches
 * for a given pair of source and target types.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Setup.CopySchemeConfig;

public interface ICopySchemeFieldMatchRepository : IRepository<CopySchemeFieldMatch, long>
{
    IList<CopySchemeFieldMatch> GetForEntities(Type source, Type target);
}
