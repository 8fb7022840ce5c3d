/*
 * Describes to the MiroLin view-model framework how a Facture is shown in the web interface.
 * InitializeCustomDisplay first runs the base setup and creates one global page group with three
 * tabs: General, Lignes and Frais. It then registers each shown property in call order, giving
 * each a property group and a tab. The General tab gets the code, the source Devis, the previous
 * and next Facture, and the date. The Lignes tab gets a table of invoice lines, and the Frais tab
 * gets the fees object, its five amounts and a table of fee lines, while GetCaptionId builds the
 * caption from the Code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using ALRIMEX.Batigest.BL.Facture;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;
using ALRIMEX.Batigest.BL.Devis;

namespace ALRIMEX.Batigest.Web.Models
{
    /// <summary>
    /// The base class takes Facture and long as type arguments, and every selector below goes
    /// through x.Entity, so the lambdas target a wrapper that exposes the Facture as Entity rather
    /// than the Facture itself.
    /// </summary>
    public class FactureViewModelConfigurator : ViewModelConfigurator<Facture, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The caption id is read from Entity.Code of the given object: the base helper
            // receives both the typed selector and the untyped entity, so callers can pass any
            // object and the helper applies the selector to it.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base setup runs before any definition here, so whatever it registers is already
            // in place when the properties below are added.
            base.InitializeCustomDisplay();
             // This single group, with order 0 and flagged global, is the first argument of every
             // SetPageToGroup call below, so all three tabs and every field hang off the same
             // group.
             PageGroup MainPageGroup = new PageGroup(order: 0, isGlobal: true);
            //--------------- Onglets Start
                 int pageIndex = 0 ;
                 // Tab indices come from the pre-increment of pageIndex: General gets 0, Lignes 1
                 // and Frais 2. Inserting a tab or moving one of these lines shifts the indices of
                 // every tab after it. Only General passes true as the third argument.
                 Page General = new Page(() => ALRIMEX.Web.Main.SR.General, pageIndex, true, null); 
                 Page Lignes = new Page(() => Batigest.BL.SR.Lignes, ++pageIndex, false, null);
                 Page Frais = new Page(() => Batigest.BL.SR.Frais, ++pageIndex, false, null);
                 //--------------- Onglets End		

            //============= Groups Configuration Start
            
            PropertyGroup general = new PropertyGroup(null, false, string.Empty, true, true, true, null);
            //============= Groups Configuration End

				//========== Champ Code Start
                DefineOrdered<string>(x => x.Entity.Code)
                .SetGroup(general)
                .SetPageToGroup(MainPageGroup, General);
            //========== Champ Code End



            DefineOrdered<Batigest.BL.Devis.Devis>(e => e.Entity.DevOrig)
                .SetGroup(general)
                .SetPageToGroup(MainPageGroup, General).SetLookupDisplayProperty<Batigest.BL.Devis.Devis>(e => e.Code);

				//========== Champ FacPrec Start
            DefineOrdered<Batigest.BL.Facture.Facture>(e => e.Entity.FacPrec)
                .SetGroup(general)
                .SetPageToGroup(MainPageGroup, General).SetLookupDisplayProperty<Batigest.BL.Facture.Facture>(e => e.Code);
            //========== Champ FacPrec End



				//========== Champ FacSuiv Start
            DefineOrdered<Batigest.BL.Facture.Facture>(e => e.Entity.FacSuiv)
                .SetGroup(general)
                .SetPageToGroup(MainPageGroup, General).SetLookupDisplayProperty<Batigest.BL.Facture.Facture>(e => e.Code);
            //========== Champ FacSuiv End


				//========== Champ Date Start
            DefineOrdered<DateTime>(x => x.Entity.Date)
                .SetGroup(general)
                .SetPageToGroup(MainPageGroup, General);
            //========== Champ Date End

			//============ Champ Table Start
                    //--------- Champ Start
                    var lignes = new PropertyGroup(null, false, string.Empty, true, true, true, null);
                    // The invoice lines are shown as a table in their own group on the Lignes tab,
                    // with ReadOnly, CanAdd and CanEdit as the only rights set. The two column
                    // definitions that follow attach to this table by repeating the same selector
                    // e.Entity.Lignes and the same group. Their explicit order values, 0 for
                    // NumLig and 1 for Libelle, set the column sequence, and each column takes 40
                    // percent width.
                    DefineOrdered<ISet<Batigest.BL.Facture.FactureLigne >>(e => e.Entity.Lignes).SetDisplayName(Batigest.BL.SR.Lignes).SetGroup(lignes).SetCustomType(CustomType.Table).SetPageToGroup(MainPageGroup, Lignes).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.ReadOnly | TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit ); ; 

					//---------Table field Start
						DefineOrderedTableField<Batigest.BL.Facture.FactureLigne,int>(e => e.Entity.Lignes, t => t.NumLig).
                        SetTableField
                        (
                            displayName: Batigest.BL.SR.NumLig,
                            order: 0,
                            width: 40 , widthType: WidthType.PerCent ,
                            align: HorizontalAlignment.Center
                        ).SetGroup(lignes)
                        .SetPageToGroup(MainPageGroup, Lignes);
					//---------Table field End
					//---------Table field Start
						DefineOrderedTableField<Batigest.BL.Facture.FactureLigne,string>(e => e.Entity.Lignes, t => t.Libelle).
                        SetTableField
                        (
                            displayName: Batigest.BL.SR.Libelle,
                            order: 1,
                            width: 40 , widthType: WidthType.PerCent ,
                            align: HorizontalAlignment.Left
                        ).SetGroup(lignes)
                        .SetPageToGroup(MainPageGroup, Lignes);
					//---------Table field End
					//--------- Champ End  

                    //--------- Champ Start
                    var frais = new PropertyGroup(null, true, null, true, true, true, null);
                    // This group is built with true and null as its second and third arguments,
                    // where the other groups pass false and string.Empty. The fees object is
                    // defined first, and its members are then reached through nested paths such as
                    // e.Entity.Frais.MontantF, all placed in the same group on the Frais tab.
                    DefineOrdered<Batigest.BL.Facture.FactureFrais >(e => e.Entity.Frais).SetGroup(frais).SetPageToGroup(MainPageGroup, Frais); ; 

						// The five decimal amounts MontantF, MontantMO, MontantMat, MontantDiv and
						// MontantSst are registered one after another in this sequence, each with
						// the same group and tab as the fees object above them.
						DefineOrdered<decimal>(e => e.Entity.Frais.MontantF).SetGroup(frais).SetPageToGroup(MainPageGroup, Frais); ;
						DefineOrdered<decimal>(e => e.Entity.Frais.MontantMO).SetGroup(frais).SetPageToGroup(MainPageGroup, Frais); ;
						DefineOrdered<decimal>(e => e.Entity.Frais.MontantMat).SetGroup(frais).SetPageToGroup(MainPageGroup, Frais); ;
						DefineOrdered<decimal>(e => e.Entity.Frais.MontantDiv).SetGroup(frais).SetPageToGroup(MainPageGroup, Frais); ;
						DefineOrdered<decimal>(e => e.Entity.Frais.MontantSst).SetGroup(frais).SetPageToGroup(MainPageGroup, Frais); ;

                    //--------- Champ Start
                    var fraisLignes = new PropertyGroup(null, false, string.Empty, true, true, true, null);
                    // The fee-line table uses the nested path e.Entity.Frais.Lignes, so every
                    // column below must repeat that exact path and the fraisLignes group to bind
                    // to this table and not to the invoice-line table. It sits on the Frais tab
                    // with the same three rights as the invoice-line table. Its five columns are
                    // ordered 0 to 4: NumLig and Libelle mirror the invoice table, while Qte, Deb
                    // and Montant are decimals aligned to the center.
                    DefineOrdered<ISet<Batigest.BL.Facture.FactureFraisLigne >>(e => e.Entity.Frais.Lignes).SetDisplayName(Batigest.BL.SR.Lignes).SetGroup(fraisLignes).SetCustomType(CustomType.Table).SetPageToGroup(MainPageGroup, Frais).SetTableCRUDRights(TableCRUDRightsAttribute.CRUDRights.ReadOnly | TableCRUDRightsAttribute.CRUDRights.CanAdd | TableCRUDRightsAttribute.CRUDRights.CanEdit ); ; 

					//---------Table field Start
						DefineOrderedTableField<Batigest.BL.Facture.FactureFraisLigne,int>(e => e.Entity.Frais.Lignes, t => t.NumLig).
                        SetTableField
                        (
                            displayName: Batigest.BL.SR.NumLig,
                            order: 0,
                            width: 40 , widthType: WidthType.PerCent ,
                            align: HorizontalAlignment.Center
                        ).SetGroup(fraisLignes)
                        .SetPageToGroup(MainPageGroup, Frais);
					//---------Table field End
					//---------Table field Start
						DefineOrderedTableField<Batigest.BL.Facture.FactureFraisLigne,string>(e => e.Entity.Frais.Lignes, t => t.Libelle).
                        SetTableField
                        (
                            displayName: Batigest.BL.SR.Libelle,
                            order: 1,
                            width: 40 , widthType: WidthType.PerCent ,
                            align: HorizontalAlignment.Left
                        ).SetGroup(fraisLignes)
                        .SetPageToGroup(MainPageGroup, Frais);
					//---------Table field End
					//---------Table field Start
						DefineOrderedTableField<Batigest.BL.Facture.FactureFraisLigne,decimal>(e => e.Entity.Frais.Lignes, t => t.Qte).
                        SetTableField
                        (
                            displayName: Batigest.BL.SR.Qte,
                            order: 2,
                            width: 40 , widthType: WidthType.PerCent ,
                            align: HorizontalAlignment.Center
                        ).SetGroup(fraisLignes)
                        .SetPageToGroup(MainPageGroup, Frais);
					//---------Table field End
					//---------Table field Start
						DefineOrderedTableField<Batigest.BL.Facture.FactureFraisLigne,decimal>(e => e.Entity.Frais.Lignes, t => t.Deb).
                        SetTableField
                        (
                            displayName: Batigest.BL.SR.Deb,
                            order: 3,
                            width: 40 , widthType: WidthType.PerCent ,
                            align: HorizontalAlignment.Center
                        ).SetGroup(fraisLignes)
                        .SetPageToGroup(MainPageGroup, Frais);
					//---------Table field End
					//---------Table field Start
						DefineOrderedTableField<Batigest.BL.Facture.FactureFraisLigne,decimal>(e => e.Entity.Frais.Lignes, t => t.Montant).
                        SetTableField
                        (
                            displayName: Batigest.BL.SR.Montant,
                            order: 4,
                            width: 40 , widthType: WidthType.PerCent ,
                            align: HorizontalAlignment.Center
                        ).SetGroup(fraisLignes)
                        .SetPageToGroup(MainPageGroup, Frais);
					//---------Table field End
					//--------- Champ End



        }
    }
}
