/*
 * Binds document rows to the ui_basedocument_listview_row layout: the base row adapter does its
 * setup first, then the row's ll_main container is shaded as selected or unselected from the
 * item's IsClicked flag. Touch handling on that container is wired only when the custom permission
 * button mode is off.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Common.Interfaces;

namespace SolmeVik.Droid.UI.Adapters
{
    public class DocumentListViewAdapter<T> : BaseListViewRowAdapter<T> where T: IListViewInfo, IDocumentListModel
    {
        public DocumentListViewAdapter(Context context, List<T> listModels, Action dismiss = null) : base(context, listModels, dismiss)
        {
        }

        public DocumentListViewAdapter(Context context, List<T> listModels, string activityId, Action dismiss = null) : base(context, listModels, activityId, dismiss)
        {
        }

        public override string LayoutName => "ui_basedocument_listview_row";

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);
            var llMain = ResourcesUtils.FindViewById<LinearLayout>(convertView, "ll_main");

            var item = Datasource[position];
            // A null entry in the data source gets the unselected background instead of reading
            // IsClicked.
            if (item != null)
            {
                llMain.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, item.IsClicked ? "click_list_white_selected" : "click_list_white", "Drawable"));
            }
            else
            {
                llMain.SetBackgroundResource(ResourcesUtils.GetIdentifier(Context, "click_list_white", "Drawable"));
            }

            // When ControlUtils.IsUseCustomPermissionButton is set, no touch listener is added
            // here, so this adapter gives the row no ViewClick handling.
            if (llMain != null && !SolmeVik.FENVOTRO.Droid.Utils.ControlUtils.IsUseCustomPermissionButton)
            {
                AddTouchListener(llMain, "ViewClick", position);
            }
        }
    }
}
