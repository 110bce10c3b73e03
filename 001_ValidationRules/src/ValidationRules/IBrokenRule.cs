/*
 * Read-only contract exposing a broken rule's name and error message.
 */
namespace ValidationRules
{
    public interface IBrokenRule
    {
        string Name { get; }
        string ErrorMessage { get; }
    }
}
