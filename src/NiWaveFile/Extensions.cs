/*
 * Adds statistics over List<double>, each computed either over the whole list or over a half-open
 * index range from start up to but not including end. The whole-list overloads return 0 for an
 * empty list, except Variance, and otherwise pass the full range to the range overloads.
 * StandardDeviation chains Mean into Variance and then takes a square root.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NiWaveFile
{
    public static  class Extensions
    {
        /// <summary>
        /// Clears first, so the list ends up holding exactly ddata's values in order and any
        /// earlier contents are dropped.
        /// </summary>
        public static void FromArray(this List<double> values, double[] ddata)
        {
            values.Clear();
            for (int i = 0; i < ddata.Length; i++)
            {
                values.Add(ddata[i]);
            }
        }

        public static double Max(this List<double> values)
        {
            if (values.Count == 0) return 0;
            // Forwards the full half-open range, so a list of three items is scanned at indices 0
            // to 2.
            return values.Max(0, values.Count);
        }

        public static double Max(this List<double> values, int start , int end)
        {
            // Starting at the first value of the range; an empty range returns 0.
            double result = start < end ? values[start] : 0;

            for (int i = start; i < end; i++)
            {
                if (values[i] > result) result = values[i];
            }

            return result;
         }

        public static double Min(this List<double> values)
        {
            if (values.Count == 0) return 0;
            return values.Min(0, values.Count);
        }

        public static double Min(this List<double> values, int start, int end)
        {
            // Starting at the first value of the range; an empty range returns 0.
            double result = start < end ? values[start] : 0;

            for (int i = start; i < end; i++)
            {
                if (values[i] < result) result = values[i];
            }

            return result;
        }  
     

        public static double Mean(this List<double> values)
        {
            // This guard is what makes an empty list give 0, because the range overload alone
            // would compute 0.0 / 0, which is NaN in double arithmetic.
            if (values.Count == 0) return 0;
            return values.Mean(0, values.Count);
        }

        /// <summary>
        /// Sums the range and divides by its length: for values 2, 4, 9 with start 0 and end 3 this
        /// gives 15 / 3 = 5.
        /// </summary>
        public static double Mean(this List<double> values, int start, int end)
        {
            double result = 0;
            
            for (int i = start; i < end; i++)
            {
                result += values[i];
            }

            return result / (end - start);
        }

        public static double Variance(this List<double> values)
        {
            // There is no empty-list guard here, so for an empty list Mean returns 0 and the range
            // overload then divides 0 by 0, giving NaN.
            return values.Variance(values.Mean(), 0, values.Count);
        }

        public static double Variance(this List<double> values, double mean)
        {
            return values.Variance(mean, 0, values.Count);
        }

        /// <summary>
        /// Sums squared deviations from the supplied mean, which the caller must compute over the
        /// same range: with values 2, 4, 9 and mean 5 the sum is 9 + 1 + 16 = 26.
        /// </summary>
        public static double Variance(this List<double> values, double mean, int start, int end)
        {
            double result = 0;

            for (int i = start; i < end; i++)
            {
                result += Math.Pow( values[i] - mean, 2);
            }

            int n = (end-start);
            if (start > 0) n--;
            // With start 0 the divisor is the range length, so the example above returns 26 / 3,
            // about 8.67.
            return (result / n);
        }

        public static double StandardDeviation(this List<double> values)
        {
            if (values.Count == 0) return 0;
            return values.StandardDeviation(0, values.Count);
        }
        
        public static double StandardDeviation(this List<double> values, int start, int end)
        {
            // The mean is taken over the same range as the variance, so the example gives the
            // square root of 8.67, about 2.94.
            double mean = values.Mean(start, end);
            return Math.Sqrt(values.Variance(mean, start, end));
        }
        
        public static double StandardDeviation(this List<double> values, double variance)
        {
            // The list is not read at all; only the square root of the supplied variance is taken.
            return Math.Sqrt(variance);
        }
  
    }
}
