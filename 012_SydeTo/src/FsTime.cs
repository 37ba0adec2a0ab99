/*
 * Converts durations between milliseconds, seconds or float seconds and colon-separated time
 * strings for display and parsing. GetString and GetMillisec handle the "mm:ss.fff" and
 * "h:mm:ss.fff" forms, where the hour appears only when nonzero. The other formatters always print
 * the hour.
 */
using System;






namespace SydeTo {
    public static class FsTime {



        /// <summary>
        /// -1 becomes "-". Worked example: 3723500 gives s=3723.5, h=1, m=2, v=3.5, so
        /// "1:02:03.500". With precision "sec", v rounds to 4, giving "1:02:04".
        /// </summary>
        public static string GetString(int ms, string precision="ms", bool bLast100ms=false, bool bAlwaysShowDecimal=false) {

            if (ms == -1)

                return "-";



            double s = (double)ms / 1000.0;

            int m = ((int)(s/60.0))%60;

            int h = (int)(s/3600.0);

            double v = s - (h*3600 + m*60);

            string fmt = "00.0";

            if (bLast100ms == false) {

                fmt = "00.000";

            }



            int vi;

            // && binds tighter than ||, so "sec" forces whole seconds even when bAlwaysShowDecimal
            // is set. Otherwise int.TryParse succeeds only on a fraction-free v, which drops the
            // decimals for whole seconds.
            if (precision == "sec" || int.TryParse(v.ToString(), out vi) && bAlwaysShowDecimal == false) {

                fmt = "00";

				v = Convert.ToInt32(v);

                // Rounding 59.6 up to 60 carries into the minutes and hours, so 119600 shows as
                // "02:00", not "01:60".
                if (v == 60) {

                    v = 0;

                    m++;

                    if (m == 60) {

                        m = 0;

                        h++;

                    }

                }

            }

            string timeText = m.ToString("00") + ":" + v.ToString(fmt);

            if (h>0) {

                timeText = h.ToString() + ":" + timeText;

            }

            return timeText;

        }



        /// <summary>
        /// Two colons are read as h:m:s, anything else as m:s. Seconds may carry a fraction, which
        /// is rounded to the nearest unit, so "1:02:03.5" gives 3723500. Input with no colon
        /// throws.
        /// </summary>
        public static int GetMillisec(string timeString) {

            string text = timeString;

            int ms;

            

            string[] units = text.Split (':');

            

            if (units.Length == 3) {

                ms = int.Parse(units[0]) *3600000 + int.Parse(units[1]) * 60000 + Convert.ToInt32(float.Parse(units[2]) * 1000);

            } else {

                ms = int.Parse(units[0]) * 60000 + Convert.ToInt32(float.Parse(units[1]) * 1000);

            }

            return ms;

    	}



		/// <summary>
		/// Worked example: 37230 gives (37230%600)/10=3.0, (37230/600)%60=2 and 37230/36000=1, so
		/// the result is "1:02:03.0".
		/// </summary>
		public static string FormatTimeMs(int ms) {

            double tms = ((ms % 600) / 10.0);

            string stms = tms.ToString("00.0");

            

            int tsec = ((ms / 600) % 60);

            string sts = tsec.ToString("00");



            int hour = (ms / 36000);

            string shh = hour.ToString();



            return shh + ":" + sts + ":" + stms;

		}

		

		/// <summary>
		/// For example, 3723 gives "1:02:03"; the hour is not padded.
		/// </summary>
		public static string FormatTime(int nSec) {

            int nS = (nSec % 60), nM = ((int)(nSec/60)) % 60, nH = (int)(nSec/3600);



            return nH.ToString() + ":" + nM.ToString("00") + ":" + nS.ToString("00");

		}

		

        public static string GetTime(float fDuration) {

            int nH, nM;

            float fS;



            nH = (int)Math.Floor(fDuration / 3600f);

            nM = (int)(Math.Floor(fDuration / 60f) % 60);

            fS = fDuration - (nH * 3600 + nM * 60);

            // Whole seconds print as two digits; anything else prints with three decimals.
            if ((int)(Math.Floor(fS)) == fS) {

                return nH.ToString() + ":" + nM.ToString("00") + ":" + fS.ToString("00");

            }

            return nH.ToString() + ":" + nM.ToString("00") + ":" + fS.ToString("00.000");

		}



		public static string GetTime2(float fDuration) {

			int nH, nM;

			float fS;



            nH = (int)Math.Floor(fDuration / 3600f);

            nM = (int)(Math.Floor(fDuration / 60f) % 60);

            // Truncates the seconds to tenths within the minute. For example, 62.37 gives
            // floor(623.7)=623, then 623%600=23, so 2.3 and "0:01:02.3".
            fS = ((int)(Math.Floor(fDuration*10)) % 600) / 10.0f;



            return nH.ToString() + ":" + nM.ToString("00") + ":" + fS.ToString("00.0");

		}

    }

}
