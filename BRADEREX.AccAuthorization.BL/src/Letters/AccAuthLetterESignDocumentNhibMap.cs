/*
 * Maps the e-signature document to table LT_ESIGN_DOC using NHibernate mapping-by-code.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ESignature.General;
using NHibernate.Validator.Cfg.Loquacious;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public class AccAuthLetterESignDocumentNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<AccAuthLetterESignDocument>
    {
        public AccAuthLetterESignDocumentNhibMap()
        {
            MappingConvention.TableName( this, "LT_ESIGN_DOC" );

            // Every document needs its own file store, since no two documents may share one, and
            // persisting the document also persists a new file store.
            ManyToOne( e => e.FileStore, colMap =>
            {
                colMap.Cascade( NHibernate.Mapping.ByCode.Cascade.Persist );
                colMap.Unique( true );
                colMap.NotNullable( true );
            } );
        }
    }
}
