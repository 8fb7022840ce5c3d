/*
 * Defines group nodes of the rights tree. Each category declares no rights, so all its rights
 * collections stay empty, and only supplies a localized name. None overrides ParentNode, so in a
 * built tree they sit under the main container.
 */
using MiroLin.Tech.BL.Security;

namespace MiroLin.Tech.BL
{
    /// <summary>A node of the rights tree that only groups other nodes.</summary>
    public abstract class BaseFunctionalCategory : FunctionalRightsContainer<object>
    {
    }

    public class RightsCategoryAdmin : BaseFunctionalCategory
    {
        public override string NodeName => SR.RightsCategory_Administration;
    }

    public class RightsCategoryAnalysis : BaseFunctionalCategory
    {
        public override string NodeName => SR.RightsCategory_Analysis;
    }

    public class RightsCategoryManagment : BaseFunctionalCategory
    {
        public override string NodeName => SR.RightsCategory_Process;
    }

    public class RightsCategoryReport : BaseFunctionalCategory
    {
        public override string NodeName => SR.RightsCategory_Report;
    }

    public class RightsCategorySetupEntities : BaseFunctionalCategory
    {
        public override string NodeName => SR.RightsCategory_Setup;
    }
}
