/*
 * Declares the file-store entity attached to movable leasing deals, along with its NHibernate
 * mapping and its validator. The entity and the validator add nothing to their generic bases, and
 * the mapping only sets the table name and the primary-key column name.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName("MovableLeasingFileStore", typeof(SR))]
    [ClassId("FEA60FE6-28CE-4BCF-89B0-4431AE690C8F")]
    public class MovableLeasingFileStore : BaseFileStore<MovableLeasing>
    {

    }

    public class MovableLeasingFileStoreNhibMap : BaseFileStoreNhibMap<MovableLeasingFileStore, MovableLeasing>
    {
        public MovableLeasingFileStoreNhibMap()
        {
            MappingConvention.TableName<MovableLeasingFileStore>(this, "ML_FILESTORE");
            MappingConvention.TablePKColName<MovableLeasingFileStore>(this, "ML_FILES_ID");
        }
    }

    public class MovableLeasingFileStoreValidator : BaseFileStoreValidator<MovableLeasingFileStore>
    {

    }
}
