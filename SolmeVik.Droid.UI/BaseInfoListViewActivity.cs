/*
 * Shows a list of rows of type T1, keeps one row highlighted as the current selection and hands it
 * back through GetSelectedRow. Each resume reloads the data. SetDatasource then clears the old
 * highlight, highlights the first row, fills a new or reused adapter and refreshes the footer
 * count. The adapter reports taps to OnButtonClickListener, which moves the highlight. A long tap
 * opens the row for viewing and a double tap or the select button calls Choose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Droid.Utils;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.UI.Interfaces;

namespace SolmeVik.Droid.UI
{
    /// <summary>
    /// Жагсаалтаас мөр сонгож сонгогдсон мөрийг дуудсан цонхонд дамжуулах Base Activity
    /// </summary>
    [Activity(Label = "Жагсаалт", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class BaseInfoListViewActivity<T1> : BaseInfoListActivity, IAdapterActionListener
        where T1 : IListViewInfo, IInfoEntity
                                                                                            {
        /// <summary>
        /// The highlighted row. Its IsClicked flag is reset before another row replaces it, so the
        /// old row loses its highlight.
        /// </summary>
        protected T1 SelectedListViewRow;
        /// <summary>
        /// Built on the first SetDatasource call. Later calls only swap its Datasource, so the
        /// ListView keeps one adapter.
        /// </summary>
        protected InfoListViewAdapter<T1> adapter;
        private SmartTextView txtFooterLeft;

        public BaseInfoListViewActivity()
        {
            LayoutName = "info_listview";
        }

        /// <summary>
        /// Хуудсанд байгаа объектуудын утгыг үүсгэх
        /// </summary>
        public override void InitControls()
        {
            base.InitControls();
            SmartButton selectButton = this.FindViewById<SmartButton>("btnSelect");
            LinearLayout llSelect = this.FindViewById<LinearLayout>("llSelect");
            txtFooterLeft = this.FindViewById<SmartTextView>("txtFooterLeft");
            if (selectButton != null)
            {
                selectButton.SetBackgroundTint("light_blue");
                selectButton.Background.SetColorFilter(new PorterDuffColorFilter(ControlUtils.BrandColor, PorterDuff.Mode.SrcAtop));
                // With no CodeEditSetSelectedObjectAction the select area is hidden, but the click
                // handler is still attached below.
                if (CodeEditSetSelectedObjectAction == null)
                {
                    ((View)llSelect).Visibility = ViewStates.Gone;
                }
                ((View)selectButton).Click += (a, b) =>
                {
                    Choose();
                };
            }
        }

        /// <summary>
        /// Жагсаалтад харагдаж буй мөрүүдийг өгөгдлөөр дамжуулан дахин харуулах
        /// </summary>
        protected override void SetDatasource<T>(List<T> list)
        {
            base.SetDatasource(list);
            List<T1> lstResult = list.Cast<T1>().ToList();

            // Unhighlights the previous row before new data arrives. On an empty list the field
            // still points at that now-unhighlighted row.
            if (SelectedListViewRow != null) SelectedListViewRow.IsClicked = false;

            if (lstResult != null && lstResult.Count > 0)
            {
                T1 first = lstResult.FirstOrDefault();
                first.IsClicked = true;
                SelectedListViewRow = first;
            }
            if (adapter != null)
            {
                adapter.Datasource = lstResult;
            }
            else
            {
                adapter = GetInfoListViewAdapter(lstResult);
                ListView.Adapter = adapter;
                adapter.SetActionButtonListener(this);
            }
            // View updates and adapter notifications are posted to the UI thread.
            RunOnUiThread(() =>
            {
                adapter.NotifyDataSetInvalidated();
                adapter.NotifyDataSetChanged();

                if (txtFooterLeft != null)
                    txtFooterLeft.Text = $"{Conversion.ToCurrencyString(lstResult.Count, 2)}";
            });

        }

        /// <summary>
        /// Subclasses override this to supply their own adapter. The default passes null as the
        /// third argument.
        /// </summary>
        protected virtual InfoListViewAdapter<T1> GetInfoListViewAdapter(List<T1> list)
        {
            return new InfoListViewAdapter<T1>(this, list, null);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Reloads every time the activity returns to the foreground, so the list reflects
            // changes made on other screens.
            LoadData();
        }

        /// <summary>
        ///  Жагсаалтын функц Choose ажиллахад дуудагдана.
        /// Сонгогдсон мөрийг буцаана
        /// </summary>
        /// <returns>Жагсаалтын мөр</returns>
        protected override IInfoEntity GetSelectedRow()
        {
            return (IInfoEntity)SelectedListViewRow;
        }

        public void OnButtonClickListener(ItemClickEventArgs e)
        {
            try
            {
                // An object of another type makes this cast throw, and the catch below shows it as
                // an error.
                T1 item = (T1)e.SelectedObject;

                if (item == null)
                    return;

                // Only "ViewClick" events change the selection; any other event type is ignored.
                if (e.EventType == "ViewClick")
                {
                    item.IsClicked = true;

                    // If the selected row has PkId 5 and row 7 is tapped, bChanged is true and row
                    // 5 is unhighlighted. Tapping row 5 again leaves it highlighted.
                    bool bChanged = (SelectedListViewRow == null) ? false : !(SelectedListViewRow.PkId == item.PkId);

                    if (bChanged)
                    {
                        SelectedListViewRow.IsClicked = false;
                        SelectedListViewRow = default(T1);
                    }

                    SelectedListViewRow = item;

                    // Redraws the rows so the moved highlight becomes visible.
                    adapter.NotifyDataSetChanged();

                    // A plain tap only selects the row. A long tap selects it and opens it in View
                    // mode, and a double tap selects it and chooses it.
                    if (e.IsLongClick)
                    {
                        ShowInfo(EntryMode.View);
                    }
                    else if (e.IsDoubleClick)
                    {
                        Choose();
                    }
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
