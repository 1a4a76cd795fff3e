/*
 * Turns a typed-in coordinate pair into design response spectra. FindLargestPGAs snaps latitude
 * and longitude to a 0.2 grid, looks up two grid records and returns the per-field maxima in a 5,
 * 10 or 15-entry array whose layout depends on the code name. That array is passed to one of the
 * public Calculate methods, which sample a piecewise spectrum every 0.01 over [startPeriod,
 * endPeriod) and return five lists of (period, value) pairs, one per column group of five. The
 * caller must pair each layout with the method that reads it: AASHTO2012 slices 15 entries and DLH
 * 10. The soil, distance and damping helpers supply scaling factors, and the class keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;

namespace TSCL
{
    public static class Calculators
    {
        /// <summary>
        /// Snaps a number to the nearest multiple of 0.2 by dividing by 0.2, rounding to an int and
        /// multiplying back; Convert.ToInt32 rounds halves to the even integer. Example: "39.93"
        /// gives 199.65, then 200, then about 40.0; "39.85" gives 199.25, then 199, then about
        /// 39.8. Parsing follows the current culture, and any failure is rethrown as an exception
        /// whose message asks the user to use the system's decimal separator.
        /// </summary>
        static double NearestDouble(String number)
        {
            try
            {
                double result = Convert.ToDouble(number);
                double first = result / 0.2;
                int second = Convert.ToInt32(first);
                double third = Convert.ToDouble(second) * 0.2;
                return third;
            }
            catch(Exception)
            {
                throw new Exception("Lütfen sisteminizde kayıtlı ondalık ayracını kullanınız");
            }
        }

        /// <summary>
        /// Returns the two 0.2 grid lines that enclose the input, lower first, each rounded to one
        /// decimal. Example: "39.93" snaps to 40.0, which is above the input, so the result is
        /// [39.8, 40.0]. "39.85" snaps down to 39.8, which gives the same pair. "40.0" lies on the
        /// grid and gives [40.0, 40.0]. The -1 starting values are always overwritten by one of the
        /// three branches.
        /// </summary>
        static double[] TargetBounds(String text)
        {
            double firstValue = -1;
            double secondValue = -1;

            double parsedText = Convert.ToDouble(text);
            double firstValueText = NearestDouble(text);
            
            // The snapped value carries drift from the multiply-by-0.2 step, so it is rounded to
            // one decimal before it is compared with the input; a grid value then gives its line.
            if (Math.Round(firstValueText, 1).Equals(parsedText))
            {
                secondValue = firstValueText;
                firstValue = firstValueText;
            }
            else if (firstValueText > parsedText)
            {
                secondValue = firstValueText - Convert.ToDouble(0.2);
                firstValue = firstValueText;
            }
            else
            {
                secondValue = firstValueText;
                firstValue = firstValueText + Convert.ToDouble(0.2);
            }

            // FindDataForCoordinate tests these rounded values with exact Equals, so a record is
            // found only if its coordinates equal them exactly.
            double[] targets = new double[] { Math.Round(secondValue,1), Math.Round(firstValue,1) };
            return targets;
        }

        /// <summary>
        /// Scans the list with List.Find for the first record whose Latitude and Longitude both
        /// equal the arguments exactly. With no match, Find returns the type's default value; with
        /// duplicates, the earliest record wins.
        /// </summary>
        static LocationData FindDataForCoordinate(double latitude, double longitude, List<LocationData> data)
        {
            LocationData result = data.Find(delegate(LocationData datum)
            {
                double datumLatitude = datum.Latitude;
                return datumLatitude.Equals(latitude) && datum.Longitude.Equals(longitude);
            });

            return result;
        }

        /// <summary>
        /// Looks up only two records, (lower latitude, lower longitude) and (upper latitude, upper
        /// longitude), and keeps the larger of each field across the pair. The array holds 5 values
        /// for AASHTO2007 and AASHTOIsolated, 10 for DLH and 15 for every other code. Any exception
        /// raised while reading the inputs or the records is replaced by one whose message says the
        /// coordinates are not in the database.
        /// </summary>
        static double[] LargestPGA(double[] latitudes, double[] longitudes, PGADatabase pgaDatabase, Constants.CodeName code)
        {
            try
            {

                double[] largests;

                // Index 0 holds the lower bounds and index 1 the upper bounds from TargetBounds,
                // so the two lookups are diagonal corners of the cell. On a grid point, both pairs
                // name the same point.
                double firstLatitude = latitudes[0];
                double firstLongitude = longitudes[0];
                double secondLatitude = latitudes[1];
                double secondLongitude = longitudes[1];

                LocationData firstData = FindDataForCoordinate(firstLatitude, firstLongitude, pgaDatabase.DataValues);
                LocationData secondData = FindDataForCoordinate(secondLatitude, secondLongitude, pgaDatabase.DataValues);

                if (code.Equals(Constants.CodeName.AASHTO2007) || code.Equals(Constants.CodeName.AASHTOIsolated))
                {

                    // Each ternary keeps the larger value, and on a tie the first record's. The
                    // order 100, 250, 475, 1000, 2475 matches largests[0..4] as read by
                    // CalculateAASHTO2007 and CalculateAASTOIsolated.
                    double first = firstData.PGA100 < secondData.PGA100 ? secondData.PGA100 : firstData.PGA100;
                    double second = firstData.PGA250 < secondData.PGA250 ? secondData.PGA250 : firstData.PGA250;
                    double third = firstData.PGA475 < secondData.PGA475 ? secondData.PGA475 : firstData.PGA475;
                    double fourth = firstData.PGA1000 < secondData.PGA1000 ? secondData.PGA1000 : firstData.PGA1000;
                    double fifth = firstData.PGA2475 < secondData.PGA2475 ? secondData.PGA2475 : firstData.PGA2475;

                    largests = new double[] { first, second, third, fourth, fifth };
                }
                else if (code.Equals(Constants.CodeName.DLH))
                {
                    // Entries 0 to 4 hold the SS columns and 5 to 9 the S1 columns, the split that
                    // CalculateDLH reads back as ssQuakes and s1Quakes.
                    double first = firstData.PGA100_SS < secondData.PGA100_SS ? secondData.PGA100_SS : firstData.PGA100_SS;
                    double second = firstData.PGA250_SS < secondData.PGA250_SS ? secondData.PGA250_SS : firstData.PGA250_SS;
                    double third = firstData.PGA475_SS < secondData.PGA475_SS ? secondData.PGA475_SS : firstData.PGA475_SS;
                    double fourth = firstData.PGA1000_SS < secondData.PGA1000_SS ? secondData.PGA1000_SS : firstData.PGA1000_SS;
                    double fifth = firstData.PGA2475_SS < secondData.PGA2475_SS ? secondData.PGA2475_SS : firstData.PGA2475_SS;

                    double sixth = firstData.PGA100_S1 < secondData.PGA100_S1 ? secondData.PGA100_S1 : firstData.PGA100_S1;
                    double seventh = firstData.PGA250_S1 < secondData.PGA250_S1 ? secondData.PGA250_S1 : firstData.PGA250_S1;
                    double eigth = firstData.PGA475_S1 < secondData.PGA475_S1 ? secondData.PGA475_S1 : firstData.PGA475_S1;
                    double ninth = firstData.PGA1000_S1 < secondData.PGA1000_S1 ? secondData.PGA1000_S1 : firstData.PGA1000_S1;
                    double tenth = firstData.PGA2475_S1 < secondData.PGA2475_S1 ? secondData.PGA2475_S1 : firstData.PGA2475_S1;

                    largests = new double[] { first, second, third, fourth, fifth, sixth, seventh, eigth, ninth, tenth };
                }
                else 
                {
                    // Fifteen entries: PGA at 0 to 4, SS at 5 to 9 and S1 at 10 to 14, the layout
                    // that CalculateAASHTO2012 slices; CalculateCustomSpectrum reads only the
                    // first five.
                    double first_100 = firstData.PGA100 < secondData.PGA100 ? secondData.PGA100 : firstData.PGA100;
                    double second_250 = firstData.PGA250 < secondData.PGA250 ? secondData.PGA250 : firstData.PGA250;
                    double third_475 = firstData.PGA475 < secondData.PGA475 ? secondData.PGA475 : firstData.PGA475;
                    double fourth_1000 = firstData.PGA1000 < secondData.PGA1000 ? secondData.PGA1000 : firstData.PGA1000;
                    double fifth_2475 = firstData.PGA2475 < secondData.PGA2475 ? secondData.PGA2475 : firstData.PGA2475;

                    double first_100_SS = firstData.PGA100_SS < secondData.PGA100_SS ? secondData.PGA100_SS : firstData.PGA100_SS;
                    double second_250_SS = firstData.PGA250_SS < secondData.PGA250_SS ? secondData.PGA250_SS : firstData.PGA250_SS;
                    double third_475_SS = firstData.PGA475_SS < secondData.PGA475_SS ? secondData.PGA475_SS : firstData.PGA475_SS;
                    double fourth_1000_SS = firstData.PGA1000_SS < secondData.PGA1000_SS ? secondData.PGA1000_SS : firstData.PGA1000_SS;
                    double fifth_2475_SS = firstData.PGA2475_SS < secondData.PGA2475_SS ? secondData.PGA2475_SS : firstData.PGA2475_SS;

                    double first_100_S1 = firstData.PGA100_S1 < secondData.PGA100_S1 ? secondData.PGA100_S1 : firstData.PGA100_S1;
                    double second_250_S1 = firstData.PGA250_S1 < secondData.PGA250_S1 ? secondData.PGA250_S1 : firstData.PGA250_S1;
                    double third_475_S1 = firstData.PGA475_S1 < secondData.PGA475_S1 ? secondData.PGA475_S1 : firstData.PGA475_S1;
                    double fourth_1000_S1 = firstData.PGA1000_S1 < secondData.PGA1000_S1 ? secondData.PGA1000_S1 : firstData.PGA1000_S1;
                    double fifth_2475_S1 = firstData.PGA2475_S1 < secondData.PGA2475_S1 ? secondData.PGA2475_S1 : firstData.PGA2475_S1;

                    largests = new double[] { first_100, second_250, third_475, fourth_1000, fifth_2475, first_100_SS, second_250_SS, third_475_SS, fourth_1000_SS, fifth_2475_SS, first_100_S1, second_250_S1, third_475_S1, fourth_1000_S1, fifth_2475_S1 };
                }

                return largests;
            }
            catch (Exception)
            {
                throw new Exception("Girdiğiniz koordinatlar veritabanında mevcut değil.");
            }
            
        }

        /// <summary>
        /// Both strings go through TargetBounds first, so parsing errors surface before any
        /// database access. The returned array follows the layout LargestPGA picks for codeName.
        /// </summary>
        public static double[] FindLargestPGAs(String latitude, String longitude, PGADatabase pgaDatabase, Constants.CodeName codeName)
        {
            double[] latitudes = TargetBounds(latitude);

            double[] longitudes = TargetBounds(longitude);

            double[] largests = LargestPGA(latitudes, longitudes, pgaDatabase, codeName);

            return largests;
        }

        /// <summary>
        /// Distance factor applied only when currentCode is 0, the value every caller here passes.
        /// Below 5 it gives 1.5, from 5 up to 10 it gives 1.2, and 10 or more gives 1.0. Example:
        /// distance 7 falls in the middle band and returns 1.2. Any other code returns 1.
        /// </summary>
        static double DistanceParameter(double distance, int currentCode)
        {
            double result;

            if (currentCode == 0)
            {
                if (distance < 5)
                {
                    result = 1.5;
                }
                else if ((distance >= 5) && (distance < 10))
                {
                    result = 1.2;

                }
                else
                {
                    result = 1.0;
                }
            }
            else
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Maps soil type 0, 1, 2 and 3 to 1.0, 1.2, 1.5 and 2.0; any other index, including
        /// negatives, also gets 2.0. A nonzero currentCode returns 1.0 whatever the soil.
        /// </summary>
        static double SoilParameter(int soilType, int currentCode)
        {
            double result;

            if (currentCode == 0)
            {
                switch (soilType)
                {
                    case 0:
                        result = 1.0;
                        break;
                    case 1:
                        result = 1.2;
                        break;
                    case 2:
                        result = 1.5;
                        break;
                    case 3:
                        result = 2.0;
                        break;
                    default:
                        result = 2.0;
                        break;
                }
            }
            else
            {
                result = 1.0;
            }

            return result;
        }

        /// <summary>
        /// Returns the divisor applied to the spectrum value. A dampingLimit of 0, or a period at
        /// or below the limit, gives 1, so damping scales only periods past the limit. Otherwise
        /// the damping value picks a band with inclusive upper edges 2.0, 5.1, 10.1, 20.1, 30.1 and
        /// 40.1. Example: damping 5 returns 1.0, 10 returns 1.2, 15 returns 1.5, and anything above
        /// 40.1 returns 2.0.
        /// </summary>
        static double GetDampingCoefficient(double period, double damping, double dampingLimit = 0)
        {

            double result = 1;

            if (dampingLimit == 0)
            {
                return result;
            }

            
            if (period <= dampingLimit)
            {
                return result;
            }
            

            if (damping <= 2.0){
                result = 0.8;
            }
            else if ( (damping > 2.0) && (damping <= 5.1) ){
                result = 1.0;
            }
            else if ( (damping > 5.1) && (damping <= 10.1) ){
                result = 1.2;
            }
            else if ( (damping > 10.1) && (damping <= 20.1) ){
                result = 1.5;
            }
            else if ( (damping > 20.1) && (damping <= 30.1) ){
                result = 1.7;
            }
            else if ((damping > 30.1) && (damping <= 40.1))
            {
                result = 1.9;
            }
            else
            {
                result = 2.0;
            }

            return result;
        }

        /// <summary>
        /// Builds five spectra from largests[0..4], using F and S from code 0 and a fixed damping
        /// of 1.0. Each value is A·S·alpha·F / T^beta, capped at 2.5·A·F; the cap leaves out S.
        /// Example: A 0.4, S 1.2, alpha 1.2, F 1.0, beta 1. At T 0.5 the formula gives 1.152, above
        /// the cap of 1.0, so 1.0 is stored. At T 1.0 it gives 0.576, which is kept.
        /// </summary>
        public static List<KeyValuePair<double, double>>[] CalculateAASHTO2007(int soilType, double[] largests,
                        double distance, double startPeriod, double endPeriod, double alpha, double beta)
        {
            double tempValue;
            double current = 0.01;


            double period1;

            double F = DistanceParameter(distance, 0);

            double S = SoilParameter(soilType, 0);

            // Each period is computed as i·0.01 rather than accumulated. Convert.ToInt32 rounds
            // the quotient, so 0.1/0.01 still maps to 10. startPeriod 0.1 and endPeriod 4 give i
            // from 10 to 399, 390 points, with endPeriod itself excluded.
            int start = Convert.ToInt32(startPeriod / current);
            int end = Convert.ToInt32(endPeriod / current);

            double damping = 1.0;

            List<KeyValuePair<double, double>> hundred = new List<KeyValuePair<double, double>>();
            List<KeyValuePair<double, double>> twoFifty = new List<KeyValuePair<double,double>>();
            List<KeyValuePair<double, double>> fourSevenFive = new List<KeyValuePair<double, double>>();
            List<KeyValuePair<double, double>> oneThousand = new List<KeyValuePair<double, double>>();
            List<KeyValuePair<double, double>> twentyFourSevenFive = new List<KeyValuePair<double, double>>();

            for (int i = start; i < end; i++)
            {
                period1 = i * current;

                // At period 0, Math.Pow returns 0 for positive beta, so the quotient is infinite
                // for a positive A, and the cap on the next lines replaces it with 2.5·A·F.
                tempValue = largests[0] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                double criterion = 2.5 * largests[0] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                hundred.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[1] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[1] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                twoFifty.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[2] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[2] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                fourSevenFive.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[3] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[3] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                oneThousand.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[4] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[4] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                twentyFourSevenFive.Add(new KeyValuePair<double, double>(period1, tempValue));
            }

            // Index k of the result comes from largests[k], for k from 0 to 4.
            List<KeyValuePair<double, double>>[] results = new List<KeyValuePair<double,double>>[]{ hundred, 
                                                                                                     twoFifty,
                                                                                                     fourSevenFive,
                                                                                                     oneThousand,
                                                                                                     twentyFourSevenFive};
            return results;
        }

        /// <summary>
        /// Builds five spectra from largests[0..4] with caller-supplied coefficients in three
        /// period bands. Below t0 the value ramps linearly from x1·A at period 0 to x2·A at t0.
        /// From t0 to tl it is x3·A·s/T^x4, and from tl on it is x5·A·s/T^x6; both are capped at
        /// x2·A. Example: A 0.5, x1 1, x2 2.5 and t0 0.2 give, at T 0.1, 0.5·(1.5/0.2·0.1 + 1) =
        /// 0.875. With t0 at or below 0, non-negative periods never reach the ramp branch.
        /// </summary>
        public static List<KeyValuePair<double, double>>[] CalculateCustomSpectrum(double[] largests, double startPeriod, double endPeriod, 
                double s, double x1, double x2, double x3, double x4, double x5, double x6, double t0, double tl)
        {
            double tempValue;
            double current = 0.01;

            double period1;

            int start = Convert.ToInt32(startPeriod / current);

            int end = Convert.ToInt32(endPeriod / current);

            double criterion;

            List<KeyValuePair<double, double>>[] results = new List<KeyValuePair<double, double>>[5];

            List<KeyValuePair<double, double>> temp;

            // The outer loop runs once per column, and the inner loop walks the same period range,
            // so each list has end − start points, or none when end is not above start.
            for (int j = 0; j < 5; j++)
            {
                temp = new List<KeyValuePair<double, double>>();

                for (int i = start; i < end; i++)
                {
                    period1 = i * current;

                    if (period1 < t0)
                    {
                        tempValue = largests[j] * ((x2 - x1) / t0 * period1 + x1);
                    }
                    else if (period1 >= t0 && period1 < tl)
                    {
                        criterion = x2 * largests[j];
                        tempValue = x3 * largests[j] * s / Math.Pow(period1, x4);

                        tempValue = criterion < tempValue ? criterion : tempValue;
                    }
                    else
                    {
                        criterion = x2 * largests[j];
                        tempValue = x5 * largests[j] * s / Math.Pow(period1, x6);

                        tempValue = criterion < tempValue ? criterion : tempValue;
                    }

                    temp.Add(new KeyValuePair<double, double>(period1, tempValue));
                }

                results[j] = temp;
            }

            return results;
        }

        /// <summary>
        /// Same formula, cap and layout as CalculateAASHTO2007, except that the divisor comes from
        /// GetDampingCoefficient for each period instead of staying 1.0. Both damping strings are
        /// parsed with the current culture on every iteration, so a malformed string throws as soon
        /// as the loop runs. A dampingPeriod of 0 makes every coefficient 1, and the output then
        /// matches the 2007 method. Example: dampingRatio 15 with dampingPeriod 0.8 leaves periods
        /// up to 0.8 unchanged and divides later ones by 1.5.
        /// </summary>
        public static List<KeyValuePair<double, double>>[] CalculateAASTOIsolated(int soilType, double[] largests,
                        double distance, double startPeriod, double endPeriod, double alpha, double beta,string dampingRatio, string dampingPeriod){
            
            double tempValue;
            double current = 0.01;


            double period1;

            double F = DistanceParameter(distance, 0);

            double S = SoilParameter(soilType, 0);

            int start = Convert.ToInt32(startPeriod / current);
            int end = Convert.ToInt32(endPeriod / current);

            double damping = 1.0;

            List<KeyValuePair<double, double>> hundred = new List<KeyValuePair<double, double>>();
            List<KeyValuePair<double, double>> twoFifty = new List<KeyValuePair<double, double>>();
            List<KeyValuePair<double, double>> fourSevenFive = new List<KeyValuePair<double, double>>();
            List<KeyValuePair<double, double>> oneThousand = new List<KeyValuePair<double, double>>();
            List<KeyValuePair<double, double>> twentyFourSevenFive = new List<KeyValuePair<double, double>>();

            for (int i = start; i < end; i++)
            {
                period1 = i * current;

                // The cap below is not divided by the coefficient, so where the divided value
                // still exceeds 2.5·A·F the damping has no visible effect.
                damping = GetDampingCoefficient(period1, Convert.ToDouble(dampingRatio), Convert.ToDouble(dampingPeriod));

                tempValue = largests[0] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                double criterion = 2.5 * largests[0] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                hundred.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[1] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[1] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                twoFifty.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[2] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[2] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                fourSevenFive.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[3] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[3] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                oneThousand.Add(new KeyValuePair<double, double>(period1, tempValue));

                tempValue = largests[4] * S * alpha * F / (Math.Pow(period1, beta) * damping);

                criterion = 2.5 * largests[4] * F;
                tempValue = tempValue > criterion ? criterion : tempValue;

                twentyFourSevenFive.Add(new KeyValuePair<double, double>(period1, tempValue));
            }

            List<KeyValuePair<double, double>>[] results = new List<KeyValuePair<double, double>>[]{ hundred, 
                                                                                                     twoFifty,
                                                                                                     fourSevenFive,
                                                                                                     oneThousand,
                                                                                                     twentyFourSevenFive};
            return results;
        }

        /// <summary>
        /// Needs the 15-entry array from LargestPGA. The PGA, SS and S1 groups of five are split
        /// out and scaled by the soil factors from CalculateFPGA, CalculateFa and CalculateFv. For
        /// each column, the spectrum ramps linearly from sdpga at period 0 to sd1 at t0, stays at
        /// sd1 up to tl, then falls as sds/T. Because tl = sds/sd1, the value at tl is the same
        /// from both sides.
        /// </summary>
        public static List<KeyValuePair<double, double>>[] CalculateAASHTO2012(int soilType, double[] largests, double distance,
                double startPeriod, double endPeriod, double alpha, double beta)
        {
            double current = 0.01;
            double[] pgas = new double[] { largests[0], largests[1], largests[2], largests[3], largests[4] };
            double[] ss = new double[] { largests[5], largests[6], largests[7], largests[8], largests[9] };
            double[] s1 = new double[] { largests[10], largests[11], largests[12], largests[13], largests[14] };

            double[] fpga = CalculateFPGA(soilType, pgas);
            double[] fa = CalculateFa_AASHTO2012(soilType, ss);
            double[] fv = CalculateFv_AASHTO2012(soilType, s1);

            double[] sds = new double[s1.Length];
            double[] sd1 = new double[ss.Length];
            double[] sdpga = new double[pgas.Length];
            double[] tl = new double[sds.Length];
            double[] t0 = new double[tl.Length];

            // sd1 (fa·SS) is the plateau height, sds (fv·S1) is the coefficient of the 1/T branch,
            // and t0 is a fifth of tl. Example, soil type 1, where every factor is 1.0: SS 1.0, S1
            // 0.4 and PGA 0.4 give sds 0.4, sd1 1.0, tl 0.4 and t0 0.08. The spectrum is then 0.7
            // at T 0.04, 1.0 at T 0.2 and 0.5 at T 0.8.
            for (int i = 0; i < sds.Length; i++)
            {
                sds[i] = fv[i] * s1[i];
                sd1[i] = fa[i] * ss[i];
                sdpga[i] = fpga[i] * pgas[i];
                tl[i] = sds[i] / sd1[i];
                t0[i] = 0.2 * tl[i];
            }

            int start = Convert.ToInt32(startPeriod / current);
            int end = Convert.ToInt32(endPeriod / current);

            List<KeyValuePair<double, double>>[] results = new List<KeyValuePair<double,double>>[ss.Length];

            for (int j = 0; j < ss.Length; j++)
            {
                List<KeyValuePair<double, double>> temp = new List<KeyValuePair<double, double>>();
                double last;
                double value;

                for (int i = start; i < end; i++)
                {
                    last = i * current;

                    if (last < t0[j])
                    {
                        value = sdpga[j] + (sd1[j] - sdpga[j]) * (last / t0[j]);
                    }
                    else if (last >= t0[j] && last < tl[j])
                    {
                        value = sd1[j];
                    }
                    else
                    {
                        value = sds[j] / last;
                    }

                    temp.Add(new KeyValuePair<double, double>(last, value));
                }

                results[j] = temp;
            }

            return results;
        }

        /// <summary>
        /// Passes straight through to CalculateFv; the AASHTO 2012 path reaches the shared table
        /// through this name, while CalculateDLH calls CalculateFv directly.
        /// </summary>
        static double[] CalculateFv_AASHTO2012(int soilType, double[] s1)
        {
            double[] fv = CalculateFv(soilType, s1);

            return fv;
        }

        /// <summary>
        /// Passes straight through to CalculateFa, as the method above does for Fv.
        /// </summary>
        static double[] CalculateFa_AASHTO2012(int soilType, double[] ss)
        {
            double[] fa = CalculateFa(soilType, ss);

            return fa;
        }

        /// <summary>
        /// Soil factor for each PGA value, chosen per element by soilType. Type 0 gives 0.8 and
        /// type 1 gives 1.0 for any value. Types 2 and 3 use piecewise lines, and any other index,
        /// including 4, 5 and negatives, falls to the last table. Each linear segment meets its
        /// neighbours, so the factor is continuous in the value. Example: soil 3 with PGA 0.2 falls
        /// in the middle band, giving −2·0.2 + 1.8 = 1.4.
        /// </summary>
        static double[] CalculateFPGA(int soilType, double[] pgas)
        {
            double[] values = new double[pgas.Length];

            for (int i = 0; i < values.Length; i++)
            {
                if (soilType == 0)
                {
                    values[i] = 0.8;
                }
                else if (soilType == 1)
                {
                    values[i] = 1.0;
                }
                else if (soilType == 2)
                {
                    if (pgas[i] <= 0.2)
                    {
                        values[i] = 1.2;
                    }
                    else if (pgas[i] >= 0.4)
                    {
                        values[i] = 1.0;
                    }
                    else
                    {
                        // This line joins 1.2 at 0.2 and 1.0 at 0.4.
                        values[i] = -1.0 * pgas[i] + 1.4;
                    }
                }
                else if (soilType == 3)
                {
                    if (pgas[i] <= 0.1)
                    {
                        values[i] = 1.6;
                    }
                    else if (pgas[i] >= 0.5)
                    {
                        values[i] = 1.0;
                    }
                    else if (pgas[i] > 0.1 && pgas[i] <= 0.3)
                    {
                        values[i] = -2.0 * pgas[i] + 1.8;
                    }
                    else
                    {
                        values[i] = -1.0 * pgas[i] + 1.5;
                    }
                }
                else
                {
                    // Last table: 2.5 up to 0.1, then three lines through 1.7 at 0.2 and 1.2 at
                    // 0.3, reaching 0.9 from 0.4 on.
                    if (pgas[i] <= 0.1)
                    {
                        values[i] = 2.5;
                    }
                    else if (pgas[i] >= 0.4)
                    {
                        values[i] = 0.9;
                    }
                    else if (pgas[i] > 0.1 && pgas[i] <= 0.2)
                    {
                        values[i] = -8.0 * pgas[i] + 3.3;
                    }
                    else if (pgas[i] > 0.2 && pgas[i] <= 0.3)
                    {
                        values[i] = -5.0 * pgas[i] + 2.7;
                    }
                    else
                    {
                        values[i] = -3.0 * pgas[i] + 2.1;
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Same shape as CalculateFPGA, applied to SS values: constants 0.8 and 1.0 for soils 0 and
        /// 1, piecewise lines for 2 and 3, and the last table for every other index. Breakpoints
        /// sit at 0.25, 0.5, 0.75, 1.0 and 1.25. Example: soil 2 with SS 0.75 gives −0.4·0.75 + 1.4
        /// = 1.1.
        /// </summary>
        static double[] CalculateFa(int soilType, double[] ss)
        {
            double[] fa = new double[ss.Length];

            for (int i = 0; i < ss.Length; i++)
            {
                if (soilType == 0)
                {
                    fa[i] = 0.8;
                }
                else if (soilType == 1)
                {
                    fa[i] = 1.0;
                }
                else if (soilType == 2)
                {
                    if (ss[i] <= 0.5)
                    {
                        fa[i] = 1.2;
                    }
                    else if (ss[i] >= 1.0)
                    {
                        fa[i] = 1.0;
                    }
                    else
                    {
                        fa[i] = -0.4 * ss[i] + 1.4;
                    }
                }
                else if (soilType == 3)
                {
                    // The factor is 1.6 at 0.25, 1.2 at 0.75 and 1.0 at 1.25. The value 0.75
                    // itself takes the second line, which also gives 1.2 there.
                    if (ss[i] <= 0.25)
                    {
                        fa[i] = 1.6;
                    }
                    else if (ss[i] >= 1.25)
                    {
                        fa[i] = 1.0;
                    }
                    else if (ss[i] > 0.25 && ss[i] < 0.75)
                    {
                        fa[i] = -0.8 * ss[i] + 1.8;
                    }
                    else
                    {
                        fa[i] = -0.4 * ss[i] + 1.5;
                    }
                }
                else
                {
                    // Last table: 2.5 up to 0.25, lines through 1.7 at 0.5 and 1.2 at 0.75, and
                    // 0.9 from 1.0 on.
                    if (ss[i] <= 0.25)
                    {
                        fa[i] = 2.5;
                    }
                    else if (ss[i] >= 1.0)
                    {
                        fa[i] = 0.9;
                    }
                    else if (ss[i] > 0.25 && ss[i] <= 0.5)
                    {
                        fa[i] = -3.2 * ss[i] + 3.3;
                    }
                    else if (ss[i] > 0.5 && ss[i] <= 0.75)
                    {
                        fa[i] = -2.0 * ss[i] + 2.7;
                    }
                    else
                    {
                        fa[i] = -1.2 * ss[i] + 2.1;
                    }
                }
            }

            return fa;
        }

        /// <summary>
        /// Per-element factor for S1 values, following the same pattern: 0.8 and 1.0 for soils 0
        /// and 1, and continuous piecewise lines otherwise. Example: soil 3 with S1 0.3 falls in
        /// the band from 0.2 to 0.4, giving −2·0.3 + 2.4 = 1.8.
        /// </summary>
        static double[] CalculateFv(int soilType, double[] s1)
        {
            double[] fv = new double[s1.Length];

            for (int i = 0; i < s1.Length; i++ )
            {
                if (soilType == 0)
                {
                    fv[i] = 0.8;
                }
                else if (soilType == 1)
                {
                    fv[i] = 1.0;
                }
                else if (soilType == 2)
                {
                    if (s1[i] <= 0.1)
                    {
                        fv[i] = 1.7;
                    }
                    else if (s1[i] >= 0.5)
                    {
                        fv[i] = 1.3;
                    }
                    else
                    {
                        fv[i] = -1.0 * s1[i] + 1.8;
                    }
                }
                else if (soilType == 3)
                {
                    // The factor is 2.4, 2.0, 1.6 and 1.5 at 0.1, 0.2, 0.4 and 0.5. At 0.2 and 0.4
                    // the value belongs to the band above, and the adjoining lines agree there.
                    if (s1[i] <= 0.1)
                    {
                        fv[i] = 2.4;
                    }
                    else if (s1[i] >= 0.5)
                    {
                        fv[i] = 1.5;
                    }
                    else if (s1[i] > 0.1 && s1[i] < 0.2)
                    {
                        fv[i] = -4.0 * s1[i] + 2.8;
                    }
                    else if (s1[i] >= 0.2 && s1[i] < 0.4)
                    {
                        fv[i] = -2.0 * s1[i] + 2.4;
                    }
                    else
                    {
                        fv[i] = -1.0 * s1[i] + 2.0;
                    }
                }
                else
                {
                    // Last table: 3.5 up to 0.1, 3.2 at 0.2, and 2.4 from 0.4 on.
                    if (s1[i] <= 0.1)
                    {
                        fv[i] = 3.5;
                    }
                    else if (s1[i] >= 0.4)
                    {
                        fv[i] = 2.4;
                    }
                    else if (s1[i] > 0.1 && s1[i] <= 0.2)
                    {
                        fv[i] = -3.0 * s1[i] + 3.8;
                    }
                    else
                    {
                        fv[i] = -4.0 * s1[i] + 4.0;
                    }
                }
            }

            return fv;
        }

        /// <summary>
        /// Needs the 10-entry array that LargestPGA builds for DLH: SS in entries 0 to 4, S1 in 5
        /// to 9. The site values ss and s1 are the soil-scaled inputs, with t1 = s1/ss and t0 =
        /// 0.2·t1. For each column the spectrum rises from 0.4·ss at period 0 to ss at t0, stays at
        /// ss up to t1, falls as s1/T up to period 12, then as s1·12/T². Example, soil 1 (all
        /// factors 1.0) with SS 1.0 and S1 0.4: t1 is 0.4 and t0 0.08, and the values are 0.7 at
        /// 0.04, 0.4 at 1.0 and about 0.0213 at 15.
        /// </summary>
        public static List<KeyValuePair<double, double>>[] CalculateDLH(int soilType, double[] largests, double startPeriod, double endPeriod)
        {
            double tempValue;
            // Long-period boundary: at period 12, the s1/T and s1·12/T² branches both give s1/12,
            // so the curve does not jump.
            double criterion = 12.0;

            double period;
            double current = 0.01;

            double[] ssQuakes = new double[] { largests[0], largests[1], largests[2], largests[3], largests[4] };
            double[] s1Quakes = new double[] { largests[5], largests[6], largests[7], largests[8], largests[9] };

            double[] fa = CalculateFa(soilType, ssQuakes);
            double[] fv = CalculateFv(soilType, s1Quakes);

            double[] ss = new double[ssQuakes.Length];
            double[] s1 = new double[s1Quakes.Length];
            double[] t0 = new double[ssQuakes.Length];
            double[] t1 = new double[ssQuakes.Length];

            for (int i = 0; i < ss.Length; i++)
            {
                ss[i] = fa[i] * ssQuakes[i];
                s1[i] = fv[i] * s1Quakes[i];
                t1[i] = s1[i] / ss[i];
                t0[i] = 0.2 * t1[i];
            }

            int start = Convert.ToInt32(startPeriod / current);
            int end = Convert.ToInt32(endPeriod / current);

            List<KeyValuePair<double, double>>[] results = new List<KeyValuePair<double,double>>[ssQuakes.Length];

            for (int j = 0; j < ssQuakes.Length; j++)
            {
                List<KeyValuePair<double, double>> temp = new List<KeyValuePair<double, double>>();

                for (int i = start; i < end; i++)
                {
                    period = i * current;

                    if (period < t0[j])
                    {
                        tempValue = 0.4 * ss[j] + 0.6 * ss[j] / t0[j] * period;
                    }
                    else if (period >= t0[j] && period < t1[j])
                    {
                        tempValue = ss[j];
                    }
                    else if (period >= t1[j] && period < criterion)
                    {
                        tempValue = s1[j] / period;
                    }
                    else
                    {
                        tempValue = s1[j] * criterion / Math.Pow(period, 2);
                    }

                    temp.Add(new KeyValuePair<double, double>(period, tempValue));
                }

                results[j] = temp;
            }

            return results;
        }
    }
}
