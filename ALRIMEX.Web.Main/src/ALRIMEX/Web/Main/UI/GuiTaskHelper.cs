/*
 * Builds full-text index entries for controller tasks from the container's controller handlers. It
 * skips controllers in the hidden task category and controllers not derived from the
 * read-only-with-extensions or edit controller bases. Each remaining controller gets an
 * Area/Controller/Index id, a name made of its caption in every supported language, and its
 * assembly-qualified type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace ALRIMEX.Web.Main.UI
{
    public static class GuiTaskHelper
    {
        public static List<TaskFTIndexModel> GetTasksToIndex(List<IHandler> controllers)
        {
            if (controllers == null)
                throw new ArgumentNullException("controllers");

            List<TaskFTIndexModel> result = new List<TaskFTIndexModel>();
            foreach (var handler in controllers)
            {
                Type controllerType = handler.ComponentModel.Implementation.UnderlyingSystemType;
                if (ControllersMetadata.GetTaskCategory(controllerType).GetType() == typeof(MiroLin.Web.Modularity.HiddenCategory))
                    continue;

                if (!(controllerType.IsSubclassOfRawGeneric(typeof (BaseReadOnlyWithExtentionsController<,,,,>)) ||
                      controllerType.IsSubclassOfRawGeneric(typeof (BaseEditController<,,,,,>))))
                    continue;

                // The first path part is used as the area and the last as the controller name; for
                // example, Sales and Orders give Sales/Orders/Index, and an empty area gives
                // Orders/Index.
                IList<string> parts = ControllerTools.GetPathParts(handler.ComponentModel.Name);
                string area = parts[0];
                string controllerName = parts.Last();

                var sb = PooledStringBuilder.Get(512);
                foreach (LocalCultureEnum cult in UserCultureLocalizationHelper.SupportedLanguages)
                {
                    var ci = UserCultureLocalizationHelper.GetCultureInfoFromEnum(cult);
                    sb.Append(WebLocalizationHelper.GetControllerCaptionForCult(controllerType, ci));
                    sb.Append(' ');
                }
                // Drops the space after the last caption, so spaces appear only between the
                // languages' captions.
                sb = sb.TrimEnd(' ');

                result.Add(new TaskFTIndexModel
                {
                    Id = string.IsNullOrEmpty(area)
                        ? controllerName + "/Index"
                        : area + "/" + controllerName + "/Index",
                    Name = PooledStringBuilder.GetStringAndRelease(sb),
                    ControllerTypeName = controllerType.AssemblyQualifiedName
                });
            }

            return result;
        }
    }
}
