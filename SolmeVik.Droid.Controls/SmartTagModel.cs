/*
 * Holds one tag's identifier, display name and count; the adapter shows Name on each row and Count
 * only when counts are enabled.
 */
namespace SolmeVik.Droid.Controls
{
    public class SmartTagModel
    {
        #region Properties

        string id;
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        int count;
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        #endregion
    }
}
