/*
 * Base LinearLayout that inflates a layout resource named by LayoutName into itself and offers
 * empty virtual hooks for subclasses to fill in. Every constructor keeps the context as
 * ActivityContext. Subclasses set LayoutName and then call InitControls, which builds View and
 * attaches it. The other virtual methods do nothing by default, and ValidateControls always
 * returns true.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;

namespace SolmeVik.Droid.UI
{
    public class BaseLayout : LinearLayout
    {
        public string ActivityId { get; set; }
        public View View;
        /// <summary>
        /// Null when the context passed in is not an Activity, because of the "as" cast.
        /// </summary>
        public Activity ActivityContext;

        /// <summary>
        /// Looked up as a "layout" resource by name; a null or empty value makes InitControls skip
        /// inflation.
        /// </summary>
        protected virtual string LayoutName { get; set; }

        public BaseLayout(Context context) : base(context)
        {
            ActivityContext = context as Activity;
        }

        public BaseLayout(Context context, string activityId) : base(context)
        {
            ActivityContext = context as Activity;
            ActivityId = activityId;
        }

        public BaseLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ActivityContext = context as Activity;
        }

        public BaseLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            ActivityContext = context as Activity;
        }

        public BaseLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            ActivityContext = context as Activity;
        }

        /// <summary>
        /// Calling this twice inflates and adds a second copy of the layout.
        /// </summary>
        public virtual void InitControls()
        {
            if (!string.IsNullOrEmpty(LayoutName))
            {
                try
                {
                    LayoutInflater inflator = ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService));
                    // Inflating with a null root leaves the view unattached and drops its root
                    // layout attributes, so match-parent parameters are set explicitly on the next
                    // line.
                    View = inflator.Inflate(ResourcesUtils.GetIdentifier(Context, LayoutName, "layout"), null);
                    View.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                    AddView(View);
                    Orientation = Orientation.Vertical; //horisontal baisan uyd ScrollView-n daraa table lavlagaa harah bolomjgui bolj baigaa
                }
                catch
                {
                    //Actviry hain layout bolhd ehlehgui.
                }
            }
        }

        /// <summary>
        /// These hooks are empty so subclasses override only the ones they need.
        /// </summary>
        public virtual void RefreshView()
        {
        }

        public virtual void InitPermissions()
        {
        }

        public virtual void CheckPermissions()
        {
        }

        /// <summary>
        /// By default everything passes; subclasses return false to reject input.
        /// </summary>
        public virtual bool ValidateControls()
        {
            var isValidate = true;
            return isValidate;
        }

        protected virtual void LoadData()
        {
        }

        public virtual void ClearControls()
        {
        }

        protected virtual void FillControls()
        {
        }
    }
}
