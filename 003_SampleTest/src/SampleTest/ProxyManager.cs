using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using LinFu.DynamicProxy;
using ValidationRules;
using System;

namespace SampleTest
{
    /// <summary>
    /// This is the actual proxy class that intercepts all of the property setters. 
    /// Once a property is set, it will trigger all of the rules that are defined in our 
    /// validation set.
    /// </summary>
    public class ProxyManager : IInterceptor, IBrokenRuleConsumer, IDataErrorInfo, INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Keyed by setter name plus rule name: "set_FirstName" and "ValidateIsAlpha" give
        /// "set_FirstNameValidateIsAlpha". There is one entry per property and broken rule.
        /// </summary>
        private readonly Dictionary<string, IBrokenRule> brokenRules = new Dictionary<string, IBrokenRule>();

        /// <summary>
        /// This is the original underlying object that the user instantiated.
        /// </summary>
        private readonly object target;

        /// <summary>
        /// This is the proxied object that contains all of the validation logic.
        /// </summary>
        private readonly object proxy;

        private ProxyManager(object target, IProxy proxy)
        {
            this.target = target;
            this.proxy = proxy;
            // Through its interceptor, the proxy is what keeps this manager alive.
            proxy.Interceptor = this;
        }

        /// <summary>
        /// Creates a proxy around the specified type.
        /// </summary>
        public static T Create<T>() where T : new()
        {
            var underlyingInstance = new T();
            IProxy proxy = typeof(T).CreateProxy(
                new Type[]
                {
                    typeof(IBrokenRuleConsumer),
                    typeof(IDataErrorInfo),
                    typeof(INotifyPropertyChanged),
                    typeof(INotifyPropertyChanging)
                });

            // The instance is not kept here; the constructor attaches it to the proxy.
            new ProxyManager(underlyingInstance, proxy);

            return (T)proxy;
        }

        #region IBrokenRuleConsumer Members

        IEnumerable<IBrokenRule> IBrokenRuleConsumer.BrokenRules
        {
            // A live view over the dictionary. Enumerating it while a setter runs can fail,
            // because the dictionary changes.
            get { return brokenRules.Select(b => b.Value); }
        }

        void IBrokenRuleConsumer.EnforceConstraints()
        {
            EnforceConstraints();
        }

        #endregion

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            // Substring(4) strips "set_", so a line reads "FirstNameValidateIsAlpha Only letters
            // are allowed".
            get { return brokenRules.Count == 0 ? string.Empty : string.Join(Environment.NewLine, brokenRules.Select(b => b.Key.Substring(4) + " " + b.Value.ErrorMessage).ToArray()); }
        }

        string IDataErrorInfo.this[string property]
        {
            get
            {
                // Keys must match exactly, not by prefix, or "Name" would also report the errors
                // of "NameSuffix". With no broken rules this returns an empty string.
                return string.Join(Environment.NewLine, brokenRules.Where(b => b.Key == "set_" + property + b.Value.Name)
                                                                   .Select(c => c.Value.ErrorMessage).ToArray());
            }
        }

        #endregion

        #region IInterceptor Members

        /// <summary>
        /// This method intercepts all of the property setters. As soon as a property is set, all of
        /// the validation rules are checked. If a rule is broken, it will automatically 
        /// be added to the list of broken rules. Otherwise, it will be removed from the broken
        /// rule list if the rule was previously violated and now passes the test.
        /// </summary>
        object IInterceptor.Intercept(InvocationInfo info)
        {
            MethodInfo method = info.TargetMethod;

            // Support our required interfaces. These
            // methods do not require rule validation, so
            // we can speed them up by returning from them 
            // immediately.
            Type methodType = method.DeclaringType;
            // The target does not implement these interfaces, so the proxy's calls to them are
            // answered by this manager and never reach the target or the rules.
            if (methodType == typeof(IBrokenRuleConsumer) ||
                methodType == typeof(IDataErrorInfo) ||
                methodType == typeof(INotifyPropertyChanged) ||
                methodType == typeof(INotifyPropertyChanging))
            {
                switch (method.Name)
                {
                    case "get_BrokenRules":
                        return ((IBrokenRuleConsumer)this).BrokenRules;
                    case "get_Error":
                        return ((IDataErrorInfo)this).Error;
                    case "get_Item":
                        return ((IDataErrorInfo)this)[info.Arguments[0] as string];
                    case "add_PropertyChanged":
                        PropertyChanged += (PropertyChangedEventHandler)info.Arguments[0];
                        return null;
                    case "remove_PropertyChanged":
                        PropertyChanged -= (PropertyChangedEventHandler)info.Arguments[0];
                        return null;
                    case "add_PropertyChanging":
                        PropertyChanging += (PropertyChangingEventHandler)info.Arguments[0];
                        return null;
                    case "remove_PropertyChanging":
                        PropertyChanging -= (PropertyChangingEventHandler)info.Arguments[0];
                        return null;
                    case "EnforceConstraints":
                        EnforceConstraints();
                        return null;
                    default:
                        // Any member of these interfaces not listed above is rejected.
                        throw new InvalidOperationException();
                }
            }

            // The order matters. Changing is raised before the value is stored, and rules run
            // before Changed is raised, so handlers that read IDataErrorInfo see the errors of the
            // new value.
            NotifyPropertyChanging(info);

            // Invoked on the target rather than the proxy, so the call does not come back here.
            // Getters pass through too; they have no rules and raise no events.
            object result = method.Invoke(target, info.Arguments);

            ApplyRules(info, method);

            NotifyPropertyChanged(info);

            return result;
        }

        private void EnforceConstraints()
        {
            // Perform rules on all setter methods
            IEnumerable<PropertyInfo> properties = from p in target.GetType().GetProperties()
                                                   where p.CanRead && p.CanWrite
                                                   select p;

            foreach (PropertyInfo property in properties)
            {
                MethodInfo setMethod = property.GetSetMethod();
                // Each read-write property is checked with its current value, as if it had just
                // been set.
                ApplyRules(new InvocationInfo(proxy, setMethod, null, null, new object[] { property.GetValue(target, null) }), setMethod);
            }
        }

        private void ApplyRules(InvocationInfo info, MethodInfo method)
        {
            // A rule taken out of the rules file is never applied again, so forget what it had broken
            foreach (string ruleNameAndProperty in brokenRules.Where(b => b.Key == method.Name + b.Value.Name).Select(b => b.Key).ToList())
            {
                brokenRules.Remove(ruleNameAndProperty);
            }

            foreach (var pair in RuleManager.ApplyRules(proxy, info))
            {
                string ruleNameAndProperty = method.Name + pair.Value.Name;
                if (pair.Key)
                {
                    // Add the broken rule to our broken rule list
                    brokenRules[ruleNameAndProperty] = pair.Value;
                }
                else
                {
                    // The rule is valid, so remove it from the broken rule list
                    brokenRules.Remove(ruleNameAndProperty);
                }
            }
        }

        private void NotifyPropertyChanged(InvocationInfo info)
        {
            string propertyName = info.TargetMethod.Name;
            if (!propertyName.StartsWith("set_"))
                return;

            // The sender is this manager, not the proxy, and the name has "set_" removed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName.Substring(4)));
        }

        private void NotifyPropertyChanging(InvocationInfo info)
        {
            string propertyName = info.TargetMethod.Name;
            if (!propertyName.StartsWith("set_"))
                return;

            if (PropertyChanging != null)
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName.Substring(4)));
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanging Members

        public event PropertyChangingEventHandler PropertyChanging;

        #endregion
    }
}
