/*
 * Keeps one shared reader whose construction parses command-line arguments into the static
 * CmdParams dictionary. The first GetReader call with non-null args creates it, and every later
 * call returns that same instance.
 */
using System.Collections.Generic;

namespace ZenveNo.Installation.Configuration
{
    public class CmdReader
    {
        public static Dictionary<string, string> CmdParams;
        private static CmdReader _reader;

        public static CmdReader GetReader(string[] args = null)
        {
            if (_reader == null && null != args)
                _reader = new CmdReader(args);

            return _reader;
        }

        private CmdReader(string[] args)
        {
            CmdParams = ZenveNo.Infrastructure.ResourcesUtils.GetCmdAsDictionary(args);
        }
    }
}
