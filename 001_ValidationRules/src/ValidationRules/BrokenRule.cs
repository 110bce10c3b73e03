/*
 * Immutable record of one failed validation rule, pairing the rule's name with its error message.
 */
namespace ValidationRules
{
    public sealed class BrokenRule : IBrokenRule
    {
        private readonly string name;
        private readonly string errorMessage;

        public string Name
        {
            get { return name; }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        /// <summary>
        /// Stores both values exactly as given; null or empty strings are accepted without checks.
        /// </summary>
        public BrokenRule(string name, string errorMessage)
        {
            this.name = name;
            this.errorMessage = errorMessage;
        }
    }
}
