/*
 * Declares two enums: ManRecMode, numbered from zero, and byte-backed RecCreationGroupingType.
 */
namespace BRADEREX.Cash.BL.RecEngine;
public enum ManRecMode
{
    Regular = 0,
    Breakdown,
    Keep,
    Creation,
    RecByReplace
}

public enum RecCreationGroupingType : byte
{
    Exact,
    GroupingCopy,
    GroupingCopyBTC
}
