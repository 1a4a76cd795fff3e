/*
 * Holds fixed display text and the code selector: a soil label list for each code, the spectrum
 * header titles, and the CodeName enum that LargestPGA switches on.
 */
using System;
using System.Collections.Generic;

namespace TSCL
{
    public static class Constants
    {
        /// <summary>
        /// Each get builds a new list, so changing a returned list does not affect later reads. The
        /// AASHTO 2007 list has four labels; the DLH and AASHTO 2012 lists have six.
        /// </summary>
        public static List<String> AASHTO2007Soils
        {
            get
            {
                return new List<string> { "I - En iyi", "II", "III", "IV - En Kötü" };
            }
        }

        public static List<String> DLHSoils
        {
            get
            {
                return new List<string> { "A - En iyi", "B", "C", "D", "E", "F - En Kötü" };
            }
        }

        public static List<String> AASHTO2012Soils
        {
            get
            {
                return new List<string> { "A - En iyi", "B", "C", "D", "E", "F - En Kötü" };
            }
        }

        public static String AASHTO2007Header
        {
            get
            {
                return "AASHTO 2007 Tasarım Spektrum Hesabı";
            }
        }

        public static String AASHTO2012Header
        {
            get
            {
                return "AASHTO 2012 Tasarım Spektrum Hesabı";
            }
        }

        /// <summary>
        /// Only the AASHTO2007, AASHTOIsolated and DLH values change the array layout in
        /// LargestPGA; every other value gets the 15-entry layout.
        /// </summary>
        public enum CodeName
        {
            /// <summary>
            /// None is the enum's default value, so an unset CodeName is None, and LargestPGA gives
            /// it the 15-entry layout.
            /// </summary>
            None,
            AASHTO2007,
            AASHTO2012,
            AASHTOIsolated,
            DLH,
            EUROCODE8,
            Custom
        };
    }
}
