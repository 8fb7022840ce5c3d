/*
 * Attaches tooltip help text to a property. The HelpTextAttribute constructor uses the default
 * tooltip markup when no template is given and turns the floating option into a CSS class. Process
 * stores the attribute under "HelpText". ModifyByPropertyHint then combines a property hint with
 * Text, at most once per attribute instance, as SettingOption directs.
 */
using System;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class HelpTextAttribute : Attribute ,IMetadataAttribute
    {
        public const string KEY = "HelpText";

        /// <summary>
        /// Markup for the tooltip's outer box, its arrow and an empty inner element.
        /// </summary>
        public const string DEF_TOOLTIP_TEMPLATE =
            "<div class=\"tooltip\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>";

        public const string BIG_TOOLTIP_TEMPLATE =
            "<div class=\"tooltip bigger\" role=\"tooltip\"><div class=\"arrow\"></div><div class=\"tooltip-inner\"></div></div>";

        public string Text { get; private set; }
        public bool IsHtml { get; }
        public string Template { get; set; }
        public string Placement { get; set; }
        public string FloatingClass { get; set; }

        public SettingOption SettingOption { get; set; }

        private bool IsWithPropHint { get; set; }

        public HelpTextAttribute(string text, bool isHtml, string template, string placement, TooltipFloating floating, SettingOption settingOption)
        {
            Text = text;
            IsHtml = isHtml;
            // The template falls back to DEF_TOOLTIP_TEMPLATE when IsNullOrEmpty reports true.
            // SetHelpText passes null by default, so the fallback is the usual case.
            Template = template.IsNullOrEmpty()
                ? DEF_TOOLTIP_TEMPLATE
                : template;
            Placement = placement;
            // Only None, Left and Right are handled. Any other value leaves FloatingClass null
            // rather than empty.
            switch (floating)
            {
                case TooltipFloating.None:
                    FloatingClass = string.Empty;
                    break;
                case TooltipFloating.Left:
                    FloatingClass = "pull-left";
                    break;
                case TooltipFloating.Right:
                    FloatingClass = "pull-right";
                    break;
            }
            SettingOption = settingOption;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            metadata.AdditionalValues.Add(KEY, this);
        }

        /// <summary>
        /// For example, with Text "B" and hint "A", Append gives "AB" and Prepend gives "BA". Any
        /// other option leaves Text unchanged but still sets the flag.
        /// </summary>
        public void ModifyByPropertyHint(string propHint)
        {
            // After the first call, later calls return here, so the hint is never added twice.
            if (IsWithPropHint)
                return;

            switch (SettingOption)
            {
                case SettingOption.Append:
                    Text = propHint + Text;
                    break;
                case SettingOption.Prepend:
                    Text = Text + propHint;
                    break;
            }

            IsWithPropHint = true;
        }
    }

    public static class HelpTextPropertyDescriptor
    {
        /// <summary>
        /// By default the text is plain, uses the default template and is placed "top", with no
        /// floating class and SettingOption.Replace.
        /// </summary>
        public static PropertyMetadataDescriptor SetHelpText(this PropertyMetadataDescriptor propertyDescriptor, string text,
            bool isHtml = false, string template = null, string placement = "top", TooltipFloating floating = TooltipFloating.None, SettingOption settingOption = SettingOption.Replace)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            return propertyDescriptor.AddAttribute(new HelpTextAttribute(text, isHtml, template, placement, floating, settingOption));
        }
    }
}
