/*
 * Property contracts for dashboard parameters, portlet groups and link lists. Groups and links
 * carry an int PositionInList, and links also hold a set of ParameterL.
 */
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Dashboards
{
    public interface IParameter
    {
        string Name { get; set; }
        string Value { get; set; }
    }

    public interface IPortletGroup
    {
        string Name { get; set; }
        int PositionInList { get; set; }
    }

    public interface ILinkOfList
    {
        string Name { get; set; }
        string ReferenceTaskId { get; set; }
        int PositionInList { get; set; }
        ISet<ParameterL> Params { get; set; }
    }
}
