using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace SolmeVik.Droid.Core
{
    /// <summary>
    /// Base row adapter that binds a list of items to row views.
    /// </summary>
    public class BaseRowAdapter<T> : BaseAdapter<T>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRowAdapter{T}"/> class.
        /// </summary>
        /// <param name="context">Context of the row adapter.</param>
        /// <param name="connectionInfos">Items to be inserted in the row adapter.</param>
        /// <param name="dismiss">Action to be executed when dismissing the row adapter.</param>
        public BaseRowAdapter(Context context, List<T> connectionInfos, Action dismiss)
        {
            // ActivityId stays null when this constructor is used.
            this.Context = context;
            this.Datasource = connectionInfos;
            this.Dismiss = dismiss;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRowAdapter{T}"/> class.
        /// </summary>
        /// <param name="context">Context of the row adapter.</param>
        /// <param name="connectionInfos">Items to be inserted in the row adapter.</param>
        /// <param name="activityId">Activity Id that invoked this row adapter.</param>
        /// <param name="dismiss">Action to be executed when dismissing the row adapter.</param>
        public BaseRowAdapter(Context context, List<T> connectionInfos, string activityId, Action dismiss)
        {
            this.Context = context;
            this.Datasource = connectionInfos;
            this.Dismiss = dismiss;
            this.ActivityId = activityId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the layout.
        /// </summary>
        public virtual string LayoutName { get; }

        /// <summary>
        /// Returns the same value of the position param received from the GetView method of this adapter.
        /// It must be overwritten if the adapter doesn't follow the standard to get the Id from the Data Source.
        /// </summary>
        /// <param name="position">Position of the item inside of the datasource's list.</param>
        public override long GetItemId(int position)
        {
            return position;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This class never calls Dismiss; it is only stored for subclasses and callers.
        /// </summary>
        public Action Dismiss;

        /// <summary>
        /// The activity identifier.
        /// </summary>
        public string ActivityId;

        /// <summary>
        /// Gets or sets the source of the data inside of the adapter.
        /// </summary>
        public List<T> Datasource { get; set; }

        /// <summary>
        /// Gets or sets the context of the adapter.
        /// </summary>
        protected Context Context { get; set; }

        /// <summary>
        /// Returns one element from the Data Source for a specific index.
        /// </summary>
        /// <param name="position">Position of the item inside of the datasource's list.</param>
        /// <returns>Returns the element inside of the position of the list.</returns>
        public override T this[int position]
        {
            get
            {
                // Throws for positions outside the list or when Datasource is null.
                return Datasource[position];
            }
        }

        /// <summary>
        /// Gets the count of the Data Source.
        /// </summary>
        public override int Count
        {
            get
            {
                // Datasource must not be null; pass an empty list to show no rows.
                return Datasource.Count;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Instantiates the controls.
        /// </summary>
        /// <param name="position">Item position of the list.</param>
        /// <param name="convertView"></param>
        /// <param name="parent"></param>
        public virtual void InitilizeControls(int position, View convertView, ViewGroup parent) { }

        /// <summary>
        /// Gets the view of the current item inside of the data source list.
        /// </summary>
        /// <param name="position">Position of the item inside of the datasource's list.</param>
        /// <param name="convertView"></param>
        /// <param name="parent"></param>
        /// <returns>Returns the view of the current item inside the adapter list.</returns>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;

            try
            {
                // Recycled rows keep their previous item's values, so InitilizeControls must set
                // every field and not just the changed ones.
                if (row == null)
                    row = LayoutInflater.From(Context).Inflate(ResourcesUtils.GetIdentifier(Context, LayoutName, "layout"), parent, false);

                InitilizeControls(position, row, parent);
            }
            catch
            {
                throw;
            }

            return row;
        }
        #endregion
    }
}
