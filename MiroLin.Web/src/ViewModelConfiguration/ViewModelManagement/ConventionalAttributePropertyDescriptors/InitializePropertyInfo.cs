/*
 * Holds a description of one property to initialize: a target path, source id and text paths, an
 * optional priority, a type-mismatch flag and nested dependent entries.
 */
using MiroLin.BL;
using System.Collections.Generic;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public class InitializePropertyInfo
    {
        public bool? HighPriority { get; set; }

        public bool MismatchingTypes { get; set; }

        public IList<InitializePropertyInfo> DependentInitProps { get; set; }

        public PropertyPathInfo TargetProperty { get; set; }

        public PropertyPathInfo SourceIdProperty { get; set; }

        public PropertyPathInfo SourceTextProperty { get; set; }
    }
}
