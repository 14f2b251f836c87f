/*
 * Builds 18-digit long keys from the time to hundredths of a second, a rolling two-digit sequence
 * and two random digits, with calls serialized by a shared lock.
 */
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Common.Utils;
using System;
using System.Threading;
using Random = System.Random;

namespace SolmeVik.FENVOTRO.Common
{
    public class EntityUtils
    {
        public static object lockObject;

        public static int Sequence { get; set; }

        static EntityUtils()
        {
            lockObject = new object();
            // Next(10, 99) excludes 99, so the start is 10 to 98.
            Sequence = new Random().Next(10, 99);
        }

        public static string GetSequence()
        {
            Sequence++;
            // After the increment the value reaches at most 100, which is replaced by a new random
            // start, so the result always has two digits.
            if (Sequence < 10 || Sequence > 99)
                Sequence = new Random().Next(10, 99);
            return Sequence.ToString();
        }

        public static long CreateNewPkId()
        {
            lock (lockObject)
            {
                // Sleeping inside the lock pushes successive calls into later hundredths of a
                // second.
                Thread.Sleep(10);
                int randomPart1 = new Random().Next(1, 999);
                string randomPart2 = string.Format("{0:000}", randomPart1);
                DateTime now = DateTime.Now;
                // Example: randomPart1 7 formats as "007" and adds "07"; with sequence 57 the key
                // is 14 timestamp digits then 5707, below long.MaxValue.
                long pkId = long.Parse(now.ToString("yyMMddHHmmssff") + GetSequence() + randomPart2.Substring(randomPart2.Length - 2, 2));
                return pkId;
            }
        }
    }
}
