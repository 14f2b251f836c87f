/*
 * Fills list rows with rewarded employees, showing a photo, name, department, position and a
 * reward period whose wording depends on the reward type. It has no filter, so the list copied in
 * the constructor stays the only data for Count, the indexer and GetView.
 */
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

using Java.Lang;

using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;

namespace SolmeVik.HREmployeeMobile
{
	public class RewardedEmployeeListAdapter : BaseAdapter<RewardedEmployeeModel>
	{
		private List<RewardedEmployeeModel> items;
		readonly Activity _context;

		public RewardedEmployeeListAdapter(Activity context, List<RewardedEmployeeModel> rewardedEmployees)
		{
			// ToList copies the incoming list, so the caller's later changes do not alter the
			// rows.
			items = rewardedEmployees.ToList();
			_context = context;
		}
		public override long GetItemId(int position)
		{
			return position;
		}
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// A recycled row view is reused, and its child views are looked up again on each call.
			View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.rewardedEmployeeList, null);
			var item = items[position];
			SmartImageView photo = view.FindViewById<SmartImageView>(Resource.Id.imageView);
			Droid.Controls.SmartTextView txtEmployeeName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtEmployeeName);
			Droid.Controls.SmartTextView txtDepartment = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtDepartment);
			Droid.Controls.SmartTextView txtPositionName = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtPositionName);
			Droid.Controls.SmartTextView txtDescription = view.FindViewById<Droid.Controls.SmartTextView>(Resource.Id.txtRewardedDate);
			
            if (item.ImageUrl != null)
			{
				string imageUrl = $"http://{ApplicationController.CurrentConnectionInfo.ApplicationServer}:{ApplicationController.CurrentConnectionInfo.ApplicationPort}/{item.ImageUrl}";
				FFImageLoading.ImageService.Instance.LoadUrl(imageUrl).Into(photo);
			}
			else
			{
				// Rows with no image URL fall back to the bundled default employee picture.
				photo.SetImageResource(Resource.Drawable.employee);
			}
			txtEmployeeName.Text = item.EmployeeName;
			txtDepartment.Text = item.DepartmentName;
			txtPositionName.Text = item.PositionName;

			// The comparison is exact and case-sensitive, so any other RewardType value, including
			// null, takes the year-only branch.
			if (item.RewardType == "EmployeeOfMonth")
			{
				// The month is an integer, so it prints without a leading zero; for example, month
				// 3 shows as 3.
				txtDescription.Text = $"Огноо: {item.RewardedDate.Year} оны {item.RewardedDate.Month} сар";
			}
			else
			{
				txtDescription.Text = $"Он: {item.RewardedDate.Year}";
			}
			
			return view;
		}

        public override int Count
        {
            get { return items.Count; }
        }

        public override RewardedEmployeeModel this[int position]
        {
            get { return items[position]; }
        }
    }
}
