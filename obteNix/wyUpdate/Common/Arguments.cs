/*
 * Parses command-line switches into a name-to-value lookup keyed case-insensitively by
 * StringDictionary. Both constructors pass a token array to Extract. Extract treats tokens
 * starting with "/", "-" or "--" as names and gives a following bare token to the last name seen.
 * The indexer returns null for a name that never appeared and an empty string for a switch with no
 * value.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace wyUpdate.Common
{
    public sealed class Arguments
    {
        // Variables
        private StringDictionary Parameters;
        
        // Constructor
        public Arguments(string Args)
        {
            // Quoted runs stay a single token; the first token is skipped, so the array holds
            // matches.Count - 1 entries.
            const string pattern = "(['\"][^\"]+['\"])\\s*|([^\\s]+)\\s*";

            var regex = new Regex(pattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

            MatchCollection matches = regex.Matches(Args);

            var arguments = new string[matches.Count - 1];

            for (int i = 1; i < matches.Count; i++)
            {
                arguments[i - 1] = matches[i].Value.Trim();
            }

            Extract(arguments);
        }

        public Arguments(string[] Args)
        {
            // Extract commandline arguments
            Extract(Args);
        }

        #region Extraction of named arguments

        private void Extract(string[] Args)
        {
            Parameters = new StringDictionary();

            // Example: "-vs=1.0" gives name vs and value 1.0, "/bu" gives name bu with an empty
            // value, and "--x:y" gives x and y.
            var spliter = new Regex(@"^([/-]|--){1}(?<name>\w+)([:=])?(?<value>.+)?$",
                RegexOptions.Compiled | RegexOptions.IgnoreCase);

            var remover = new[] { '\"', '\'' };

            string name = null;

            foreach (string arg in Args)
            {
                Match part = spliter.Match(arg);

                if (!part.Success)
                {
                    // An unnamed parameter becomes the value of the previous named parameter
                    if (name != null)
                        Parameters[name] = arg.Trim(remover);

                    continue;
                }

                // Found a named parameter.
                name = part.Groups["name"].Value;
                // StringDictionary.Add throws if the same name, in any letter case, already
                // appeared.
                Parameters.Add(name, part.Groups["value"].Value.Trim(remover));
            }
        }

        #endregion

        // Retrieve a parameter value if it exists 
        public string this[string Param]
        {
            get { return (Parameters[Param]); }
        }
    }
}
