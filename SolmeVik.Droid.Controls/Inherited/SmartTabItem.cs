/*
 * Adds nothing to SfTabItem beyond a parameterless constructor.
 */
using Syncfusion.Android.TabView;

namespace SolmeVik.Droid.Controls.Inherited
{
    public class SmartTabItem : SfTabItem
    {
        public SmartTabItem() 
		{ }
	}
}
