namespace ResourceStrings
{
    /// <summary>
    /// Stand-in for the program's hidden strings: it decodes nothing and returns a stable token for
    /// each id, the id itself, so Decode(216) gives "216".
    /// </summary>
    public static class StringDecoder
    {
        public static string Decode(int id)
        {
            return id.ToString();
        }
    }
}
