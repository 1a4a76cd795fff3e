/*
 * Holds one grid row: latitude and longitude plus fifteen doubles in three groups of five, plain,
 * _S1 and _SS, keyed by the numbers in their names. Each constructor fills only the groups it
 * takes and leaves the rest at 0. Its parameter order matches the column order of the rows
 * FileWorks parses.
 */
namespace TSCL
{
    public class LocationData
    {
        public double Latitude { get; set; }        // enlem
        public double Longitude { get; set; }       // boylam

        // gerçek ivme değerleri
        public double PGA100 { get; set; }
        public double PGA250 { get; set; }
        public double PGA475 { get; set; }
        public double PGA1000 { get; set; }
        public double PGA2475 { get; set; }

        public double PGA100_S1 { get; set; }
        public double PGA250_S1 { get; set; }
        public double PGA475_S1 { get; set; }
        public double PGA1000_S1 { get; set; }
        public double PGA2475_S1 { get; set; }

        public double PGA100_SS { get; set; }
        public double PGA250_SS { get; set; }
        public double PGA475_SS { get; set; }
        public double PGA1000_SS { get; set; }
        public double PGA2475_SS { get; set; }

        /// <summary>
        /// Leaves every value at 0, for callers that set properties one by one.
        /// </summary>
        public LocationData()
        { }

        /// <summary>
        /// Matches seven-field rows: coordinates first, then the plain group in ascending name
        /// order. The _S1 and _SS groups stay 0.
        /// </summary>
        public LocationData(double enlem, double boylam, double pga100, double pga250, double pga475, double pga1000, double pga2475)
        {
            Latitude = enlem;
            Longitude = boylam;

            PGA100 = pga100;
            PGA250 = pga250;
            PGA475 = pga475;
            PGA1000 = pga1000;
            PGA2475 = pga2475;
        }

        /// <summary>
        /// Takes the _SS group before the _S1 group, the reverse of the property declaration order,
        /// to match twelve-field rows in which fields 2 to 6 are _SS and 7 to 11 are _S1. The plain
        /// group stays 0.
        /// </summary>
        public LocationData(double enlem, double boylam,
                            double pga100_SS, double pga250_SS, double pga475_SS, double pga1000_SS, double pga2475_SS,
                            double pga100_S1, double pga250_S1, double pga475_S1, double pga1000_S1, double pga2475_S1)
        {
            Latitude = enlem;
            Longitude = boylam;

            PGA100_SS = pga100_SS;
            PGA250_SS = pga250_SS;
            PGA475_SS = pga475_SS;
            PGA1000_SS = pga1000_SS;
            PGA2475_SS = pga2475_SS;

            PGA100_S1 = pga100_S1;
            PGA250_S1 = pga250_S1;
            PGA475_S1 = pga475_S1;
            PGA1000_S1 = pga1000_S1;
            PGA2475_S1 = pga2475_S1;
        }

        /// <summary>
        /// Takes all fifteen values in the order plain, _SS, _S1, the same column order used by
        /// custom files and by seventeen-field resource rows.
        /// </summary>
        public LocationData(double enlem, double boylam,
                            double pga100, double pga250, double pga475, double pga1000, double pga2475,
                            double pga100_SS, double pga250_SS, double pga475_SS, double pga1000_SS, double pga2475_SS,
                            double pga100_S1, double pga250_S1, double pga475_S1, double pga1000_S1, double pga2475_S1)
        {
            Latitude = enlem;
            Longitude = boylam;

            PGA100 = pga100;
            PGA250 = pga250;
            PGA475 = pga475;
            PGA1000 = pga1000;
            PGA2475 = pga2475;

            PGA100_SS = pga100_SS;
            PGA250_SS = pga250_SS;
            PGA475_SS = pga475_SS;
            PGA1000_SS = pga1000_SS;
            PGA2475_SS = pga2475_SS;

            PGA100_S1 = pga100_S1;
            PGA250_S1 = pga250_S1;
            PGA475_S1 = pga475_S1;
            PGA1000_S1 = pga1000_S1;
            PGA2475_S1 = pga2475_S1;
        }
    }
}
