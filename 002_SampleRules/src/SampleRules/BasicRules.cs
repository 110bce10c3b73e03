/*
 * Validator groups validation rules that share one signature (instance, value, arguments) and each
 * return a pair whose Key is true when the rule is broken. Every call returns a BrokenRule
 * carrying the rule name and message, even when the value passes. The range rules read the lower
 * and upper bounds from the first two arguments through GetMinMaxValue. ValidateAgeIsBetween turns
 * a date string into whole years and hands that number to ValidateIntegralNumberIsBetween for the
 * range test.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SampleRules
{
    [Serializable]
    public class Validator
    {
        /// <summary>
        /// Checks that a string value contains only letters.
        /// </summary>
        public KeyValuePair<bool, ValidationRules.IBrokenRule> ValidateIsAlpha(
            object instance, object value, object[] arguments)
        {
            ValidationRules.BrokenRule rule = new ValidationRules.BrokenRule(
                "ValidateIsAlpha", "Only letters are allowed");

            // A non-string value or an empty string passes, since Any finds no offending
            // character. For example, "abc1" is broken because '1' fails Char.IsLetter.
            if (value is string && ((string)value).Any((char c) => { return !Char.IsLetter(c); }))
            {
                return new KeyValuePair<bool, ValidationRules.IBrokenRule>(true, rule);
            }
            return new KeyValuePair<bool, ValidationRules.IBrokenRule>(false, rule);
        }

        public KeyValuePair<bool, ValidationRules.IBrokenRule> ValidateIsNotBlank(
            object instance, object value, object[] arguments)
        {
            string valueAsString = value as string;
            ValidationRules.BrokenRule rule = new ValidationRules.BrokenRule(
                "ValidateIsNotBlank", "Value cannot be blank");

            // A non-string value also lands here, because the as cast yields null. A
            // whitespace-only string such as "  " is not counted as blank.
            if (valueAsString == null || valueAsString == String.Empty)
            {
                return new KeyValuePair<bool, ValidationRules.IBrokenRule>(true, rule);
            }
            return new KeyValuePair<bool, ValidationRules.IBrokenRule>(false, rule);
        }

        public KeyValuePair<bool, ValidationRules.IBrokenRule> ValidateIntegralNumberIsBetween(
            object instance, object value, object[] arguments)
        {
            double dbValue;
            double dbMin;
            double dbMax;

            GetMinMaxValue(arguments, out dbMin, out dbMax);

            ValidationRules.BrokenRule rule = new ValidationRules.BrokenRule(
                "ValidateIntegralNumberIsBetween", string.Format("Value must be between {0} and {1}", dbMin, dbMax));

            // The value's ToString output is trimmed and then parsed. Both bounds are inclusive,
            // so with arguments "1" and "10" the value 10 passes, while 10.5 or "abc" is broken.
            if (!Double.TryParse(value.ToString().Trim(), out dbValue) || dbValue < dbMin || dbValue > dbMax)
            {
                return new KeyValuePair<bool, ValidationRules.IBrokenRule>(true, rule);
            }

            return new KeyValuePair<bool, ValidationRules.IBrokenRule>(false, rule);
        }

        /// <summary>
        /// Both bounds are expected as strings in arguments[0] and arguments[1]. If a bound fails
        /// to parse, TryParse leaves it at 0.
        /// </summary>
        private static void GetMinMaxValue(object[] arguments, out double dbMin, out double dbMax)
        {
            Double.TryParse((arguments[0] as string).Trim(), out dbMin);
            Double.TryParse((arguments[1] as string).Trim(), out dbMax);
        }

        public KeyValuePair<bool, ValidationRules.IBrokenRule> ValidateStringLengthIsBetween(object instance, object value, object[] arguments)
        {
            double minLength;
            double maxLength;

            GetMinMaxValue(arguments, out minLength, out maxLength);

            ValidationRules.BrokenRule rule = new ValidationRules.BrokenRule(
                "ValidateStringLengthIsBetween", string.Format("Value must have between {0} and {1} characters", minLength, maxLength));

            string valueAsString = value as string;

            // A null or empty value skips the length test, so blankness is left to
            // ValidateIsNotBlank. With bounds "1" and "3", "abcd" is broken, and "abc" passes.
            if (valueAsString != null && valueAsString != String.Empty)
            {
                if (valueAsString.Length < minLength || valueAsString.Length > maxLength)
                {
                    return new KeyValuePair<bool, ValidationRules.IBrokenRule>(true, rule);
                }
            }

            return new KeyValuePair<bool, ValidationRules.IBrokenRule>(false, rule);
        }

        public KeyValuePair<bool, ValidationRules.IBrokenRule> ValidateAgeIsBetween(object instance, object value, object[] arguments)
        {
            double min, max;

            GetMinMaxValue(arguments, out min, out max);

            ValidationRules.BrokenRule rule = new ValidationRules.BrokenRule(
                "ValidateAgeIsBetween", string.Format("Age must be between {0} and {1}", min, max));

            if (value == null)
            {
                return new KeyValuePair<bool, ValidationRules.IBrokenRule>(false, rule);
            }

            DateTime dateValue;
            DateTime.TryParse(value as string, out dateValue);

            // The age starts as the difference in years. It drops by one if this year's birthday
            // has not come yet, so someone born in June and checked in March ten calendar years
            // later gets 9.
            int age = DateTime.Today.Year - dateValue.Year;
            if (age > 0 && DateTime.Today < dateValue.Date.AddYears(age))
            {
                age--;
            }

            // The age is checked against the same arguments, but only the Key is used, so the
            // caller gets the age message instead.
            if (ValidateIntegralNumberIsBetween(instance, age, arguments).Key)
            {
                return new KeyValuePair<bool, ValidationRules.IBrokenRule>(true, rule);
            }

            return new KeyValuePair<bool, ValidationRules.IBrokenRule>(false, rule);
        }

    }

}
