using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Encoders
{
    /// <summary>
    /// Module name: StringEncoder.cs.
    /// 
    /// Description: Contains the StringEncoder static class that is used to encode strings.
    /// Namely, it helps to pass arguments inside command list coder (for instance, program date that needs to be sent
    /// over XML configuration client-server communication).
    /// </summary>
    public static class StringEncoder
    {
        /// <summary>
        /// Encodes the string given in the parameter
        /// </summary>
        /// <param name="text">String to encode</param>
        /// <returns>Encoded string as array of ASCII codes for each character</returns>
        public static int[] Convert(String text)
        {
            int[] codes = new int[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                // Each UTF-16 code unit becomes one value from 0 to 65535: "AB" gives {65, 66}. A
                // null text throws.
                codes[i] = (int)text[i];
            }
            return codes;
        }

        /// <summary>
        /// Decodes the string from the ASCII codes
        /// </summary>
        /// <param name="codes">Array of codes</param>
        /// <returns>String constructed from the codes (or, if passed agruments are text only, re-constructed
        /// original string)</returns>
        public static String Convert(int[] codes)
        {
            String text = String.Empty;
            for ( int i = 0; i < codes.Length; i++)
            {
                // The cast keeps the low 16 bits, so 65601 decodes to 'A' (65601 - 65536 = 65).
                text += (char)codes[i];
            }
            return text;
        }
    }
}
