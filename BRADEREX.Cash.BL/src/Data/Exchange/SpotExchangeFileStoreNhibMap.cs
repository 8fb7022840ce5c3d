/*
 * Maps SpotExchangeFileStore records, tied to SpotExchange, onto table SP_FILESTORE with
 * primary-key column SP_FILES_ID, set through MappingConvention in the constructor.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    /// <summary>
    /// Маппинг NHibernate для класса <see cref="SpotExchangeFileStore"/>
    /// </summary>
    public class SpotExchangeFileStoreNhibMap : BaseFileStoreNhibMap<SpotExchangeFileStore, SpotExchange>
    {
        public SpotExchangeFileStoreNhibMap()
        {
            MappingConvention.TableName(this, "SP_FILESTORE");
            MappingConvention.TablePKColName(this, "SP_FILES_ID");
        }
    }
}
