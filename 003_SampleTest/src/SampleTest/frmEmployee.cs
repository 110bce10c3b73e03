/*
 * Binds the form's four text boxes to a proxied Employee and shows its broken rules through the
 * error provider. Every property change raised by the proxy refreshes the errors of all bound
 * controls, and the Validate button first makes the proxy enforce its constraints, then refreshes
 * and lists every error in lblErrors.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ValidationRules;

namespace SampleTest
{
    public partial class frmEmployee : Form
    {
        private readonly Employee employee = ProxyManager.Create<Employee>();

        public frmEmployee()
        {
            InitializeComponent();

            txtFirstName.DataBindings.Add("Text", employee, "FirstName");
            txtLastName.DataBindings.Add("Text", employee, "LastName");
            txtBirthDate.DataBindings.Add("Text", employee, "BirthDate");
            txtYearsOfService.DataBindings.Add("Text", employee, "YearsOfService");

            ((INotifyPropertyChanged)employee).PropertyChanged += employee_PropertyChanged;
        }

        private void employee_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshErrors();
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            ((IBrokenRuleConsumer)employee).EnforceConstraints();
            RefreshErrors();
            lblErrors.Text = ((IDataErrorInfo)employee).Error;
        }

        /// <summary>
        /// Shows beside each bound text box the broken rules of the property it edits.
        /// </summary>
        private void RefreshErrors()
        {
            foreach (Control control in Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    // BindingField is the bound property's name, used as the IDataErrorInfo key;
                    // an empty message clears the icon.
                    errorProvider.SetError(control, ((IDataErrorInfo)employee)[binding.BindingMemberInfo.BindingField]);
                }
            }
        }
    }
}
