/*
 * Configures how a Devis entity is shown as a card and grid. GetCaptionId takes the card title
 * from the entity's Code. InitializeCustomDisplay lays out three pages under one page group: the
 * general page with Code and Date, a page with an editable Lignes table, and a Frais page with
 * five amounts and an editable table of Frais lines. Each definition is chained to a property
 * group, which keeps related fields together, and to a page. One column-order counter is shared by
 * both tables.
 */
using System.Linq;
using ALRIMEX.Batigest.Web.Models;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

using ALRIMEX.Batigest.BL;
using ALRIMEX.Batigest.BL.Devis;
using MiroLin.Web;

namespace ALRIMEX.Batigest.Web.Models
{
    public class DevisViewModelConfigurator : ViewModelConfigurator<ALRIMEX.Batigest.BL.Devis.Devis, long>
    {
        /// <summary>
        ///     Defines the card title from the entity
        /// </summary>
        /// <param name="entity">
        ///     The entity.
        /// </param>
        /// <returns>
        ///     The caption
        /// </returns>
        public override string GetCaptionId(object entity)
        {
            // The lambda is applied through the base helper, so the caption is the Code value of
            // the wrapped entity.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        /// <summary>
        ///     Defines the card view and the grid
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // Runs the inherited display setup before the definitions below are added to it.
            base.InitializeCustomDisplay();

            // All three pages below are attached to this single page group.
            var generalPageGroup = new PageGroup(0, true);
            // The counter gives the pages consecutive indexes: general is 0, Lignes is 1 and Frais
            // is 2.
            int i = 0;
            var generalPage = new Page(() => ALRIMEX.Web.Main.SR.General, i, true);
            var lignesPage = new Page(() => Batigest.BL.SR.Lignes, ++i, false);
            var fraisPage = new Page(() => Batigest.BL.SR.Frais, ++i, false);

            // Column order for table fields. It is never reset, so the Lignes columns get 0 and 1,
            // and the Frais line columns continue at 2 through 6.
            int colOrdre = 0;
            // This group has no caption, and Code and Date are both placed in it on the general
            // page.
            var group = new PropertyGroup(null, false, string.Empty);

            this.DefineOrdered(e => e.Entity.Code)                                                          // Défini une propriété
                .SetGroup(group)                                                                            // Défini le groupe au quelle la propriété appartiens
                .SetPageToGroup(generalPageGroup, generalPage);                                             // Défini la page et le grouppe associé à laquelle le groupe appartiens
            this.DefineOrdered(e => e.Entity.Date)
                .SetGroup(group)
                .SetPageToGroup(generalPageGroup, generalPage);

            // The Lignes table and its columns share this group, so the columns stay attached to
            // that table.
            var gridSameRow = new PropertyGroup(null, false, string.Empty);
            // Declares Lignes as a table on the second page and lets its rows be edited.
            this.DefineOrdered(e => e.Entity.Lignes)
                .SetDisplayName(Batigest.BL.SR.Lignes)
                .SetGroup(gridSameRow)
                .SetCustomType(CustomType.Table)
                .SetPageToGroup(generalPageGroup, lignesPage)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit);
            // The first selector names the collection, and the second names the property shown as
            // a column. This column is 40 px wide and right-aligned, with order 0.
            this.DefineOrderedTableField(e => e.Entity.Lignes, t => t.NumLig)                               // Ajoute une colonne dans le tableau a partir d'une selection (t => t.NumLig)
                .SetTableField(Batigest.BL.SR.NumLig, colOrdre, width:40, widthType:WidthType.px, align:HorizontalAlignment.Right)
                .SetGroup(gridSameRow)
                .SetPageToGroup(generalPageGroup, lignesPage);
            // Second Lignes column with order 1. It is left-aligned because it holds text, while
            // the number column is right-aligned.
            this.DefineOrderedTableField(e => e.Entity.Lignes, t => t.Libelle)
                .SetTableField(Batigest.BL.SR.Libelle, ++colOrdre, width:40, widthType:WidthType.px, align:HorizontalAlignment.Left)
                .SetGroup(gridSameRow)
                .SetPageToGroup(generalPageGroup, lignesPage);

