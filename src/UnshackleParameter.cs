namespace UnshackleGUI
{
    /// <summary>
    /// One download option as defined in params.json.
    /// </summary>
    public class UnshackleParameter
    {
        public string Name { get; set; } = "";
        /// <summary>
        /// The command-line flag, e.g. "--quality".
        /// </summary>
        public string Flag { get; set; } = "";
        /// <summary>
        /// "Bool" for a switch; any other type takes a value.
        /// </summary>
        public string Type { get; set; } = "";
        public object? Default { get; set; }
    }
}
