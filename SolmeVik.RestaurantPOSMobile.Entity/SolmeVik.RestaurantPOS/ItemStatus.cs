/*
 * Defines the four item progress codes "N", "B", "D" and "F" as static read-only properties and
 * turns a code into its Mongolian label. OrderLine.ItemStatusName uses it for CookerItemStatus.
 */
namespace SolmeVik.RestaurantPOS
{
    public class ItemStatus
    {
        public static string NotBegin
        {
            get
            {
                return "N";
            }
        }

        public static string Begin
        {
            get
            {
                return "B";
            }
        }

        public static string Done
        {
            get
            {
                return "D";
            }
        }

        public static string Finish
        {
            get
            {
                return "F";
            }
        }

        /// <summary>
        /// Matching uses string ==, so it is exact and case-sensitive. Null, lowercase or any other
        /// code returns an empty string. For example, "B" yields the "started" label.
        /// </summary>
        public static string GetName(string status)
        {
            if (status == ItemStatus.NotBegin)
            {
                return "Хийж эхлээгүй";
            }
            else if (status == ItemStatus.Begin)
            {
                return "Хийж эхэлсэн";
            }
            else if (status == ItemStatus.Done)
            {
                return "Хийж дууссан";
            }
            else if (status == ItemStatus.Finish)
            {
                return "Хүлээлгэж өгсөн";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
