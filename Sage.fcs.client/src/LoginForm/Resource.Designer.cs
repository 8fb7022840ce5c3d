namespace Sage.fcs.client.LoginForm {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sage.fcs.client.LoginForm.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le site associé a été modifié pour le profil %s, voulez-vous appliquer le nouveau site ?.
        /// </summary>
        internal static string changeLicenseQuestion {
            get {
                return ResourceManager.GetString("changeLicenseQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à La chaîne de connexion n&apos;a pas pu ouvrir les fichiers de colaboration.
        /// </summary>
        internal static string error_connectionString {
            get {
                return ResourceManager.GetString("error.connectionString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le groupe de travail n&apos;est pas disponible pour cet utilisateur, ce groupe de travail sera désélectionné.
        /// </summary>
        internal static string error_workgroupNotAvailable {
            get {
                return ResourceManager.GetString("error.workgroupNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Site:.
        /// </summary>
        internal static string labelSiteText {
            get {
                return ResourceManager.GetString("labelSiteText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre Licence a expirée, veuillez contacter votre fournisseur pour la renouveler.
        /// 
        ///Vous pouvez conintuer votre utilisation des applications SAGE pour une période de 15 jours, après ce délai nous ne pourrons plus assurer leur fonctionnement.
        /// </summary>
        internal static string licenseExpiredMessage {
            get {
                return ResourceManager.GetString("licenseExpiredMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre Licence expire bientôt, veuillez contacter votre fournisseur pour la renouveler.
        /// </summary>
        internal static string LicenseExpireSoon {
            get {
                return ResourceManager.GetString("LicenseExpireSoon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Votre code OTP a expiré, veuillez vous reconneter..
        /// </summary>
        internal static string MSG_BAD_TWOFACTORCODE {
            get {
                return ResourceManager.GetString("MSG_BAD_TWOFACTORCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce mode permet d&apos;utiliser les outils d&apos;administration, les profils des utilisateurs peuvent être imposés par le serveur..
        /// </summary>
        internal static string radioButtonAdministration_ToolTip {
            get {
                return ResourceManager.GetString("radioButtonAdministration.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ce mode permet d&apos;utiliser les logiciels pour paramétrer les travaux à exécuter en accédant directement de la base de données. Les profils des utilisateurs ne seront pas imposés par le serveur..
        /// </summary>
        internal static string radioButtonDatabases_ToolTip {
            get {
                return ResourceManager.GetString("radioButtonDatabases.ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à U2.
        /// </summary>
        internal static string titleU2 {
            get {
                return ResourceManager.GetString("titleU2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à U2 Communication.
        /// </summary>
        internal static string titleU2Com {
            get {
                return ResourceManager.GetString("titleU2Com", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à U2 Signature.
        /// </summary>
        internal static string titleU2Sign {
            get {
                return ResourceManager.GetString("titleU2Sign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à XiBi Entreprise.
        /// </summary>
        internal static string titleXBE {
            get {
                return ResourceManager.GetString("titleXBE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à XiBi Entreprise Signature.
        /// </summary>
        internal static string titleXBESign {
            get {
                return ResourceManager.GetString("titleXBESign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Xi-Print Studio.
        /// </summary>
        internal static string titleXCS {
            get {
                return ResourceManager.GetString("titleXCS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Xi-Print Studio.
        /// </summary>
        internal static string xcsmcnet {
            get {
                return ResourceManager.GetString("xcsmcnet", resourceCulture);
            }
        }
    }
}
