namespace Shared.Classes.ProductAgents.resources.Extensions
{
    /// <summary>
    /// Stand-in for the program's hidden strings: it decodes nothing and gives its argument back as
    /// the token, so GetString("vy7Z59bN") gives "vy7Z59bN".
    /// </summary>
    public static class StringEx
    {
        public static string GetString(string encoded)
        {
            return encoded;
        }
    }
}
