/*
 * Contract for objects that enforce constraints and expose their broken rules.
 */
using System.Collections.Generic;

namespace ValidationRules
{
    public interface IBrokenRuleConsumer
    {
        IEnumerable<IBrokenRule> BrokenRules { get; }
        void EnforceConstraints();
    }
}
