namespace ALRIMEX.Batigest.BL {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SR {
        
        internal SR() {
        }
        
        public static string Deb {
            get {
                return Keys_SR.GetString(Keys_SR.Deb);
            }
        }
        
        public static string Devis {
            get {
                return Keys_SR.GetString(Keys_SR.Devis);
            }
        }
        
        public static string DevisFrais {
            get {
                return Keys_SR.GetString(Keys_SR.DevisFrais);
            }
        }
        
        public static string DevisFraisLigne {
            get {
                return Keys_SR.GetString(Keys_SR.DevisFraisLigne);
            }
        }
        
        public static string DevOrig {
            get {
                return Keys_SR.GetString(Keys_SR.DevOrig);
            }
        }
        
        public static string FacPrec {
            get {
                return Keys_SR.GetString(Keys_SR.FacPrec);
            }
        }
        
        public static string FacSuiv {
            get {
                return Keys_SR.GetString(Keys_SR.FacSuiv);
            }
        }
        
        public static string Facture {
            get {
                return Keys_SR.GetString(Keys_SR.Facture);
            }
        }
        
        public static string FactureFrais {
            get {
                return Keys_SR.GetString(Keys_SR.FactureFrais);
            }
        }
        
        public static string FactureFraisLigne {
            get {
                return Keys_SR.GetString(Keys_SR.FactureFraisLigne);
            }
        }
        
        public static string FactureLigne {
            get {
                return Keys_SR.GetString(Keys_SR.FactureLigne);
            }
        }
        
        public static string Frais {
            get {
                return Keys_SR.GetString(Keys_SR.Frais);
            }
        }
        
        public static string FraisLigne {
            get {
                return Keys_SR.GetString(Keys_SR.FraisLigne);
            }
        }
        
        public static string Libelle {
            get {
                return Keys_SR.GetString(Keys_SR.Libelle);
            }
        }
        
        public static string Lignes {
            get {
                return Keys_SR.GetString(Keys_SR.Lignes);
            }
        }
        
        public static string Module_Description {
            get {
                return Keys_SR.GetString(Keys_SR.Module_Description);
            }
        }
        
        public static string Module_Name {
            get {
                return Keys_SR.GetString(Keys_SR.Module_Name);
            }
        }
        
        public static string Montant {
            get {
                return Keys_SR.GetString(Keys_SR.Montant);
            }
        }
        
        public static string NumLig {
            get {
                return Keys_SR.GetString(Keys_SR.NumLig);
            }
        }
        
        public static string Qte {
            get {
                return Keys_SR.GetString(Keys_SR.Qte);
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public class Keys_SR {
            
            public static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("ALRIMEX.Batigest.BL.SR.srt", typeof(SR).Assembly);
        public const string Deb = "Deb";
            
        public const string Devis = "Devis";
            
        public const string DevisFrais = "DevisFrais";
            
        public const string DevisFraisLigne = "DevisFraisLigne";
            
        public const string DevOrig = "DevOrig";
            
        public const string FacPrec = "FacPrec";
            
        public const string FacSuiv = "FacSuiv";
            
        public const string Facture = "Facture";
            
        public const string FactureFrais = "FactureFrais";
            
        public const string FactureFraisLigne = "FactureFraisLigne";
            
        public const string FactureLigne = "FactureLigne";
            
        public const string Frais = "Frais";
            
        public const string FraisLigne = "FraisLigne";
            
        public const string Libelle = "Libelle";
            
        public const string Lignes = "Lignes";
            
        public const string Module_Description = "Module_Description";
            
        public const string Module_Name = "Module_Name";
            
        public const string Montant = "Montant";
            
        public const string NumLig = "NumLig";
            
        public const string Qte = "Qte";
            
            public static string GetString(string key) {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0) {
                    return resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
                }
                return "l:" + key;
            }
            
            public static string GetString(string key, object[] args) {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() != 0) {
                    return "l:" + key;
                }
                return System.String.Format(
                    SR.Keys_SR.resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
            }
        }
    }
}
