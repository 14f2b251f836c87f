/*
 * Caches the card and the two text views of one inflated tag row so binding can set them without
 * repeated lookups; the adapter's OnCreateViewHolder builds it and OnBindViewHolder fills it.
 */
using Android.Support.V7.Widget;
namespace SolmeVik.Droid.Controls
{
    public class RecyclerViewHolder : RecyclerView.ViewHolder
    {
        public RecyclerViewHolder(Android.Views.View itemView)
            : base(itemView)
        {
            // Lookups run once per inflated row; a view missing from the layout leaves its
            // property null.
            CardView = itemView.FindViewById<CardView>(Resource.Id.cardView);
            TxtName = itemView.FindViewById<SmartTextView>(Resource.Id.txtName);
            TxtCount = itemView.FindViewById<SmartTextView>(Resource.Id.txtCount);
        }

        private CardView _cardView;
        public CardView CardView
        {
            get { return _cardView; }
            private set { _cardView = value; }
        }

        private SmartTextView _txtName;
        public SmartTextView TxtName
        {
            get { return _txtName; }
            private set { _txtName = value; }
        }

        private SmartTextView _txtCount;
        public SmartTextView TxtCount
        {
            get { return _txtCount; }
            private set
            {
                _txtCount = value;
            }
        }
    }
}
