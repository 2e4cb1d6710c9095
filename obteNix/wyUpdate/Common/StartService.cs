namespace wyUpdate.Common
{
    /// <summary>
    /// This class stores the Name of a service and its Arguments.  Nothing more.
    /// </summary>
    public class StartService
    {
        public string Name;
        public string[] Arguments;

        /// <summary>
        /// Only Name is set here; Arguments stays null until assigned.
        /// </summary>
        public StartService(string name)
        {
            Name = name;
        }
    }
}
