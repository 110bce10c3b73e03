using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using LinFu.DynamicProxy;
using ValidationRules;
using System.Xml.Linq;

namespace SampleTest
{
    /// <summary>
    /// This class manages the entire list of rules that will be applied to our proxied object.
    /// </summary>
    public class RuleManager
    {
        /// <summary>
        /// Binds one rule to one property of a type. Through IsInstanceOfType, rules on a base type
        /// also apply to derived types and proxies.
        /// </summary>
        private class RuleEntry
        {
            private readonly Type targetType;
            private readonly string propertyName;

            // Typically this won't be a parameter of this class,
            // but in this case, we want this class to be as flexible as possible
            // so that it can potentially work for any arbitrary given proxy.
            private readonly Func<object, object, KeyValuePair<bool, IBrokenRule>> validationMethod;

            public Type TargetType
            {
                get { return targetType; }
            }

            public string PropertyName
            {
                get { return propertyName; }
            }

            public Func<object, object, KeyValuePair<bool, IBrokenRule>> ValidationMethod
            {
                get { return validationMethod; }
            }

            public RuleEntry(Type targetType, string propertyName, Func<object, object, KeyValuePair<bool, IBrokenRule>> validationMethod)
            {
                this.targetType = targetType;
                this.propertyName = propertyName;
                this.validationMethod = validationMethod;
            }
        }

        // ReSharper disable UnusedMember.Local
        // This is a dummy method that I'm only using as an
        // IntelliSense reminder to the developer. 
        [Conditional("DEBUG")]
        private static void ValidateMethodParameters(MethodInfo method)
        {
            bool hasValidParameters = true;
            ParameterInfo[] parameters = method.GetParameters();
            hasValidParameters &= typeof(object).IsAssignableFrom(parameters[0].ParameterType);
            hasValidParameters &= typeof(object).IsAssignableFrom(parameters[1].ParameterType);
            hasValidParameters &= typeof(object[]).IsAssignableFrom(parameters[2].ParameterType);
        }
        // ReSharper restore UnusedMember.Local

        private static readonly List<RuleEntry> rules = new List<RuleEntry>();
        private static readonly ReaderWriterLockSlim rulesLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Static initializers run in textual order. The domain must exist before RegisterRules
        /// uses it.
        /// </summary>
        private static AppDomain ruleDomain = CreateRuleDomain();
        private static readonly bool registerRules = RegisterRules();

        /// <summary>
        /// These two stay without initializers. RegisterRules assigns them from the initializer
        /// above, and an initializer here would run later and overwrite them.
        /// </summary>
        private static string rulesFileName;
        private static DateTime lastWriteTime;

        private static bool RegisterRules()
        {
            // Support "warm" updates
            rulesFileName = ConfigurationManager.AppSettings["ruleDefinition"];
            // The stamp is taken before the file is read, so an edit made during loading still
            // triggers another reload.
            lastWriteTime = File.GetLastWriteTime(rulesFileName);

            // Load the rules from the rules schema
            var document = XElement.Load(rulesFileName);
            var rules = from classes in document.Descendants("Class")
                        from property in classes.Descendants("Property")
                        select new
                        {
                            ClassName = classes.Attribute("name").Value,
                            PropertyName = property.Attribute("name").Value,
                            Rules = from rule in property.Descendants("Rule")
                                    select new
                                    {
                                        // Every Class, Property and Rule needs all its attributes,
                                        // or the load fails. Arguments split on commas: "18,65"
                                        // gives two strings, and "" gives one empty string.
                                        AssemblyName = rule.Attribute("assemblyName").Value,
                                        ClassName = rule.Attribute("class").Value,
                                        MethodName = rule.Attribute("method").Value,
                                        Arguments = rule.Attribute("arguments").Value.Split(',')
                                    }
                        };


            // One instance per assembly and class for each load, shared by every rule that names
            // it.
            var loadedInstances = new Dictionary<string, object>();
            foreach (var rule in rules)
            {
                // Types outside this assembly need an assembly-qualified name, such as
                // "SampleTest.Tests.Person, SampleTest.Tests".
                var targetType = Type.GetType(rule.ClassName);
                foreach (var targetRule in rule.Rules)
                {
                    Func<object, object, KeyValuePair<bool, IBrokenRule>> validationMethod;

                    string instanceKey = targetRule.AssemblyName + "." + targetRule.ClassName;

                    if (!loadedInstances.ContainsKey(instanceKey))
                    {
                        // Created in the rule domain, so unloading that domain on reload drops it.
                        ObjectHandle handle = ruleDomain.CreateInstance(targetRule.AssemblyName, targetRule.ClassName);
                        loadedInstances.Add(instanceKey, handle.Unwrap());
                    }

                    MethodInfo method = loadedInstances[instanceKey].GetType().GetMethod(targetRule.MethodName);
                    // Each lambda captures its own method, instance key and arguments, because
                    // they are declared inside the loop.
                    validationMethod = (instance, value) => (KeyValuePair<bool, IBrokenRule>)method.Invoke(loadedInstances[instanceKey], new object[] { instance, value, targetRule.Arguments });

                    RuleManager.rules.Add(new RuleEntry(targetType, rule.PropertyName, validationMethod));
                }
            }
            return true;
        }

