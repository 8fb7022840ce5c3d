/*
 * View model for editing a CashGridStructure. It inherits the entity's members and declares eleven
 * style groups, each holding a foreground color string, a background color string and a FontStyle.
 * Initialize copies an entity into this instance through the shared ViewModelHelper mapper.
 * MapToModel copies the edited values back into Owner, so Owner must be set to the target entity
 * before MapToModel is called.
 */
using System.Web;
using System.Web.Mvc;
using MiroLin.Web.ViewModels;
using AutoMapper;

using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using BRADEREX.Cash.BL.Setup;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.Web.Models
{
  /// <summary>
  /// The shown entity name comes from the CashPortletStructure resource key in the Cash business
  /// layer's SR class, not from the type name.
  /// </summary>
  [DisplayEntityName("CashPortletStructure", typeof(BRADEREX.Cash.BL.SR))]
  public class CashGridStructureVM : CashGridStructure, IViewModel<CashGridStructure>
  {
    /// <summary>
    /// Every style group reuses the same three resource keys, Color, BackColor and FontStyle, so
    /// the labels alone do not tell groups apart. Only the property prefix does, for example StO,
    /// StC or StA.
    /// </summary>
    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string StOForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string StOBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle StOFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string StCForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string StCBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle StCFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string StAForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string StABackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle StAFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string HeaderForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string HeaderBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle HeaderFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string InitialForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string InitialBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle InitialFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string OperatingForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string OperatingBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle OperatingFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string FinalForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string FinalBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle FinalFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string GroupRowForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string GroupRowBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle GroupRowFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string DataRowForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string DataRowBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle DataRowFStyle { get; set; }

    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string AuthLimitRowForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string AuthLimitRowBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle AuthLimitRowFStyle { get; set; }

    /// <summary>
    /// FinalAvailabilityRow is the last style group. As in every group, its colors are plain
    /// strings that this class does not check for format.
    /// </summary>
    [Display(Name = "Color", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string FinalAvailabilityRowForeColor { get; set; }

    [Display(Name = "BackColor", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual string FinalAvailabilityRowBackColor { get; set; }

    [Display(Name = "FontStyle", ResourceType = typeof(MiroLin.Tech.BL.SR))]
    public virtual FontStyle FinalAvailabilityRowFStyle { get; set; }

		#region IViewModel Members

		/// <summary>
		/// Starts as true, so an instance reports Default unless a caller clears it.
		/// </summary>
		public bool Default { get; set; } = true;

		/// <summary>
		/// Also starts as true.
		/// </summary>
		public bool WithExtenders { get; set; } = true;

		/// <summary>
		/// Stays false unless set, as with any bool auto-property.
		/// </summary>
		public bool UseVMValidationOnModelBind { get; set; }

		/// <summary>
		/// Destination for MapToModel. Nothing in this class assigns it, and the as cast there
		/// turns an entity of another type into a null destination.
		/// </summary>
		public IEntity Owner { get; set; }

		/// <summary>
		/// Maps into this existing object rather than creating a new one. A non-CashGridStructure
		/// argument becomes a null source through the as cast, and Owner is not set here.
		/// </summary>
		public void Initialize(IEntity entity)
		{
			ViewModelHelper.Mapper.Map<CashGridStructure, CashGridStructureVM>(entity as CashGridStructure, this);
		}

		/// <summary>
		/// The reverse of Initialize: it writes this view model's values into the entity held in
		/// Owner.
		/// </summary>
		public void MapToModel()
		{
			ViewModelHelper.Mapper.Map<CashGridStructureVM, CashGridStructure>(this, Owner as CashGridStructure);
		}

		#endregion IViewModel Members
	}
}