            #region détails



            // This group is captioned with the Frais text and holds the Frais object and its five
            // amounts.
            var SfraisPropGroup = new PropertyGroup(() => Batigest.BL.SR.Frais, true, null);
            // This group is captioned with the Lignes text but holds only the Frais line table and
            // its columns.
            var tableFrais = new PropertyGroup(() => Batigest.BL.SR.Lignes, true, null);
            this.DefineOrdered(e => e.Entity.Frais)
                .SetGroup(SfraisPropGroup)
                .SetPageToGroup(generalPageGroup, fraisPage);
            // The five amounts are nested properties of Frais, and each is placed in the same
            // group on the Frais page.
            this.DefineOrdered(e => e.Entity.Frais.MontantF)
                .SetGroup(SfraisPropGroup)
                .SetPageToGroup(generalPageGroup, fraisPage);
            this.DefineOrdered(e => e.Entity.Frais.MontantMO)
                .SetGroup(SfraisPropGroup)   
                .SetPageToGroup(generalPageGroup, fraisPage);
            this.DefineOrdered(e => e.Entity.Frais.MontantMat)
                .SetGroup(SfraisPropGroup)
                .SetPageToGroup(generalPageGroup, fraisPage);
            this.DefineOrdered(e => e.Entity.Frais.MontantDiv)
                .SetGroup(SfraisPropGroup)
                .SetPageToGroup(generalPageGroup, fraisPage);
            this.DefineOrdered(e => e.Entity.Frais.MontantSst)
                .SetGroup(SfraisPropGroup)
                .SetPageToGroup(generalPageGroup, fraisPage);

            // A second editable table, this time for the lines held inside Frais rather than on
            // the entity itself.
            this.DefineOrdered(e => e.Entity.Frais.Lignes)
                .SetDisplayName(Batigest.BL.SR.Lignes)
                .SetCustomType(CustomType.Table)
                .SetGroup(tableFrais)
                .SetPageToGroup(generalPageGroup, fraisPage)
                .SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.CanEdit);

            // The counter continues from the Lignes table, so this column takes order 2.
            this.DefineOrderedTableField(e => e.Entity.Frais.Lignes, t => t.NumLig)
                .SetTableField(Batigest.BL.SR.NumLig, ++colOrdre, width:40, widthType: WidthType.px, align:HorizontalAlignment.Right)
                .SetGroup(tableFrais)
                .SetPageToGroup(generalPageGroup, fraisPage);

            this.DefineOrderedTableField(e => e.Entity.Frais.Lignes, t => t.Libelle)
                .SetTableField(Batigest.BL.SR.Libelle, ++colOrdre, width:40, widthType: WidthType.px, align:HorizontalAlignment.Left)
                .SetGroup(tableFrais)
                .SetPageToGroup(generalPageGroup, fraisPage);

            this.DefineOrderedTableField(e => e.Entity.Frais.Lignes, t => t.Qte)
                .SetTableField(Batigest.BL.SR.Qte, ++colOrdre, width:40, widthType: WidthType.px, align:HorizontalAlignment.Right)
                 .SetGroup(tableFrais)
                .SetPageToGroup(generalPageGroup, fraisPage);
            this.DefineOrderedTableField(e => e.Entity.Frais.Lignes, t => t.Deb)
                .SetTableField(Batigest.BL.SR.Deb, ++colOrdre, width:40, widthType:WidthType.px, align:HorizontalAlignment.Right)
                .SetGroup(tableFrais)
                .SetPageToGroup(generalPageGroup, fraisPage);
            // This is the last column, with order 6. Like the other numeric columns it is
            // right-aligned at 40 px.
            this.DefineOrderedTableField(e => e.Entity.Frais.Lignes, t => t.Montant)
                .SetTableField(Batigest.BL.SR.Montant, ++colOrdre, width:40, widthType:WidthType.px, align:HorizontalAlignment.Right)
                .SetGroup(tableFrais)
                .SetPageToGroup(generalPageGroup, fraisPage);
            #endregion
        }
    }
}
