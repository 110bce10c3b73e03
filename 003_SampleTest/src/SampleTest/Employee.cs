namespace SampleTest
{
    /// <summary>
    /// The employee that frmEmployee edits. Its properties are virtual so that
    /// the proxy made by ProxyManager can intercept their setters.
    /// </summary>
    public class Employee
    {
        public virtual string FirstName { get; set; }

        public virtual string LastName { get; set; }

        public virtual string BirthDate { get; set; }

        /// <summary>
        /// Defaults to 0, which lies inside the shipped 0 to 50 range.
        /// </summary>
        public virtual int YearsOfService { get; set; }
    }
}
