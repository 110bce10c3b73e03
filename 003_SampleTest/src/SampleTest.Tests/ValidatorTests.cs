/*
 * Checks single branches of the Validator and StringValidator rules by calling each with a null
 * first argument and string arguments, then comparing the Key of the returned pair with whether
 * the value should count as broken.
 */
using SampleRules;
using Xunit;

namespace SampleTest.Tests
{
    /// <summary>
    /// The branches of the rules in SampleRules that the shipped rules file rests on.
    /// </summary>
    public class ValidatorTests
    {
        private static readonly object[] AgeRange = { "18", "65" };

        /// <summary>
        /// A date that makes the age too old and a string that is not a date both count as broken,
        /// while null is left unbroken.
        /// </summary>
        [Theory]
        [InlineData("1990-05-01", false)]
        [InlineData("1900-01-01", true)]
        [InlineData("abc", true)]
        [InlineData(null, false)]
        public void ValidateAgeIsBetween(string birthDate, bool broken)
        {
            Assert.Equal(broken, new Validator().ValidateAgeIsBetween(null, birthDate, AgeRange).Key);
        }

        [Theory]
        [InlineData("abc", true)]
        [InlineData(50, false)]
        [InlineData(-1, true)]
        public void ValidateIntegralNumberIsBetween(object value, bool broken)
        {
            // The upper bound is inclusive, so 50 passes, and a value that is not an integer is
            // broken.
            Assert.Equal(broken, new Validator().ValidateIntegralNumberIsBetween(null, value, new object[] { "0", "50" }).Key);
        }

        [Fact]
        public void BlankValuesAreLeftToValidateIsNotBlank()
        {
            var validator = new Validator();

            Assert.False(validator.ValidateIsAlpha(null, null, new object[] { "" }).Key);
            Assert.False(validator.ValidateStringLengthIsBetween(null, string.Empty, new object[] { "2", "30" }).Key);
            Assert.True(validator.ValidateIsNotBlank(null, string.Empty, new object[] { "" }).Key);
        }

        [Theory]
        [InlineData("Bob", false)]
        [InlineData("Bob1", true)]
        [InlineData(null, true)]
        public void StringValidatorValidateIsAlpha(string value, bool broken)
        {
            // Unlike Validator.ValidateIsAlpha, this version counts null as broken.
            Assert.Equal(broken, new StringValidator().ValidateIsAlpha(null, value, new object[] { "" }).Key);
        }
    }
}
