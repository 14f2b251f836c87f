/*
 * Registers the team list screen on the generic list base typed to Team, with "Team" as both list
 * and model name. TeamActivity is set as its entry form type.
 */
using Android.App;
using Android.Content;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.Droid.UI;

namespace SolmeVik.HREmployeeMobile
{
    [Activity(Label = "Багуудын жагсаалт", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation |
    Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class TeamListActivity : BaseInfoListViewActivity<Team>
    {
        public TeamListActivity()
        {
            ActivityId = "TeamList";
            ListModelName = "Team";
            ModelName = "Team";
            EntryFormType = typeof(TeamActivity);
        }
    }
}
