/*
 * Reads the user's first name, last name, login and role from the lines of a log entry into the
 * inherited values collection, using LogProdTool.extract for each key. parse returns true only
 * when all four keys were found. It stops at the first line that completes the set, and it logs
 * any exception and returns false instead.
 */
using SyvoMex.Log;
using System;

namespace LanlaDor.Model.Production.ProductionLog
{
    public class LogUserInformations : LogBase
    {
        public static readonly string STR_FIRSTNAME = "StrFirstName";
        public static readonly string STR_LASTNAME = "StrLastName";
        public static readonly string STR_LOGIN = "StrLogin";
        /// <summary>
        /// The role is stored as the raw text that follows the key; it is not converted to any enum
        /// here.
        /// </summary>
        public static readonly string STR_ROLE = "ERole";

        public LogUserInformations()
        {
        }

        public override bool parse(string[] content)
        {
            try
            {
                bool foundFirstname = false;
                bool foundLastname = false;
                bool foundLogin = false;
                bool foundRole = false;

                foreach (string s in content)
                {
                    // Each line is checked against all four keys, so a line containing several
                    // keys adds a value for each of them.
                    Tuple<bool, string> firstname = LogProdTool.extract(s, STR_FIRSTNAME);
                    Tuple<bool, string> lastname = LogProdTool.extract(s, STR_LASTNAME);
                    Tuple<bool, string> login = LogProdTool.extract(s, STR_LOGIN);
                    Tuple<bool, string> role = LogProdTool.extract(s, STR_ROLE);

                    if (firstname.Item1)
                    {
                        foundFirstname = firstname.Item1;
                        values.Add(STR_FIRSTNAME, firstname.Item2);
                    }
                    if (lastname.Item1)
                    {
                        foundLastname = lastname.Item1;
                        values.Add(STR_LASTNAME, lastname.Item2);
                    }
                    if (login.Item1)
                    {
                        foundLogin = login.Item1;
                        values.Add(STR_LOGIN, login.Item2);
                    }
                    if (role.Item1)
                    {
                        foundRole = role.Item1;
                        values.Add(STR_ROLE, role.Item2);
                    }

                    // Once all four keys are found, the remaining lines are not read, so a
                    // repeated key further down is never added.
                    if (foundFirstname && foundLastname && foundLogin && foundRole)
                    {
                        break;
                    }
                }

                // If any key is missing the result is false, but values already holds the ones
                // that were found.
                return foundFirstname && foundLastname && foundLogin && foundRole;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, and the method then returns false.
                SyvoMex.Log.LoggerHandler.getInstance().Logger.add(new LogItem(ex));
            }
            return false;
        }
    }
}
