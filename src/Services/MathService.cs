/*
 * Computes decimal digits of pi with a spigot algorithm. Every 100 digits it yields and reports
 * progress through ObserveService. A caller can stop it by setting the static StopPI flag.
 */
using System;
using System.Threading.Tasks;

namespace ZalriVo.DeviceCheck.Services
{
    public class MathService
    {
        public static async Task<string> CalculatePi(int digits)
        {
            // One extra digit is computed and kept, so the returned string holds digits + 1
            // characters with no decimal point.
            digits++;

            // After the increment the working arrays have digits * 10 / 3 + 2 cells; for digits =
            // 10 that is 11 * 10 / 3 + 2 = 38.
            var x = new uint[digits * 10 / 3 + 2];
            var r = new uint[digits * 10 / 3 + 2];
            var pi = new uint[digits];

            // init x, because the series is based on this expession:
            // 2 + 1/3 ( 2 + 2/5 ( 2 + 3/7 ( 2 + 4/9 ( 2 + 5/11 ( 2 + 6/13 ( 2 + 7/15 ( 2 + ...
            for (var j = 0; j < x.Length; j++)
            {
                x[j] = 20;
            }

            for (var i = 0; i < digits; i++)
            {
                if (StopPI)
                {
                    // The flag is cleared before returning an empty string, so one stop request
                    // cancels one run.
                    StopPI = false;
                    return "";
                }

                if (i % 100 == 0)
                {
                    await Task.Delay(1);
                    ObserveService.Instance.SendMessage(ObserverType.PI, i);
                    await Task.Delay(1);
                }

                uint carry = 0;
                for (var j = 0; j < x.Length; j++)
                {
                    var divisor = (uint)(x.Length - j - 1);
                    var dividend = divisor * 2 + 1;
                    x[j] += carry;
                    var quotient = x[j] / dividend;
                    r[j] = x[j] % dividend;
                    carry = quotient * divisor;
                }
                pi[i] = x[x.Length - 1] / 10;
                r[x.Length - 1] = x[x.Length - 1] % 10;
                for (var j = 0; j < x.Length; j++)
                {
                    x[j] = r[j] * 10;
                }
            }

            var result = "";
            uint toadd = 0; // carry from rounding up e.g. 3.99999 -> 4.00000 or 09999 -> 10000
            // A digit taken from the series can reach 10 or more, so this loop carries from the
            // last digit backwards. For example, [0, 9, 10] gives 0 carry 1, then 9 + 1 = 10 gives
            // 0 carry 1, then 1, producing "100".
            for (var i = pi.Length - 1; i >= 0; i--)
            {
                pi[i] += toadd;
                toadd = pi[i] / 10;
                result = pi[i] % 10 + result;
            }

            return result;
        }

        public static bool StopPI;
    }
}
