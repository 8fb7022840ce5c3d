/*
 * Declares two byte enums for letters, one for how a list is laid out on output and one for
 * whether a selection covers all items or several.
 */
using System.Collections.Generic;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.AccAuthorization.BL.Letters
{
    public enum ListOutputType : byte
    {
        List,
        Rows,
        Table
    }
    public enum SelectionType : byte
    {
        [Display(Name = "All", ResourceType = typeof(SR))]
        All,
        [Display(Name = "Multiple", ResourceType = typeof(SR))]
        Multiple,
    }
}
