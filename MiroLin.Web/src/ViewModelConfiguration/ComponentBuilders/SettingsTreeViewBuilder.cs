/*
 * Renders a label and a Kendo TreeView of settings for the user profile that owns the property.
 * ToHtml takes the label text from DisplayNameAttribute and casts the property's container to
 * UserProfile. It then builds a SettingsModel scoped to that profile's setting level and id,
 * read-only unless Editable. Each render gets a fresh element id, and a script emitted after the
 * tree disables its focus method.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// Многоразовый класс для построения tree структуры
    /// </summary>
    public class SettingsTreeViewBuilder
    {
        #region Properties

        /// <summary>
        /// HtmlHelper
        /// </summary>
        private HtmlHelper HtmlHelper { get; }

        /// <summary>
        /// поле доступно для редактирования
        /// </summary>
        public bool Editable { get; set; }

        /// <summary>
        /// Имя свойства
        /// </summary>
        public string PropertyName { get; set; }

        #endregion

        #region Privates


        /// <summary>
        /// скрыли конструктор без параметров 
        /// </summary>
        private SettingsTreeViewBuilder()
        {
    
        }

        #endregion

        /// <summary>
        /// SettingsTreeViewBuilder
        /// </summary>
        public SettingsTreeViewBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            HtmlHelper = helper;
            Editable = isForEdit;
            PropertyName = propertyName;

        }

        /// <summary>
        /// ToHtml
        /// </summary>
        public MvcHtmlString ToHtml()
        {
            var attrDispName = HtmlHelper.ViewData.GetModelAttribute<DisplayNameAttribute>(PropertyName);

            // The property's container must be a UserProfile, or the cast throws; its Type is
            // mapped to a setting level and its Id becomes that level's key.
            var cntxt = (UserProfile) HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName).Container;
            var sModel = new SettingsModel(HtmlHelper.ViewContext.Controller.ControllerContext, !Editable,
                new Dictionary<SettingDefLevel, long> { { SettingsModel.ProfileTypeToSettingDefLevel(cntxt.Type), cntxt.Id } });
            // A new Guid on each call keeps ids distinct when several trees render on one page;
            // the same name is passed to the script so it finds this tree.
            var elementTreeId = "kendoTree_" +  Guid.NewGuid();
            var htmlTree = HtmlHelper.Kendo().TreeView()
                .Name(elementTreeId)
                .Items(sModel.AddItems).AutoBind(false).ExpandAll(true)
                .HtmlAttributes(new Dictionary<string, object>() { { "style", "overflow-x: hidden; padding: 1px;" } });
        // The label's for attribute uses the property name with dots as underscores, the same form
        // MVC uses for generated ids.
        return new MvcHtmlString(string.Format(Cult.Inv(),"<label for=\"{0}\" class=\"pull-left\">{1}</label><br/>", PropertyName.Replace('.', '_'), attrDispName.DisplayName) 
            + htmlTree.ToHtmlString()
            +TreeViewDropDownAutoCloseFix(elementTreeId)
            );
        }

        /// <summary>
        /// Once the document is ready, this replaces the tree widget's focus method with a no-op;
        /// if no widget is found under that id, nothing changes.
        /// </summary>
        private static string TreeViewDropDownAutoCloseFix(string name)
        {
            return @"
    <script type=""text/javascript"">
     $(function() {
        var tree =  $('#"+name+@"').data('kendoTreeView');
        if(tree){
           tree.focus = function(){};
        }
     });
    </script>";

        
        }
    }
}
