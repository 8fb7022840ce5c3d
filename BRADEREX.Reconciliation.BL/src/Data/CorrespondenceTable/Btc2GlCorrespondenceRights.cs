using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
	
	/// <summary>
	/// This class id identifies the rights node; changing it detaches rights already granted.
	/// </summary>
	[ClassId("61CA1692-58C6-B828-F8CE-E6D85A3B92CB")]
	public class Btc2GlCorrespondenceRights : CrudRights<Btc2GlCorrespondence>
	{
        /// <summary>
        /// Gets node name for {this} entity.
        /// Unique name in scope of associated entity
        /// </summary>
        public override string NodeName
        {
            // The node name comes from the localized resource.
            get { return SR.Btc2GlCorrespondence; }
        }
    }
}
