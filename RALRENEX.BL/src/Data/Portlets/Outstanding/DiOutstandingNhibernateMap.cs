/*
 * Mapping class for DiOutstandingFilter that passes the table name OUTFTR to the base mapper and
 * adds nothing else.
 */
namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    public class DiOutstandingNhibernateMap : DiOutstandingFilterBaseMapper<DiOutstandingFilter, DiOutstandingRights>
    {
        private const string _TABLE_NAME = "OUTFTR";

        public DiOutstandingNhibernateMap()
            : base(_TABLE_NAME)
        {

        }
    }
}
