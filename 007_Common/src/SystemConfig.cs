namespace Common
{
    /// <summary>
    /// Settings of the running program that the forms read.
    /// </summary>
    public class SystemConfig
    {
        private static SystemConfig _CurrentConfig = new SystemConfig();

        public static SystemConfig CurrentConfig
        {
            get { return _CurrentConfig; }
            set { _CurrentConfig = value; }
        }

        /// <summary>
        /// True: a double-click on a summary row opens the document for editing; false: it shows
        /// the document read-only.
        /// </summary>
        public bool DoubleClickIntoEditMode { get; set; }
    }
}
