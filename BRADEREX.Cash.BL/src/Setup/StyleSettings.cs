/*
 * StyleSettings is an NHibernate component, so its foreground colour, background colour and font
 * style are stored as columns of the owning entity. The mapping limits both colour columns to 7
 * characters. The validator requires FStyle to be a defined enum value.
 */
using MiroLin.Tech.BL;
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
    public class StyleSettings : Cmp
    {
        [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual string ForeColor { get; set; }
        
        [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual string BackColor { get; set; }
        
        [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual FontStyle FStyle { get; set; }
    }

    public class StyleSettingsNHibMap : NHibernate.Mapping.ByCode.Conformist.ComponentMapping<StyleSettings>
    {
        public StyleSettingsNHibMap()
        {
            Property(x => x.ForeColor, map =>
            {
                // A colour string longer than 7 characters does not fit this column.
                map.Length(7);
            }); 
            
            Property(x => x.BackColor, map =>
            {
                map.Length(7);
            });
        }
    }

    public class StyleSettingsValidator : MiroLin.BL.Validation.ValidationDefEx<StyleSettings>
    {
        public StyleSettingsValidator()
        {
            // This rejects numeric values that are not named members of FontStyle.
            this.Define(x => x.FStyle).Enum();
        }
    }
}
