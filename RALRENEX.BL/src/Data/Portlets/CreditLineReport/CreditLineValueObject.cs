/*
 * Holds one node of a credit-line report tree, linked to its parent and children, with helpers
 * that walk the tree and a converter to a flat DTO. The two pre-order walks run the action on a
 * node before its children. The leaf walk runs the action only at nodes whose child list is null.
 * ConvertToDto flattens currencies to names and chooses display precision from the report currency
 * first, then the line currency.
 */
using System;
using System.Collections.Generic;

namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
  public class CreditLineValueObject
  {
    /// <summary>
    /// ConvertToDto reads this link, not the ParentId property, to fill the DTO's ParentId.
    /// </summary>
    public CreditLineValueObject Parent { get; set; }

    /// <summary>
    /// Null marks a leaf for ExecuteOnlyForChilds; a node with an empty list is not a leaf there
    /// and gets no action call.
    /// </summary>
    public IList<CreditLineValueObject> Childs { get; set; }

    /// <summary>
    /// обходит начиная с самого верхнего и заходит вглубь рекурсивно
    /// </summary>
    public void ExecuteWithHeadRecursion(Action<CreditLineValueObject> funk)
    {
      // Each recursive call checks again, but the same delegate is passed down, so only the
      // top-level call can throw.
      if (funk == null)
      {
        throw new ArgumentNullException("funk");
      }
      funk(this);
      // A null child list ends the walk at this node after the action has already run on it.
      if (Childs == null)
      {
        return;
      }
      foreach (var creditLineValueObject in Childs)
      {
        creditLineValueObject.ExecuteWithHeadRecursion(funk);
      }
    }

    /// <summary>
    /// The same additional value goes unchanged to every node; when it is omitted, every call gets
    /// default(T).
    /// </summary>
    public void ExecuteWithHeadRecursion<T>(Action<CreditLineValueObject, T> funk, T additional = default(T))
    {
      if (funk == null)
      {
        throw new ArgumentNullException("funk");
      }
      funk(this, additional);
      if (Childs == null)
      {
        return;
      }
      foreach (var creditLineValueObject in Childs)
      {
        creditLineValueObject.ExecuteWithHeadRecursion(funk, additional);
      }
    }

    /// <summary>
    /// выполняет действие только для узлов без дочерних элементов
    /// </summary>
    public void ExecuteOnlyForChilds(Action<CreditLineValueObject> funk)
    {
      if (funk == null)
      {
        throw new ArgumentNullException("funk");
      }
      // Example: a root with child A (Childs null) and child B (Childs empty) calls funk only for
      // A, never for the root or B.
      if (Childs != null)
      {
        foreach (var crLineReportValueObject in Childs)
        {
          crLineReportValueObject.ExecuteOnlyForChilds(funk);
        }
      }
      else
      {
        funk(this);
      }
    }

    public long? Id { get; set; }

    public long? ParentId { get; set; }

    public string Code { get; set; }

    public string Description { get; set; }

    public string Group { get; set; }

    public string SubCategory { get; set; }

    public string TransactionCode { get; set; }

    public string Company { get; set; }

    public string Counterparty { get; set; }

    public string ValidityPeriodFrom { get; set; }

    public string ValidityPeriodTo { get; set; }

    public BRADEREX.GeneralSetup.BL.Currency Currency { get; set; }
    
    public BRADEREX.GeneralSetup.BL.Currency ReportCcy { get; set; }

    public byte? DecimalNumbers { get; set; }

    //По сути:
    //Если ВалютаОтчёта != null, 
    //  тогда ТочностьВывода = ВалютаОтчёта.ТочностьВалюты
    //иначе ТочностьВывода = Валюта.ТочностьВалюты

    public decimal? Authorization { get; set; } // лимит
    public decimal? Use { get; set; }
    public decimal? Available { get; set; }

    public static DiCreditLineDto ConvertToDto(CreditLineValueObject value)
    {
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }
      // A set ReportCcy wins even if its DecimalsNumber is null; only without it is Currency used,
      // and a null Currency gives null.
      byte? decimalNumbers = value.ReportCcy != null ? value.ReportCcy.DecimalsNumber : value.Currency?.DecimalsNumber;
      // The null-precision case ends up as 2 here, so the DTO always has a value.
      var retVal = new DiCreditLineDto
      {
        Id = value.Id,
        ParentId = value.Parent?.Id,
        Code = value.Code,
        Group = value.Group,
        Company = value.Company,
        Counterparty = value.Counterparty,
        Description = value.Description,
        SubCategory = value.SubCategory,
        TransactionCode = value.TransactionCode,
        ValidityPeriodFrom = value.ValidityPeriodFrom,
        ValidityPeriodTo = value.ValidityPeriodTo,
        Currency = value.Currency?.Name,
        ReportCcy = value.ReportCcy?.Name,
        Authorization = value.Authorization,
        Use = value.Use,
        DecimalNumbers = decimalNumbers ?? 2,
        Available = value.Available
      };
      return retVal;
    }
  }
}
