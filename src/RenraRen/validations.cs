/*
 * Checks a proposed material name and reports each rejection in a message box.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace RenraRen
{
    static class Validations
    {
        private const string AlphaNumericError = "Material Name must be alphanumeric";
        private const string InvalidValueError = "Material Name entered is not allowed";
        private const string InvalidValue1 = "default";
        private const string InvalidValue2 = "no material";

        /// <summary>
        /// Allows only ASCII letters, digits and spaces: "Brick 2" passes and "Brick-2" fails. An
        /// empty string also passes.
        /// </summary>
        public static bool isAlphanumeric(string StrIn)
        {
            Regex rgx = new Regex("[^a-zA-Z0-9 ]");
            return !rgx.IsMatch(StrIn);
        }

        /// <summary>
        /// Rejects the two reserved names in any letter case, such as "DEFAULT" or "No Material".
        /// </summary>
        public static bool validateMaterialName(string StrIn)
        {
            if (!isAlphanumeric(StrIn))
            {
                MessageBox.Show(AlphaNumericError);
                return false;
            }
            else if (StrIn.ToUpper() == InvalidValue1.ToUpper() || StrIn.ToUpper() == InvalidValue2.ToUpper())
            {
                MessageBox.Show(InvalidValueError);
                return false;
            }
            return true;
        }
    }
}
