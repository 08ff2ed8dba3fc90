using System;

namespace StandardUtilities
{
    /// <summary>
    /// Members use the implicit values 0, 1 and 2 in rising severity. Inserting or reordering
    /// members changes stored and compared values.
    /// </summary>
    public enum AuditSeverity
    {
        /// <summary>
        /// Blue - simple notification that a user performed a routine action. Examples include printing of a report, resending of an order, or opening a reservation window.
        /// </summary>
        Routine,
        /// <summary>
        /// Yellow similar to Blue but indicates the action is more important, and also includes Void and Discount events. It does not, however, include the People Transaction Reports which are sensitive because they are used to disclose pilferage.
        /// </summary>
        Caution,
        /// <summary>
        /// Red indicates the action or report is used to discover or disclose pilferage. Employees will have administration audit tag, it will be a red audit tag and all administration tab pages will be displayed for the employee in the Avatar Clerk
        /// </summary>
        Risky
    }
}
