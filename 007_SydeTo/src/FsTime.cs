/*
 * Converts between integer or floating time counts and clock-style strings such as "1:02:03.500".
 * GetString and GetMillisec work in milliseconds as minutes:seconds and add an hour part only when
 * needed. The other formatters always print an hour field.
 */
using System;

namespace SydeTo
{
    public static class FsTime
    {
        /// <summary>
        /// Example: 3723500 gives 1 hour, 2 minutes and 3.5 seconds and prints "1:02:03.500". 61000
        /// leaves a whole-second remainder and prints "01:01". -1 prints "-".
        /// </summary>
        public static string GetString(int ms, string precision = "ms", bool bLast100ms = false, bool bAlwaysShowDecimal = false)
        {
            if (ms == -1)
            {
                return "-";
            }// if

            double nSecond = ms / 1000.0;
            // Minutes wrap at 60 because whole hours are split off on the next line.
            int nMin = (int)((nSecond / 60.0) % 60.0);
            int nHour = (int)(nSecond / 3600.0);
            double nRealSec = nSecond - (nHour * 3600 + nMin * 60);

            // bLast100ms selects one decimal place, otherwise three, and the format rounds the
            // value to that many places.
            string secData = bLast100ms ? "00.0" : "00.000";
            int secValue;
            // precision in seconds or whole seconds: no decimals shown
            if (precision == "sec" ||
                (int.TryParse(nRealSec.ToString(), out secValue) && !bAlwaysShowDecimal))
            {
                // The whole-second test parses the remainder's text as an integer. Any fractional
                // part therefore keeps the decimal format, unless precision is "sec".
                secData = "00";
                // Convert.ToInt32 rounds half to even, so a remainder of 59.5 or more becomes 60.
                // That 60 is carried into the minute and, at 60 minutes, into the hour.
                nRealSec = Convert.ToInt32(nRealSec);
                if (nRealSec == 60) // Round issues
                {
                    nRealSec = 0;
                    nMin++;
                    if (nMin == 60)
                    {
                        nMin = 0;
                        nHour++;
                    }// if
                }// if
            }// if

            string strTime = nMin.ToString("00") + ":" + nRealSec.ToString(secData);
            if (nHour > 0)
            {
                strTime = nHour.ToString() + ":" + strTime;
            }// if

            return strTime;
        }// GetString()

        /// <summary>
        /// Accepts "h:m:s" or "m:s" with fractional seconds: "1:02:03.5" gives 3723500. Text with
        /// no colon throws IndexOutOfRangeException, and number parsing follows the current
        /// culture.
        /// </summary>
        public static int GetMillisec(string timeString)
        {
            string[] timeArray = timeString.Split(':');
            int nMillisec;

            if (timeArray.Length == 3)
            {
                nMillisec = int.Parse(timeArray[0]) * 3600000 +
                    int.Parse(timeArray[1]) * 60000 + 
                    Convert.ToInt32(float.Parse(timeArray[2]) * 1000f);
            }// if
            else
            {
                nMillisec = int.Parse(timeArray[0]) * 60000 + Convert.ToInt32(float.Parse(timeArray[1]) * 1000f);
            }// else

            return nMillisec;
        }// GetMillisec()

        /// <summary>
        /// Treats its argument as tenths of a second. Example: 37235 gives 3.5 seconds, 2 minutes
        /// and 1 hour, printed "1:02:03.5".
        /// </summary>
        public static string FormatTimeMs(int ms)
        {
            string strTs;
            string strTm;
            string strTh;
            double nTs;
            int nTm;
            int nTh;
            nTs = (ms % 600) / 10.0;
            strTs = nTs.ToString("00.0");
            nTm = (ms / 600) % 60;
            strTm = nTm.ToString("00");
            nTh = ms / 36000;
            strTh = nTh.ToString();

            return strTh + ":" + strTm + ":" + strTs;
        }// FormatTimeMs()

        /// <summary>
        /// Example: 3723 seconds prints "1:02:03".
        /// </summary>
        public static string FormatTime(int nSec)
        {
            string strTs;
            string strTm;
            string strTh;
            int nTs;
            int nTm;
            int nTh;
            nTs = nSec % 60;
            strTs = nTs.ToString("00");
            nTm = (nSec / 60) % 60;
            strTm = nTm.ToString("00");
            nTh = nSec / 3600;
            strTh = nTh.ToString();

            return strTh + ":" + strTm + ":" + strTs;
        }// FormatTime()

        /// <summary>
        /// Prints whole seconds without decimals and other values with three places: 3723.5 gives
        /// "1:02:03.500".
        /// </summary>
        public static string GetTime(float fDuration)
        {
            int nTotalHour = (int)Math.Floor(fDuration / 3600);
            int nTotalMin = (int)Math.Floor(fDuration / 60) % 60;
            float nTotalSec = fDuration - (nTotalHour * 3600 + nTotalMin * 60);
            if (Math.Floor(nTotalSec) == nTotalSec)
            {
                return nTotalHour.ToString() + ":" + nTotalMin.ToString("00") + ":" + nTotalSec.ToString("00");
            }// if
            else
            {
                return nTotalHour.ToString() + ":" + nTotalMin.ToString("00") + ":" + nTotalSec.ToString("00.000");
            }// else
        }// GetTime()
 
        public static string GetTime2(float fDuration)
        {
            int nTotalHour = (int)Math.Floor(fDuration / 3600);
            int nTotalMin = (int)Math.Floor(fDuration / 60) % 60;
            // Truncates to tenths rather than rounding. Example: 3723.57 becomes 37235 tenths,
            // which is 35 after the modulo, printed "1:02:03.5".
            float nTotalSec = (int)Math.Floor(fDuration * 10) % 600 / 10.0f;
            return nTotalHour.ToString() + ":" + nTotalMin.ToString("00") + ":" + nTotalSec.ToString("00.0");
        }// GetTime2()
    }// class FsTime
}
