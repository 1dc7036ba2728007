namespace Common
{
    public static class Globals
    {
        /// <summary>
        /// Removes quote, statement and comment marks from a search value and cuts it to maxLength.
        /// </summary>
        public static string RemoveInjection(string value, int maxLength)
        {
            string s = ConvertEx.ToString(value).Trim();
            foreach (string mark in new string[] { "'", ";", "--", "/*", "*/" })
                s = s.Replace(mark, "");
            return s.Length > maxLength ? s.Substring(0, maxLength) : s;
        }
    }
}
