/*
 * Exercises employee validation end to end: two tests drive frmEmployee through its bound text
 * boxes and Validate button, and three read broken rules from a ProxyManager proxy through
 * IDataErrorInfo. Two tests rewrite Rules.xml in the working directory and restore the saved text
 * in a finally block, so later tests again see the shipped rules.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// RuleManager is static and one test rewrites its rules file
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SampleTest.Tests
{
    /// <summary>
    /// The jobs of frmEmployee, run through the proxy and the shipped Rules.xml.
    /// </summary>
    public class EmployeeTests
    {
        [Fact]
        public void TypingBob1ShowsOnlyLettersBesideFirstNameAndBobClearsIt()
        {
            using (var form = new frmEmployee())
            {
                // Showing the form gives the controls a binding context, so the bindings added in
                // the constructor become active.
                form.Show();
                var txtFirstName = (TextBox)form.Controls["txtFirstName"];
                // The designer declares errorProvider private, so reflection is the only way to
                // read the messages it holds.
                var errorProvider = (ErrorProvider)typeof(frmEmployee)
                    .GetField("errorProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                txtFirstName.Text = "Bob1";
                // WriteValue pushes the text into the proxy at once instead of waiting for focus
                // to leave the box; the setter's change notice makes the form refresh its errors.
                txtFirstName.DataBindings[0].WriteValue();
                Assert.Equal("Only letters are allowed", errorProvider.GetError(txtFirstName));

                txtFirstName.Text = "Bob";
                txtFirstName.DataBindings[0].WriteValue();
                Assert.Equal(string.Empty, errorProvider.GetError(txtFirstName));
            }
        }

        [Fact]
        public void ValidateOnANewFormListsTheBlankNames()
        {
            using (var form = new frmEmployee())
            {
                form.Show();
                ((Button)form.Controls["btnValidate"]).PerformClick();

                // Each line joins the property name, the rule method and the message, and the
                // blank BirthDate and YearsOfService of a new form add no line.
                Assert.Equal("FirstNameValidateIsNotBlank Value cannot be blank" + Environment.NewLine +
                             "LastNameValidateIsNotBlank Value cannot be blank", form.Controls["lblErrors"].Text);
            }
        }

        [Fact]
        public void OutOfRangeValuesShowTheirRange()
        {
            Employee employee = ProxyManager.Create<Employee>();

            // 60 is above the upper bound of 50, and "A" has one character, below the minimum of
            // 2.
            employee.YearsOfService = 60;
            employee.LastName = "A";

            Assert.Equal("Value must be between 0 and 50", ((IDataErrorInfo)employee)["YearsOfService"]);
            Assert.Equal("Value must have between 2 and 30 characters", ((IDataErrorInfo)employee)["LastName"]);
        }

        [Fact]
        public void AnEditedRulesFileIsFollowedWithoutRestart()
        {
            Employee employee = ProxyManager.Create<Employee>();
            employee.FirstName = "Bob1";
            Assert.Equal("Only letters are allowed", ((IDataErrorInfo)employee)["FirstName"]);

            string rules = File.ReadAllText("Rules.xml");
            try
            {
                File.WriteAllText("Rules.xml", rules.Replace("method=\"ValidateIsAlpha\"", "method=\"ValidateIsNotBlank\""));

                // The property is set again so its rules are checked against the edited file.
                employee.FirstName = "Bob1";
                Assert.Equal(string.Empty, ((IDataErrorInfo)employee)["FirstName"]);
            }
            finally
            {
                File.WriteAllText("Rules.xml", rules);
            }

            // After the file is restored, the same value breaks the letters-only rule again.
            employee.FirstName = "Bob1";
            Assert.Equal("Only letters are allowed", ((IDataErrorInfo)employee)["FirstName"]);
        }

        [Fact]
        public void APropertyWhoseNameStartsAnothersKeepsItsBrokenRulesApart()
        {
            string rules = File.ReadAllText("Rules.xml");
            try
            {
                const string isAlpha = "<Rule assemblyName=\"SampleRules\" class=\"SampleRules.Validator\" method=\"ValidateIsAlpha\" arguments=\"\" />";
                // An assembly-qualified Person class is added before the closing tag, with the
                // same letters-only rule on both properties.
                File.WriteAllText("Rules.xml", rules.Replace("</Rules>",
                    "<Class name=\"SampleTest.Tests.Person, SampleTest.Tests\"><Property name=\"Name\">" + isAlpha +
                    "</Property><Property name=\"NameSuffix\">" + isAlpha + "</Property></Class></Rules>"));

                Person person = ProxyManager.Create<Person>();
                person.NameSuffix = "Jr1";
                person.Name = "Bob";

                // Name is a prefix of NameSuffix, so this checks that a broken rule on NameSuffix
                // is not also reported under Name.
                Assert.Equal("Only letters are allowed", ((IDataErrorInfo)person)["NameSuffix"]);
                Assert.Equal(string.Empty, ((IDataErrorInfo)person)["Name"]);
            }
            finally
            {
                File.WriteAllText("Rules.xml", rules);
            }
        }
    }

    /// <summary>
    /// The virtual properties let the proxy intercept their setters; only the rules added in the
    /// test above apply to it.
    /// </summary>
    public class Person
    {
        public virtual string Name { get; set; }
        public virtual string NameSuffix { get; set; }
    }
}
