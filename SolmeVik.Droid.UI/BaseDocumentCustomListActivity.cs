/*
 * Generic document list screen that shows rows of type T1 through a DocumentListViewAdapter and
 * reacts to the per-row action buttons. SetDatasource casts the incoming list to T1 and builds the
 * adapter through an overridable factory. It attaches the adapter to ListView and registers this
 * activity as the adapter's button listener. Row "Edit" events call Edit at once. "Delete" events
 * call Delete only after the user confirms a question dialog. Failures are shown as an error
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.Droid.UI.Interfaces;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.Droid.UI
{
    public class BaseDocumentCustomListActivity<T1> : BaseDocumentListActivity, IAdapterActionListener where T1:IListViewInfo,IDocumentListModel
    {
        /// <summary>
        /// Set before Edit or Delete runs, so those handlers and later code can see which row was
        /// acted on.
        /// </summary>
        protected T1 SelectedListViewRow;
        protected DocumentListViewAdapter<T1> adapter;
        public BaseDocumentCustomListActivity() : base()
        {
            LayoutName = "ui_basedocument_listview";
        }
        public override void InitControls()
        {
            base.InitControls();
           
        }

        public virtual void OnButtonClickListener(ItemClickEventArgs e)
        {
            try
            {
                object selectedObject = e.SelectedObject;
                // If the object is not a T1, the cast throws and the catch below shows an error
                // dialog.
                T1 selected = (T1)selectedObject;
                if (selected != null)
                {
                    this.SelectedListViewRow = selected;
                    // Event types other than "Edit" and "Delete" only update SelectedListViewRow.
                    if (e.EventType == "Edit")
                    {

                        this.Edit(selected);
                    }
                    else if (e.EventType == "Delete")
                    {
                        // Delete runs only from the confirmation callback. Cancelling leaves the
                        // row unchanged.
                        UserInterfaceUtils.ShowQuestion(this, "Устгахдаа итгэлтэй байна уу?", "Асуулт", delegate ()
                        {
                            this.Delete(selected);
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this,ex,"Алдаа");
            }
        }


        protected virtual DocumentListViewAdapter<T1> GetDocumentListViewAdapter(List<T1> list)
        {
            return new DocumentListViewAdapter<T1>(this, list);
        }
        protected override void SetDatasource<T>(List<T> list)
        {
            base.SetDatasource<T>(list);
            // Cast throws if any element is not a T1. The base call above has already run by then.
            var l = list.Cast<T1>().ToList();
            adapter = GetDocumentListViewAdapter(l);
            this.ListView.Adapter = adapter;
            // The listener is registered after the adapter is attached, so button clicks reach
            // OnButtonClickListener on this activity.
            adapter.SetActionButtonListener(this);
            adapter.NotifyDataSetChanged();
            adapter.NotifyDataSetInvalidated();
        }
    }
}
