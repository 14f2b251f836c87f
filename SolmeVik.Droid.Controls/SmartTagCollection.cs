/*
 * A horizontal list of tags that builds a fresh adapter from its public settings and relays that
 * adapter's selection event to its own subscribers. Callers set ListSource, SelectedItemIndex,
 * SelectedColor and ShowCount, then call RefreshData; changes made afterwards take effect only on
 * the next RefreshData.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;

namespace SolmeVik.Droid.Controls
{
    public class SmartTagCollection:RecyclerView
    {
        Context context;

        public SmartTagCollection(Context context) : base(context)
        {
            this.context = context;
            InitData();
        }
	
		public SmartTagCollection(Context context, IAttributeSet attrs):base(context,attrs)
		{
			this.context = context;
			InitData();
		}
		    
		public SmartTagCollection(Context context, IAttributeSet attrs, int defStyle): base(context, attrs, defStyle)
		{
			this.context = context;
			InitData();
		}

        event EventItemSelector currentItemSelected;
        public event EventItemSelector CurrentItemSelected
        {
            add
            {
                currentItemSelected += value;
            }
            remove
            {
                currentItemSelected -= value;
            }
        }

        /// <summary>
        /// Every constructor calls this, so rows always sit side by side in one horizontally
        /// scrolling line.
        /// </summary>
        void InitData()
        {
            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(context);
            linearLayoutManager.Orientation = LinearLayoutManager.Horizontal;
            SetLayoutManager(linearLayoutManager);
        }

        List<SmartTagModel> listSource;
        public List<SmartTagModel> ListSource
        {
            get { return listSource; }
            set { listSource = value; }
        }

        /// <summary>
        /// -1 selects no row; row clicks change the adapter's own index, not this field, so a later
        /// RefreshData restores this value.
        /// </summary>
        public int SelectedItemIndex = -1;

        public Color SelectedColor;

        public bool ShowCount = false;

        public void RefreshData()
        {
            SmartTagCollectionAdapter adapter;
            // With no list, the current adapter, if any, stays in place.
            if (ListSource == null)
                return;
            adapter = new SmartTagCollectionAdapter(context, ListSource, ShowCount);
            adapter.SelectedIndex = SelectedItemIndex;
            adapter.SelectedColor = SelectedColor;
            adapter.CurrentItemSelected += Adapter_CurrentItemSelected;
            SetAdapter(adapter);
        }

        /// <summary>
        /// Passes on the tapped model as sender, together with its position.
        /// </summary>
        void Adapter_CurrentItemSelected(object sender, int index)
        {
            if (currentItemSelected != null)
                currentItemSelected(sender, index);
        }
    }
}
