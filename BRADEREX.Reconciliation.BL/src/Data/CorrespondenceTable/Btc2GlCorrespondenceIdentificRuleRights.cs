using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
	
	/// <summary>
	/// This class id identifies the rights node; changing it detaches rights already granted.
	/// </summary>
	[ClassId("BF78E543-D3D0-771F-8463-4DA15FE34234")]
	public class Btc2GlCorrespondenceIdentificRuleRights : CrudRights<Btc2GlCorrespondenceIdentificRule>
	{
        /// <summary>
        /// Gets node name for {this} entity.
        /// Unique name in scope of associated entity
        /// </summary>
        public override string NodeName
        {
            get { return SR.Btc2GlCorrespondenceBmt; }
        }
    }
}
