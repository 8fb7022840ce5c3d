/*
 * Carries the outcome of a reconciliation check or update: a pass flag plus an optional message,
 * which the one-argument constructor leaves null.
 */
namespace BRADEREX.Cash.BL.RecEngine
{
    /// <summary>
    /// Represents the result of a reconciliation check.
    /// </summary>
    public class CheckResult
    {
        public CheckResult(bool isPassed)
            : this(isPassed, null)
        {
        }

        public CheckResult(bool isPassed, string message)
        {
            IsPassed = isPassed;
            Message = message;
        }

        public bool IsPassed { get; set; }

        public string Message { get; set; }
    }
}
