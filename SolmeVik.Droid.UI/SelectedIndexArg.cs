/*
 * Holds one selected index as a mutable integer property over a private backing field.
 */
using System.Diagnostics;

namespace SolmeVik.Droid.UI
{
    public class SelectedIndexArg
    {


        /// <summary>
        /// Hidden from debugger views so only the property appears there.
        /// </summary>
        [DebuggerBrowsable(state: DebuggerBrowsableState.Never)]
        int _selectedindex;

        public int SelectedIndex
        {
            get
            {
               
                return _selectedindex;
            }
                

            // Stores any integer unchecked, including negatives.
            set
            {
                _selectedindex = value;
            }
        }


    } 
}
