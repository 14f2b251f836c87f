/*
 * Defines integer constants for four auto-reset modes, plus a parser that maps an integer back to
 * one of them.
 */
namespace SolmeVik.Droid.Controls
{
    public static class AutoResetMode
    {
        public const int UNDER = 0;
        public const int OVER = 1;
        public const int ALWAYS = 2;
        public const int NEVER = 3;

        public abstract class Parser
        {
            /// <summary>
            /// Values 1 to 3 map to their own constant. Anything else, including negatives, falls
            /// back to UNDER.
            /// </summary>
            public static int FromInt(int value)
            {
                switch (value)
                {
                    case 2:
                        return AutoResetMode.ALWAYS;
                    case 3:
                        return AutoResetMode.NEVER;
                    case 1:
                        return AutoResetMode.OVER;
                    default:
                        return AutoResetMode.UNDER;
                }
            }
        }
    }
}
