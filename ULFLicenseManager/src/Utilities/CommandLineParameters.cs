using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Drarivan.ULF.LicenseManager.Utilities
{
    public class CommandLineParameters
    {
        private Dictionary<string, string> parameterDictionary;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of CommandLineParameters with no values set.
        /// </summary>
        public CommandLineParameters()
        {
            parameterDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// Initializes a new instance of CommandLineParameters and populates its values
        /// using the arguments supplied.
        /// </summary>
        /// <param name="arguments"></param>
        public CommandLineParameters(string[] arguments)
        {
            parameterDictionary = new Dictionary<string, string>();

            // The limit of 3 keeps only the first "=" or ":" as a separator, so "-cfg=C:\a" splits
            // into "", "cfg", "C:\a".
            Regex _Split = new Regex(@"^-{1,2}|^/|=|:", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Regex _Remover = new Regex(@"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Regex _Name = new Regex(@"^(-{1,2}|/)[^=:/]+([=:]|$)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            string _Parameter = null;
            string[] _Parts;

            // Valid paramters forms:
            // {-,/,--}param={",'}val{",'}
            // {-,/,--}param={",'}val
            // {-,/,--}param=val{",'}
            // {-,/,--}param=val
            // -param
            // /param
            // --param
            foreach (string Txt in arguments)
            {
                // A leading prefix gives an empty first part: "-silent" gives 2 parts, "-cfg=x"
                // gives 3. Any other token, such as "x", "C:\a" or "/tmp/a", is one part, a value.
                _Parts = _Name.IsMatch(Txt) ? _Split.Split(Txt, 3) : new string[] { Txt };

                StringBuilder textBuilder = new StringBuilder();

                foreach (string s in _Parts)
                {
                    textBuilder.AppendFormat("'{0}' ", s);
                }
                switch (_Parts.Length)
                {
                    // Found a value (for the last parameter 
                    // found (space separator))
                    case 1:
                        if (_Parameter != null)
                        {
                            // The first value wins; a repeated parameter is silently ignored.
                            if (!parameterDictionary.ContainsKey(_Parameter))
                            {
                                // This strips one optional quote at each end: "'abc'" becomes
                                // "abc", and "\"abc" becomes "abc".
                                _Parts[0] = _Remover.Replace(_Parts[0], "$1");
                                parameterDictionary.Add(_Parameter, _Parts[0]);
                            }
                            _Parameter = null;
                        }
                        // else Error: no parameter waiting for a value (skipped)
                        break;

                    // Found just a parameter
                    case 2:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (_Parameter != null)
                        {
                            if (!parameterDictionary.ContainsKey(_Parameter))
                            {
                                parameterDictionary.Add(_Parameter, "true");
                            }
                        }
                        // The parameter is held so that the next bare token can serve as its
                        // value, as in "-cfg file.xml".
                        _Parameter = _Parts[1];
                        break;

                    // Parameter with enclosed value
                    case 3:
                        // The last parameter is still waiting. 
                        // With no value, set it to true.
                        if (_Parameter != null)
                        {
                            if (!parameterDictionary.ContainsKey(_Parameter))
                                parameterDictionary.Add(_Parameter, "true");
                        }

                        _Parameter = _Parts[1];

                        // Remove possible enclosing characters (",')
                        if (!parameterDictionary.ContainsKey(_Parameter))
                        {
                            _Parts[2] = _Remover.Replace(_Parts[2], "$1");
                            parameterDictionary.Add(_Parameter, _Parts[2]);
                        }

                        _Parameter = null;
                        break;
                }
            }
            // In case a parameter is still waiting
            if (_Parameter != null)
            {
                if (!parameterDictionary.ContainsKey(_Parameter))
                    parameterDictionary.Add(_Parameter, "true");
            }
        }
        #endregion
        #region Accessors
        /// <summary>
        /// Determines if a value has been defined for the passed in parameter (case insensitive).
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool Contains(string parameter)
        {
            // Keys are stored with their original case, so each lookup scans every key instead of
            // using the dictionary's hash lookup.
            string paramLower = parameter.ToLower();

            foreach (String key in parameterDictionary.Keys)
            {
                if (key.ToLower() == paramLower)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false if the parameter is not found or cannot be converted to a bool, 
        /// and if successfully converted returns the bool value of the stored parameter value.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool IsSet(string parameter)
        {
            bool result = false;

            if (!this.Contains(parameter) || !bool.TryParse(this[parameter], out result))
            {
                return false;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Returns the parameter value. Returns null if the parameter cannot be found.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public string this[string parameter]
        {
            get
            {
                string paramLower = parameter.ToLower();

                foreach (String key in parameterDictionary.Keys)
                {
                    if (key.ToLower() == paramLower)
                    {
                        return parameterDictionary[key];
                    }
                }


                return null;
            }

        }
        #endregion
    }
}
