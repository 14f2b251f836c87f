/*
 * Shows a list of documents in a ListView and tracks one row as selected through its IsClicked
 * flag. SetDatasource marks the first row of each new list as selected, builds a fresh adapter and
 * registers this activity as the adapter's action listener. Row clicks then arrive in
 * OnButtonClickListener, which moves the selection, and GetSelectedRow hands the current row back
 * to the base activity.
 */
using Android.Content;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.Droid.UI
{
    public class BaseDocumentListViewActivity<T1> : BaseDocumentListActivity, IAdapterActionListener
        where T1 : IDocumentListModel, IListViewInfo
    {
        protected T1 SelectedListViewRow;
        protected DocumentListViewAdapter<T1> adapter;

        public BaseDocumentListViewActivity()
        {
            LayoutName = "ui_basedocument_listview";
        }

        public override void InitControls()
        {
            base.InitControls();
        }

        /// <summary>
        /// Subclasses override this to supply a specialised adapter; the default passes null as the
        /// third argument.
        /// </summary>
        protected virtual DocumentListViewAdapter<T1> GetDocumentListViewAdapter(List<T1> list)
        {
            return new DocumentListViewAdapter<T1>(this, list, null);
        }

        /// <summary>
        /// Each item is cast to T1, so a list holding other types throws InvalidCastException here.
        /// For example, with three rows the first gets IsClicked true and becomes
        /// SelectedListViewRow; with an empty list the old row is unmarked but stays referenced.
        /// </summary>
        protected override void SetDatasource<T>(List<T> list)
        {
            base.SetDatasource(list);
            List<T1> datasource = list.Cast<T1>().ToList();

            // The old row is cleared first so it is not left marked if that same object appears in
            // the new list.
            if (SelectedListViewRow != null)
                SelectedListViewRow.IsClicked = false;

            if (datasource?.Count > 0)
            {
                var tempSelectedRow = datasource.FirstOrDefault();
                tempSelectedRow.IsClicked = true;
                SelectedListViewRow = tempSelectedRow;
            }

            // A new adapter is built on every call, replacing the previous one.
            adapter = GetDocumentListViewAdapter(datasource);

            ListView.Adapter = adapter;
            adapter.NotifyDataSetChanged();
            adapter.NotifyDataSetInvalidated();
            // The listener is attached to the new adapter each time, since the old adapter's
            // registration is lost with it.
            adapter.SetActionButtonListener(this);
        }

        protected override IDocumentListModel GetSelectedRow()
        {
            return SelectedListViewRow;
        }

        public virtual void OnButtonClickListener(SolmeVik.FENVOTRO.Common.ItemClickEventArgs e)
        {
            try
            {
                var item = (T1)e.SelectedObject;

                if (item == null)
                    return;

                // Only "ViewClick" events change the selection; any other event type is ignored.
                if (e.EventType == "ViewClick")
                {
                    item.IsClicked = true;
                    // Rows are compared by DocumentPkId, so clicking the already selected document
                    // keeps it marked.
                    if (SelectedListViewRow != null && SelectedListViewRow.DocumentPkId != item.DocumentPkId)
                        SelectedListViewRow.IsClicked = false;

                    SelectedListViewRow = item;
                    adapter.NotifyDataSetChanged();
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a failed cast of SelectedObject, is shown to the user
                // instead of ending the activity.
                UserInterfaceUtils.ShowError(this, ex, "Алдаа");
            }
        }
    }
}