        private static void ReloadRulesIfFileChanged()
        {
            if (File.GetLastWriteTime(rulesFileName) == lastWriteTime)
                return;

            // This is a warm boot; "warm" it up by reloading the rules
            try
            {
                // Two threads may pass the first check together. Only the first to get the lock
                // reloads.
                rulesLock.EnterWriteLock();

                // Check again while we're in a lock
                if (File.GetLastWriteTime(rulesFileName) == lastWriteTime)
                    return;

                // The stamp is updated before reloading, so a file that fails to load is not
                // retried until it is written again.
                lastWriteTime = File.GetLastWriteTime(rulesFileName);
                rules.Clear();
                AppDomain.Unload(ruleDomain);
                ruleDomain = CreateRuleDomain();
                RegisterRules();
            }
            finally
            {
                // Exit only if the lock was entered, so that a failure in EnterWriteLock is not
                // masked.
                if (rulesLock.IsWriteLockHeld)
                    rulesLock.ExitWriteLock();
            }
        }

        private static AppDomain CreateRuleDomain()
        {
            return AppDomain.CreateDomain("ruleDomain");
        }

        /// <summary>
        /// This method applies all of the rules for the specific method. If a rule is broken,
        /// it will return a KeyValuePair containing a boolean value of false.
        /// </summary>
        public static IEnumerable<KeyValuePair<bool, IBrokenRule>> ApplyRules(object instance, InvocationInfo info)
        {           
            // This is a cold boot; allow the system to update its rules if there's a need to
            ReloadRulesIfFileChanged();

            // Nothing here, including the reload, runs until the caller starts enumerating.
            List<KeyValuePair<bool, IBrokenRule>> results;
            try
            {
                // The reload above must stay outside this read lock. ReaderWriterLockSlim by
                // default refuses a write lock to a thread that holds a read lock.
                rulesLock.EnterReadLock();
                MethodInfo method = info.TargetMethod;

                // We only care about setter methods here
                if (!method.Name.StartsWith("set_"))
                    yield break;

                // Retrieve any rules specified for the targeted instance
                var targets = from rule in rules
                              where rule.TargetType.IsInstanceOfType(instance)
                                    && rule.PropertyName == method.Name.Substring(4)
                              select rule;

                // The results are built under the read lock, so a reload cannot clear the list
                // mid-run. They are yielded after the lock is released.
                results = (from rule in targets select rule.ValidationMethod(instance, info.Arguments[0])).ToList();
            }
            finally
            {
                rulesLock.ExitReadLock();
            }

            // Return them in a streaming fashion
            foreach (KeyValuePair<bool, IBrokenRule> result in results)
                yield return result;
        }
    }
}
