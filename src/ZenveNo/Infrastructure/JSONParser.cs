using System.Collections.Generic;
using System.Text;

namespace ZenveNo.Infrastructure
{
    public static class JSONParser
    {
        /// <summary>
        /// Escapes a string for use inside a JSON string literal (no surrounding quotes).
        /// </summary>
        public static string Escape(string value)
        {
            var sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the dictionary as one JSON object. Values are already escaped and are not escaped
        /// again: each is written as a string, except a value that is itself a JSON object (starts
        /// with {" and ends with }, which an escaped value never does), which is nested as it is.
        /// </summary>
        public static string DictionaryToJson(Dictionary<string, string> dict)
        {
            var sb = new StringBuilder("{");
            foreach (var pair in dict)
            {
                if (sb.Length > 1)
                {
                    sb.Append(',');
                }
                sb.Append('"').Append(Escape(pair.Key)).Append("\":");
                string value = pair.Value ?? "";
                if (value.StartsWith("{\"") && value.EndsWith("}"))
                {
                    sb.Append(value);
                }
                else
                {
                    sb.Append('"').Append(value).Append('"');
                }
            }
            return sb.Append('}').ToString();
        }
    }
}
