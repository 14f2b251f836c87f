/*
 * Fills list rows with an employee's contact entries. Each row shows the entry's type label, its
 * value and an icon chosen from the type code. Rows come from a private copy of the list passed to
 * the constructor. Recycled views are reused when the list view supplies them.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Application;
using Syncfusion.Data;
using System;
using System.Collections.Generic;
using System.Linq;
namespace SolmeVik.HREmployeeMobile.Adapters
{
    public class EmployeeCommunicationAdapter : BaseAdapter<EmployeeCommunication>
    {
        private List<EmployeeCommunication> items;
        private readonly Activity _context;

        public EmployeeCommunicationAdapter()
        {
        }

        public EmployeeCommunicationAdapter(Activity context, List<EmployeeCommunication> list) 
        {
            // The list is copied, so the adapter keeps its own snapshot of the caller's entries.
            items = list.ToList();
            _context = context;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused when offered; otherwise the contact row layout is inflated.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.employee_info_communication_row,
               null);
            var employee = items[position];

            var name = view.FindViewById<SmartTextView>(Resource.Id.communicationNameText);
            var imageView = view.FindViewById<SmartImageView>(Resource.Id.communicationTypeImageView);
            var value = view.FindViewById<SmartTextView>(Resource.Id.communicationValueText);

            name.Text = employee.CommunicationTypeStr;
            // Every entry type shows its value from PhoneNumber, including e-mail and messenger
            // entries.
            value.Text = employee.PhoneNumber;

            // The checks run in order, and the first match wins. Any type containing "Number", or
            // exactly "ContactPerson", gets the call icon. "Email" anywhere gives the mail icon,
            // and exactly "MessengerId" gives the messenger icon. Every other type falls to the
            // link icon.
            if (employee.CommunicationType.Contains("Number") || employee.CommunicationType == "ContactPerson")
            {
                imageView.SetImageResource(Resource.Drawable.call);
            }
            else if (employee.CommunicationType.Contains("Email"))
            {
                imageView.SetImageResource(Resource.Drawable.mail);
            }
            else if (employee.CommunicationType == "MessengerId")
            {
                imageView.SetImageResource(Resource.Drawable.messenger);
            }
            else
            {
                imageView.SetImageResource(Resource.Drawable.app_link);
            }

            return view;
        }

        public override int Count
        {
            // Count is read from the copied list, so it changes only when a new adapter is built.
            get { return items.Count; }
        }

        public override EmployeeCommunication this[int position]
        {
            get { return items[position]; }
        }

        public override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
        }
    }
}
