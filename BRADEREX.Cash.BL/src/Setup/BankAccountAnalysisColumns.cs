/*
 * Holds string constants naming the bank account analysis columns, so code uses one shared value
 * for each column. Const values are copied into calling code at compile time, so changing one
 * requires that code to be rebuilt.
 */
namespace BRADEREX.Cash.BL.Setup;

public static class BankAccountAnalysisColumns
{
    /// <summary>
    /// Code that compares column names as text sees this value exactly as written.
    /// </summary>
    public const string AL = "AuthorizationLimin";
    public const string CREDIT_INTEREST = "CreditInterest";
    public const string DEBIT_INTEREST = "DebitInterest";
    public const string HOF = "HighestOverdraftFees";
    public const string HOA = "HighestOverdraftAllowance";
    public const string CNUD = "ChargesOfNotUsedFee";
    public const string AMF = "AccountManagementFee";
    public const string COMMISSIONS_SUM = "CommissionsSum";
    public const string REWORKING = "Reworking";
    public const string REWORKING_ANTICIPATION = "ReworkingAnticipation";
    public const string ANTICIPATION = "Anticipation";
    public const string TBAA = "TotalBankAccountAnalysis";
    public const string AOR = "AverageOverdraftRate";
    public const string ACR = "AverageCreditRate";
    public const string AOB = "AverageOfBalances";
    public const string TDA = "TotalDebitAmounts";
    public const string TCA = "TotalCreditAmounts";
}
