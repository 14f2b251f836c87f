/*
 * Binds a list of tag models to row views and keeps one selected position, painting the selected
 * card in a highlight color and every other card light gray. A click on a row records its
 * position, rebinds all rows so the old highlight clears, then raises CurrentItemSelected with the
 * tapped model as sender. The list is held by reference, so the caller's list is the one read at
 * bind and click time.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace SolmeVik.Droid.Controls
{
    public class SmartTagCollectionAdapter : RecyclerView.Adapter
    {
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
        /// -1 matches no position, so no card is highlighted until a row is clicked or the index is
        /// set.
        /// </summary>
        private int _selectedIndex = -1;

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set {
                if (_selectedIndex == value)
                {
                    return;
                }
                _selectedIndex = value;
            }
        }

        Color selectedColor;
        public Color SelectedColor
        {
            get { return selectedColor; }
            set {
                if(selectedColor == value)
                {
                    return;
                }
                selectedColor = value; 
            }
        }

        List<SmartTagModel> smartTagModels;
        readonly Context context;
        bool showCount;
        public SmartTagCollectionAdapter(Context context, List<SmartTagModel> list, bool showCount=false)
        {
            smartTagModels = list;
            this.context = context;
            this.showCount = showCount;
        }

        public override int ItemCount
        {
            get
            {
                // A null list yields zero rows instead of failing.
                return smartTagModels != null ? smartTagModels.Count : 0;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Rows come only from OnCreateViewHolder, so the cast yields a RecyclerViewHolder.
            var viewHolder = holder as RecyclerViewHolder;

            SmartTagModel smartTag = smartTagModels[position];

            viewHolder.TxtName.Text = smartTag.Name;

            bool showCount = this.showCount;
            if (showCount)
            {
                viewHolder.TxtCount.Text = smartTag.Count.ToString();
            }
            else
            {
                // Hiding the count also collapses its space in the row.
                viewHolder.TxtCount.Visibility = ViewStates.Gone;
            }

            bool isSelected = this.SelectedIndex == position;
            if (isSelected)
            {
                // A SelectedColor left at its default has ARGB 0, so the brand color resource is
                // used; for example, leaving the collection's SelectedColor unset gives
                // brand-colored selection.
                if (SelectedColor.ToArgb() != 0)
                {
                    viewHolder.CardView.SetCardBackgroundColor(this.SelectedColor);
                }
                else
                {
                    viewHolder.CardView.SetCardBackgroundColor(new Color(ContextCompat.GetColor(context, Resource.Color.brandColor)));
                }
            }
            else
            {
                viewHolder.CardView.SetCardBackgroundColor(Color.LightGray);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.tag_collection_row, parent, false);
           
            var viewHolder = new RecyclerViewHolder(itemView);

            viewHolder.ItemView.Click += (object sender, System.EventArgs e) =>
            {
                var pos = viewHolder.AdapterPosition;
                // The row may have been removed or not yet laid out, in which case it has no
                // position to select.
                if (pos == RecyclerView.NoPosition)
                    return;
                SmartTagModel smartTag = this.smartTagModels[pos];
                SelectedIndex = pos;

                // Rebinding every row repaints both the previously selected card and the new one.
                NotifyDataSetChanged();
               
                if(currentItemSelected!=null)
                      this.currentItemSelected(smartTag, pos);
            };

            return viewHolder;
        }
    }
}
