/*
 * Declares initializing a filter parameters object, with isNew marking a fresh one; new() demands
 * a parameterless constructor.
 */
using System;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.SimpleGrid
{
    public interface ISimpleGridFilterModelIniter<TFilterEntity>
        where TFilterEntity : BaseEntityFilterParameters, new()
    {
        void Init(TFilterEntity filter, Boolean isNew);
    }
}
