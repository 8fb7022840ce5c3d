/*
 * Lets a controller class declare its task category: the attribute constructor resolves a category
 * instance from the type, usage and order through EntityCategoryHelper, then wraps it with a
 * description and saved-config suffix in a read-only TaskControl.
 */
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Controllers.Tools;
using System;

namespace MiroLin.Web.Controllers
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ControllerTaskCategoryAttribute : Attribute
    {
        /// <summary>
        /// Being private, this constructor cannot be used in an attribute, so every use must pass a
        /// category type.
        /// </summary>
        private ControllerTaskCategoryAttribute() { }

        public ControllerTaskCategoryAttribute(Type category, EntityUsage usage = EntityUsage.None, bool usageExceptMode = false, string description = null, string savedConfigSuffix = "*", byte order = 100)
        {
            // The category instance is created once, when the attribute is constructed, and shared
            // through TaskControl.
            var taskCat = EntityCategoryHelper.GetCategoryInstance(category, usage, usageExceptMode, order);
            TaskControl = new TaskControl(taskCat, description, savedConfigSuffix);
        }

        public TaskControl TaskControl { get; }
    }
}

namespace MiroLin.Web.Controllers.Tools
{
    public class TaskControl
    {
        private TaskControl() { }

        /// <summary>
        /// A null description becomes the empty string; the suffix defaults to "*".
        /// </summary>
        public TaskControl(IEntityCategory category, string description = null, string savedConfigSuffix = "*")
        {
            Category = category;
            Description = description ?? _defDescription;
            // Unlike the description, an explicitly passed null suffix is stored as null.
            SavedConfigSuffix = savedConfigSuffix;
        }

        public IEntityCategory Category { get; }
        public string Description { get; }
        public string SavedConfigSuffix { get; }

        /// <summary>
        /// Static initialization finishes before any instance constructor runs, so the description
        /// fallback is never null.
        /// </summary>
        static readonly string _defDescription = String.Empty;
    }
}
