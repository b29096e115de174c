namespace QuadeRio
{
    /// <summary>
    /// Stands for the original's hidden string table. Its texts are not decoded here, so every
    /// number gives an empty string.
    /// </summary>
    internal static class StringTable
    {
        public static string Get(int id)
        {
            return string.Empty;
        }
    }
}
