/*
 * Holds one node of a tree of outstanding values, linked upward through Parent and downward
 * through Childs, with helpers to walk the tree and an explicit conversion to a flat
 * DiOutstandingDto. The two head-recursion methods visit a node before its children, depth first,
 * and the third helper calls the action only on nodes whose Childs is null. The conversion
 * replaces object links with values: the parent becomes ParentId, and each currency becomes its
 * entity Id string. The number of decimals is taken from the report currency, or otherwise from
 * the transaction currency.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    /// <summary>
    /// Объект трансформации
    /// </summary>
    public class DiOutstandingValueObject
    {
        /// <summary>
        /// Only this node's Id survives the DTO conversion, as ParentId; a null parent gives a null
        /// ParentId.
        /// </summary>
        public DiOutstandingValueObject Parent;
        
        /// <summary>
        /// A null list marks a leaf where the traversals stop. An empty list means no children are
        /// visited, and for ExecuteOnlyForChilds the node itself is not handled either.
        /// </summary>
        public IList<DiOutstandingValueObject> Childs;

        public long? Id;

        /// <summary>
        /// When this is null, the DTO takes TrxNumber as its name.
        /// </summary>
        public string Name;

        public string CompanyCode;

        public string ConterPartyCode;

        public string IntermediaryCode;

        public string PortfolioCode;

        public string FolderCode;

        public DITransactionCategory Category;

        public DITransactionSubCategory SubCategory;

        public string Code;

        public string TrxNumber;

        public string StartDate;

        public string FinalDate;

        public decimal? RatePerc;

        public decimal? InterestToPay;

        public decimal? Interest;

        public decimal? OutstandingAt;

        /// <summary>
        /// Supplies the DTO's decimals only when ReportCcy is null.
        /// </summary>
        public Currency TrxCurrency;

        public decimal AmountPerc;

        public Currency ReportCcy;

        public decimal? TrnAmount;

        public decimal? AverageRate;

        public RateType RateType;

        public TrnPeriodicity Periodicity;

        /// <summary>
        /// Обрабатывает через выполнение предиката начиная от head to childs,
        /// </summary>
        public void ExecuteWithHeadRecursion(Action<DiOutstandingValueObject> funk)
        {
            // The check runs at the entry node before any call, so a null action throws without
            // visiting any node.
            if (funk == null)
            {
                throw new ArgumentNullException(nameof(funk));
            }

            // Pre-order traversal: the node is handled before its children, so an action may rely
            // on the parent already being processed. For root A with children B and C, where B has
            // child D, the order is A, B, D, C.
            funk.Invoke(this);

            if (Childs == null)
            {
                return;
            }

            foreach (var child in Childs)
            {
                child.ExecuteWithHeadRecursion(funk);
            }
        }

        /// <summary>
        /// Обрабатывает через выполнение предиката начиная от head to childs,
        /// </summary>
        public void ExecuteWithHeadRecursion<T>
            (Action<DiOutstandingValueObject, T> funk, T additional = default(T))
        {
            if (funk == null)
            {
                throw new ArgumentNullException(nameof(funk));
            }

            // The caller's value is passed unchanged to every node, so results can only be
            // gathered across nodes through a reference type whose contents the action changes.
            funk.Invoke(this, additional);

            if (Childs == null)
            {
                return;
            }

            foreach (var child in Childs)
            {
                child.ExecuteWithHeadRecursion(funk, additional);
            }
        }

        /// <summary>
        /// Обрабатывает через выполнение предиката только детей
        /// </summary>
        public void ExecuteOnlyForChilds(Action<DiOutstandingValueObject> funk)
        {
            if (funk == null)
            {
                throw new ArgumentNullException(nameof(funk));
            }

            // Inner nodes are passed through and only nodes with null Childs receive the action.
            // If the starting node itself has null Childs, it is the only one handled.
            if (Childs != null)
            {
                foreach (var child in Childs)
                {
                    child.ExecuteOnlyForChilds(funk);
                }
            }
            else
            {
                funk.Invoke(this);
            }
        }

        public static explicit operator DiOutstandingDto(DiOutstandingValueObject value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Decimals come from the report currency when it is set, otherwise from the
            // transaction currency. They default to 2 when neither gives a value, for example when
            // ReportCcy and TrxCurrency are both null.
            var decimalNumber = value.ReportCcy == null ? 
                value.TrxCurrency?.DecimalsNumber : 
                value.ReportCcy.DecimalsNumber;

            // Currencies are cast to Entity<string> to take their Id, so a null currency gives a
            // null string, and RateType is written as its enum name through ToString.
            return new DiOutstandingDto
            {
                Id = value.Id,
                ParentId = value.Parent?.Id,
                Name = value.Name ?? value.TrxNumber,
                CompanyCode = value.CompanyCode,
                ConterPartyCode = value.ConterPartyCode,
                IntermediaryCode = value.IntermediaryCode,
                PortfolioCode = value.PortfolioCode,
                FolderCode = value.FolderCode,
                Code = value.Code,
                TrxNumber = value.TrxNumber,
                StartDate = value.StartDate,
                FinalDate = value.FinalDate,
                RatePerc = value.RatePerc,
                InterestToPay = value.InterestToPay,
                OutstandingAt = value.OutstandingAt,
                TrxCurrency = ((Entity<string>)value.TrxCurrency)?.Id,
                AmountPerc = value.AmountPerc,
                ReportCcy = ((Entity<string>)value.ReportCcy)?.Id,
                TrnAmount = value.TrnAmount,
                AverageRate = value.AverageRate,
                DecimalNumbers = decimalNumber ?? 2,
                RateType = value.RateType.ToString()
            };
        }
    }

    /// <summary>
    /// Flat output form of a tree node: ParentId replaces the parent reference and there is no
    /// child list, so the tree has to be rebuilt from Id and ParentId. Currencies are held as Id
    /// strings.
    /// </summary>
    public class DiOutstandingDto
    {
        public long? Id { get; set; }

        public long? ParentId { get; set; }

        public string Name { get; set; }

        public string CompanyCode { get; set; }

        public string ConterPartyCode { get; set; }

        public string IntermediaryCode { get; set; }

        public string PortfolioCode { get; set; }

        public string FolderCode { get; set; }

        public string Code { get; set; }

        public string TrxNumber { get; set; }

        public string StartDate { get; set; }

        public string FinalDate { get; set; }

        public decimal? RatePerc { get; set; }

        public decimal? InterestToPay { get; set; }

        public decimal? OutstandingAt { get; set; }

        public string TrxCurrency { get; set; }

        public decimal AmountPerc { get; set; }

        public string ReportCcy { get; set; }

        public decimal? TrnAmount { get; set; }

        public decimal? AverageRate { get; set; }

        /// <summary>
        /// Filled by the conversion from the report or transaction currency, or 2 when neither
        /// gives a value.
        /// </summary>
        public byte DecimalNumbers { get; set; }

        public string RateType { get; set; }
    }
}
