/*
 * Checks that a value is a string of letters only, returning a pair whose key is true when the
 * rule is broken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using ValidationRules;

namespace SampleRules {
  [Serializable]
  public class StringValidator {
    public KeyValuePair<bool, IBrokenRule> ValidateIsAlpha(object instance, object value, object[] arguments) {
      string s = value as string;
      var brokenRule = new BrokenRule("ValidateIsAlpha","Only letters are allowed");
      // Null and non-string values fail; an empty string passes because Any finds no character to
      // test.
      if (s == null || s.Any(c => !char.IsLetter(c))) {
        return new KeyValuePair<bool, IBrokenRule>(true, brokenRule);
      }
      else {
        // The rule comes back even on success, so callers must check the key.
        return new KeyValuePair<bool, IBrokenRule>(false, brokenRule);
      }
    }
  }
}
