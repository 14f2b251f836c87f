/*
 * Defines the Android screens for entering and listing customers and employees, plus a list of
 * unpaid issued invoices. Each entry activity sets, in its constructor, the ids, layout and model
 * type that its base class reads. It then overrides hooks: InitControls binds views, FillControls
 * copies the Model into them, ValidateControls checks input, and FillModel writes the views back
 * into the Model. Each list activity filters rows by the current organization's PkId and builds
 * its row adapter through GetInfoListViewAdapter, and its add button opens the matching entry
 * activity. The invoice list fetches documents for a date range and customer asynchronously and
 * shows totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.Droid.UI.Adapters;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.InvoiceMobile.Entity.BusinessModel;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Common.Interfaces;
using SolmeVik.FENVOTRO.Entity;
using Application = Android.App.Application;
using Environment = System.Environment;
using View = Android.Views.View;

namespace SolmeVik.InvoiceMobile
{
    /// <summary>
    /// Listing ScreenSize, KeyboardHidden and Orientation makes Android deliver those changes to
    /// the running activity instead of recreating it, so the bound fields and typed input survive
    /// rotation; StateAlwaysHidden keeps the soft keyboard closed when the screen opens.
    /// </summary>
    [Android.App.ActivityAttribute(Label = "Харилцагчийн мэдээлэл", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden)]
    public class CustomerActivity : BaseInfoActivity
    {
        /// <summary>
        /// The base class reads these values; ModelType must be Customer so that the casts of Model
        /// in FillControls and FillModel succeed.
        /// </summary>
        public CustomerActivity()
        {
            ActivityId = "CustomerList";
            LayoutName = "add_customer";
            ModelName = "Customer";
            ModelType = typeof(Customer);
        }
		
		/// <summary>
		/// These view fields stay null until InitControls binds them, so FillControls, FillModel
		/// and ValidateControls can only run after InitControls.
		/// </summary>
		private SmartEditText txtRegistryNumber;
        private SmartEditText txtWorkNumber;
        private SmartEditText txtEmail;
        private SmartEditText txtPhoneNumber;
        private SmartEditText txtAddress;
        private SmartEditText txtName;
        private SmartEditText txtId;
        private SmartEditText txtTaxCustomerId;
        private SmartSpinner spIsCitizen;
        private SmartButton btnSave;
        private ImageButton btnTaxIdSearch;
        private ImageButton btnTaxIdConfirm;

        public override void InitControls()
        {
            // Base initialisation runs first, so the lookups below find views in the layout the
            // base class set up.
            base.InitControls();
            txtRegistryNumber = FindViewById<SmartEditText>(Resource.Id.txtRegistryNumber);
            txtEmail = FindViewById<SmartEditText>(Resource.Id.txtEmail);
            txtPhoneNumber = FindViewById<SmartEditText>(Resource.Id.txtPhoneNumber);
            txtName = FindViewById<SmartEditText>(Resource.Id.txtName);
            txtId = FindViewById<SmartEditText>(Resource.Id.txtId);
            txtTaxCustomerId = FindViewById<SmartEditText>(Resource.Id.txtTaxCustomerId);
            txtWorkNumber = FindViewById<SmartEditText>(Resource.Id.txtWorkNumber);
            txtAddress = FindViewById<SmartEditText>(Resource.Id.txtAddress);
            spIsCitizen = FindViewById<SmartSpinner>(Resource.Id.spIsCitizen);
            btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
			btnTaxIdSearch = FindViewById<ImageButton>(Resource.Id.btnTaxIdSearch);
            btnTaxIdConfirm = FindViewById<ImageButton>(Resource.Id.btnTaxIdConfirm);
            
            btnSave.SetBackgroundTint("@color/brandColor");
            //Сонгох input-ий datasource-ийг тогтоож өгнө. (static)
            List<string> isCitizen = BusinessLogic.Common.Tools.GetIsCitizen();
            // FillControls and FillModel map spinner position 0 to "O" and position 1 to "P", so
            // the order of the list from GetIsCitizen must match that mapping.
            ArrayAdapter<string> isCitizenAdapter = new ArrayAdapter<string>(this,
                Android.Resource.Layout.SimpleSpinnerItem, isCitizen);
            spIsCitizen.Adapter = isCitizenAdapter;
            // The confirm button fills the name from the entered tax id, and the search button
            // clears both fields; the handler names do not match the buttons they are attached to.
            btnTaxIdConfirm.Click += TxtTaxCustomerId_KeyPress;
            btnTaxIdSearch.Click += BtnClear_Click;
        }

        /// <summary>
        /// Base validation gates every check here, and the else-if chain reports only the first
        /// failure in the order name, email empty, email format, phone. For example, with both name
        /// and email empty, only the name warning appears. A badly formatted email sets an inline
        /// Error on the field instead of showing a dialog.
        /// </summary>
        public override bool ValidateControls()
        {
            bool isValid = base.ValidateControls();
            if (isValid && txtName.Length() == 0)
            {
                isValid = false;
                UserInterfaceUtils.ShowWarning(this, "Байгууллага хоосон байж болохгүй!", "Анхааруулга");
            }
            else if (isValid && txtEmail.Length() == 0)
            {
                isValid = false;
                UserInterfaceUtils.ShowWarning(this, "Имэйл хоосон байж болохгүй!", "Анхааруулга");
            }
            else if (isValid && !InvoiceUtils.IsValidEmailAddress(txtEmail.Text))
            {
                isValid = false;
                txtEmail.Error = "Та имэйл хаягаа зөв оруулна уу.";
            }
            else if (isValid && txtPhoneNumber.Length() == 0)
            {
                isValid = false;
                UserInterfaceUtils.ShowWarning(this, "Гар утас хоосон байж болохгүй!", "Анхааруулга");
            }

            return isValid;
        }

        /// <summary>
        /// This is an async void event handler, so the try/catch is the only place where a failure
        /// of the awaited lookup is caught and shown. With an empty tax id nothing happens and the
        /// name keeps its current text; otherwise the returned name replaces whatever the user
        /// typed.
        /// </summary>
        private async void TxtTaxCustomerId_KeyPress(object sender, EventArgs e)
        {
            try
            {
                var invoiceclass = new InvoiceMobileBusinessLogic();
                 
                if (!string.IsNullOrEmpty(txtTaxCustomerId.Text))
                {
                    txtName.Text = await invoiceclass.GetTaxCustomerName(txtTaxCustomerId.Text);
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Empties the tax id and name together so that a new tax id can be entered and looked up
        /// again.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            try
            {
                txtTaxCustomerId.Text = "";
                txtName.Text = "";
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        protected override void FillControls()
        {
            base.FillControls();
            // The tax id field shows RegistryNumber, and FillModel writes that same field back
            // into both Id and RegistryNumber, so the value round-trips. The work number field is
            // bound to Mobile.
            Customer customer = Model as Customer;
            txtEmail.Text = customer.Email;
            txtAddress.Text = customer.Address;
            txtWorkNumber.Text = customer.Mobile;
            txtPhoneNumber.Text = customer.PhoneNumber;
            txtTaxCustomerId.Text = customer.RegistryNumber;
            // Any IsCitizen value other than "O" or "P" leaves the spinner at its current
            // selection.
            if(customer.IsCitizen == "O")
                spIsCitizen.SetSelection(0);
            else if(customer.IsCitizen == "P")
                spIsCitizen.SetSelection(1);

        }

        /// <summary>
        /// The base runs first, and then this method overwrites the customer fields from the views
        /// and adds fixed values. Exceptions are shown to the user here instead of being passed on.
        /// </summary>
        protected override void FillModel()
        {
            try
            {
                base.FillModel();
                Customer customer = (Customer)Model;
                InvoiceMobileBusinessLogic invoiceclass = new InvoiceMobileBusinessLogic();
                // Id and RegistryNumber both come from the tax id field, so the two always hold
                // the same text after saving.
                customer.Id = txtTaxCustomerId.Text;
                // These region keys, CustomerType, ActiveStatus and CustomerGroupPkId are
                // constants, so every customer saved from this screen gets the same values
                // whatever address was typed.
                customer.AimagPkId = 1512121212120000001;
                customer.SoumPkId = 1512121212120000004;
                customer.KhorooPkId = 111051;
                customer.CustomerType = "C";
                customer.RegistryNumber = txtTaxCustomerId.Text;
                customer.Address = txtAddress.Text;
                customer.Mobile = txtWorkNumber.Text;
                customer.Email = txtEmail.Text;
                customer.PhoneNumber = txtPhoneNumber.Text;
                customer.ActiveStatus = "Y";
                customer.OrganizationPkId = InvoiceUtils.CurrentOrganization.PkId;
                // Positions other than 0 and 1, such as -1 when nothing is selected, leave
                // IsCitizen as it was.
                if (spIsCitizen.SelectedItemPosition == 0)
                    customer.IsCitizen = "O";
                else if (spIsCitizen.SelectedItemPosition == 1)
                    customer.IsCitizen = "P";

                customer.CustomerGroupPkId = 3;

                // New entries are marked ADDED and all other entry modes MODIFIED; the persistence
                // step that reads this status is not in this file.
                customer.Status = EntryMode == EntryMode.New ? EntityStatus.ADDED : EntityStatus.MODIFIED;
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            // LoadData runs after base loading, so the Model the base prepared is in place before
            // it is used.
            LoadData();
        }

        /// <summary>
        /// Touches that reach the activity, meaning those no child view consumed, close the
        /// keyboard before normal handling goes on.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            CloseKeyboard();
            return base.OnTouchEvent(e);
        }
        
        private void CloseKeyboard()
        {
            // Hiding through the decor view's window token works whichever field has focus; flag 0
            // applies no extra conditions.
            InputMethodManager im = (InputMethodManager)GetSystemService(InputMethodService);
            im.HideSoftInputFromWindow(Window.DecorView.WindowToken, 0);
        }
    }

    // Үйл ажиллагааны жагсаалт класс
    [Android.App.ActivityAttribute(Label = "Харилцагчийн жагсаалт", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation)]
        public class CustomerListActivity : BaseInfoListViewActivity<Customer>
        {
            /// <summary>
            /// Criteria is built once here from the current organization's PkId, so
            /// CurrentOrganization must already be set when the activity is created. A later change
            /// of organization does not affect this instance.
            /// </summary>
            public CustomerListActivity()
            {
                ActivityId = "CustomerList";
                LayoutName="infolist";
                ListModelName = "Customer";
                ModelName = "Customer";
                EntryFormType = typeof(CustomerActivity);
                Criteria =String.Format("OrganizationPkId = {0}", InvoiceUtils.CurrentOrganization.PkId);
            }

            public override void InitControls()
            {
                try
                {
                    base.InitControls();
                    FloatingActionButton btnAdd = FindViewById<FloatingActionButton>(Resource.Id.btnAdd);
                    // StateHidden keeps the keyboard closed when the list opens, because the list
                    // layout has no field that needs it.
                    this.Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);
                    btnAdd.Click += btnAdd_Click;
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex);
                }
        }

        void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the customer entry screen from this list.
                ActivityUtils.StartActivity(typeof(CustomerActivity),this);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        protected override InfoListViewAdapter<Customer> GetInfoListViewAdapter(List<Customer> list)
        {
            // The adapter gets no dismiss action, because this list is a full screen and not a
            // popup.
            return new CustomerListViewAdapter(this, list, null);
        }
    }

    /// <summary>
    /// Fills each customer row from the "customer_list_row" layout by looking up views through
    /// string ids.
    /// </summary>
    public class CustomerListViewAdapter : InfoListViewAdapter<Customer>
    {
        public CustomerListViewAdapter(Context context, List<Customer> listModels, Action dismiss) : base(context, listModels, dismiss)
        {
        }

        public override string LayoutName => "customer_list_row";

        public override void InitilizeControls(int position, View convertView, ViewGroup parent)
        {
            base.InitilizeControls(position, convertView, parent);

            // Views are found by name, and each one is null-checked, so the row layout can leave
            // any of them out without an exception.
            SmartTextView txtName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCustomerName");
            SmartTextView txtRegistry = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCustomerRegistry");
            SmartTextView txtMobile = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtCustomerMobile");

            // The position given by the list view indexes straight into the adapter's data source.
            Customer customer = Datasource[position];
            
            if (txtName != null)
            {
                txtName.Text = customer.Name;
            }

            if (txtRegistry != null)
            {
                txtRegistry.Text = customer.RegistryNumber;
            }
            
            if (txtMobile != null)
            {
                txtMobile.Text = customer.PhoneNumber;
            }
        }
    }
    // /Үйл ажиллагааны жагсаалт класс

    [Android.App.ActivityAttribute(Label = "Ажилтны мэдээлэл", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation, WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden)]
    public class EmployeeActivity : BaseInfoActivity
    {
        /// <summary>
        /// Same pattern as CustomerActivity: ModelType Employee makes the casts of Model in
        /// FillControls and FillModel valid.
        /// </summary>
        public EmployeeActivity()
        {
            ActivityId = "EmployeeList";
            LayoutName = "add_employee";
            ModelName = "Employee";
            ModelType = typeof(Employee);
        }
		
		/// <summary>
		/// OnActivityResult uses this request code to tell the image picker's result apart from
		/// other results.
		/// </summary>
		public static readonly int pickImageId = 1000;
        private ImageView imgSignature;
        private SmartButton btnSave;
        private SmartButton btnGallery;
        private Dialog imageChoosePopUp;
        private SmartEditText txtId;
        private SmartEditText txtName;
        /// <summary>
        /// Holds the current signature image, whether loaded from the model or picked by the user;
        /// FillModel turns it into bytes, and null clears the stored signature.
        /// </summary>
        private Bitmap bitmapImage;

        public override void InitControls()
        {
            base.InitControls();
            imgSignature = FindViewById<ImageView>(Resource.Id.imgSignature);
            btnSave = FindViewById<SmartButton>(Resource.Id.btnSave);
            btnSave.SetBackgroundTint("@color/brandColor");
            txtId = FindViewById<SmartEditText>(Resource.Id.txtId);
            txtName = FindViewById<SmartEditText>(Resource.Id.txtName);
            // Tapping the signature image itself opens the picker; btnGallery is never bound.
            imgSignature.Click += BtnGallery_Click;
        }

        private void BtnGallery_Click(object sender, EventArgs e)
        {
            try
            {
                // Replaces the activity's Intent property with a picker intent that accepts any
                // image type; the chooser lets the user pick the app.
                Intent = new Intent();
                Intent.SetType("image/*");
                Intent.SetAction(Intent.ActionGetContent);
                StartActivityForResult(Intent.CreateChooser(Intent, "Зураг сонгох"), pickImageId);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг татах боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }
        }
        /// <summary>
        /// Only results that carry this screen's request code, an OK result and a content URI are
        /// handled. A cancelled pick leaves the previous bitmap and image unchanged.
        /// </summary>
        [System.Obsolete]
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == pickImageId)
            {

                if ((resultCode == Result.Ok) && (data != null) && (data.Data != null))
                {
                    // Below Android P the bitmap is read through MediaStore; from P on,
                    // ImageDecoder is used. Both paths go through ResizeBitmap before being stored
                    // and shown.
                    if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.P)
                    {
                        // this is the older api where getBitmap() is deprecated
                        bitmapImage = ResizeBitmap(MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data));
                        
                        imgSignature.SetImageBitmap(bitmapImage);

                    }
                    else
                    {
                        ImageDecoder.Source source = ImageDecoder.CreateSource(ContentResolver, data.Data);
                        bitmapImage = ResizeBitmap(ImageDecoder.DecodeBitmap(source));
                        imgSignature.SetImageBitmap(bitmapImage);
                    }
                }
            }
        }
        
        /// <summary>
        /// A stored Signature is turned into base64 text and decoded back into a bitmap. A null
        /// signature leaves the image view and bitmapImage as they are.
        /// </summary>
        protected override void FillControls()
        {
            base.FillControls();
            Employee employee = Model as Employee;
            if (employee.Signature != null)
            {

                bitmapImage = ResourcesUtils.Base64ToBitmap(Convert.ToBase64String(employee.Signature));
                imgSignature.SetImageBitmap(bitmapImage);
            }

        }

        protected override void FillModel()
        {
            try
            {
                base.FillModel();
                Employee employee = (Employee)Model;
                // Id is taken from the name field, so the employee's Id is whatever name was
                // typed.
                employee.Id = txtName.Text;
                employee.OrganizationPkId = InvoiceUtils.CurrentOrganization.PkId;
                if (bitmapImage != null)
                {
                    // The bitmap is encoded to base64 and then decoded into the raw bytes stored
                    // on the entity.
                    var base64String = ResourcesUtils.BitmapToBase64(bitmapImage);
                    employee.Signature = Convert.FromBase64String(base64String);
                }
                else
                {
                    employee.Signature = null;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex);
            }
        }

        /// <summary>
        /// Scales images wider than 400 pixels down to that width and keeps the aspect ratio;
        /// narrower images are returned as the same instance.
        /// </summary>
        private Bitmap ResizeBitmap(Bitmap bitmapImage)
        {
            int desiredWidth = 400;
            if (bitmapImage.Width > desiredWidth)
            {
                // Decimal division keeps the ratio exact to 28 digits, and the int cast truncates.
                // For example, 1200x900 gives 400/1200 = 0.333…, and 900 × 0.333… = 299.999…, so
                // the height becomes 299.
                decimal scale = (decimal)desiredWidth / (decimal)bitmapImage.Width;
                int newHeight = (int)((decimal)bitmapImage.Height * scale);
                return Bitmap.CreateScaledBitmap(bitmapImage, desiredWidth, newHeight, true);
            }
            
            return bitmapImage;
        }

        /// <summary>
        /// Only the name is required; base validation must pass first.
        /// </summary>
        public override bool ValidateControls()
        {
            bool isValid = base.ValidateControls();
            if (isValid && txtName.Length() == 0)
            {
                isValid = false;
                UserInterfaceUtils.ShowWarning(this, "Нэр хоосон байж болохгүй!", "Анхааруулга");
            }

            return isValid;
        }

        /// <summary>
        /// Touches not consumed by a child view hide the keyboard, as in CustomerActivity.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            CloseKeyboard();
            return base.OnTouchEvent(e);
        }

        private void CloseKeyboard()
        {
            InputMethodManager im = (InputMethodManager)GetSystemService(InputMethodService);
            im.HideSoftInputFromWindow(Window.DecorView.WindowToken, 0);
        }

    }

    // Үйл ажиллагааны жагсаалт класс
    [Android.App.ActivityAttribute(Label = "Ажилтны жагсаалт", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation)]
        public class EmployeeListActivity : BaseInfoListViewActivity<Employee>
        {
            /// <summary>
            /// Criteria captures the current organization's PkId at construction, as in
            /// CustomerListActivity.
            /// </summary>
            public EmployeeListActivity()
            {
                ActivityId = "EmployeeList";
                ListModelName = "Employee";
                ModelName = "Employee";
                LayoutName="infolist";
                EntryFormType = typeof(EmployeeActivity);
                Criteria =String.Format("OrganizationPkId = {0}", InvoiceUtils.CurrentOrganization.PkId);
            }

            public override void InitControls()
            {
                try
                {
                    base.InitControls();
                    FloatingActionButton btnAdd = FindViewById<FloatingActionButton>(Resource.Id.btnAdd);
                    this.Window.SetSoftInputMode(Android.Views.SoftInput.StateHidden);
                    btnAdd.Click += btnAdd_Click;
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex);
                }
            }

            void btnAdd_Click(object sender, EventArgs e)
            {
                try
                {
                    // Opens the employee entry screen from this list.
                    ActivityUtils.StartActivity(typeof(EmployeeActivity),this);
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex);
                }
            }

            protected override InfoListViewAdapter<Employee> GetInfoListViewAdapter(List<Employee> list)
            {
                return new EmployeeListViewAdapter(this, list, null);
            }
        }

        /// <summary>
        /// Fills each employee row with the name from the "employee_list_row" layout; if that view
        /// is missing, the row is left blank.
        /// </summary>
        public class EmployeeListViewAdapter : InfoListViewAdapter<Employee>
        {
            public EmployeeListViewAdapter(Context context, List<Employee> listModels, Action dismiss) : base(context, listModels, dismiss)
            {
            }

            public override string LayoutName => "employee_list_row";

            public override void InitilizeControls(int position, View convertView, ViewGroup parent)
            {
                base.InitilizeControls(position, convertView, parent);

                SmartTextView txtName = ResourcesUtils.FindViewById<SmartTextView>(convertView, "txtEmployeeName");
                
                Employee employee = Datasource[position];
                
                if (txtName != null)
                {
                    txtName.Text = employee.Name;
                }
            }
        }
    // /Үйл ажиллагааны жагсаалт класс

        [Activity(Label = "Төлөгдөөгүй нэхэмжлэл")]
        public class IssuedInvoiceListActivity : DocumentListActivity
        {
            /// <summary>
            /// Rows open MainInvoice as their entry screen.
            /// </summary>
            public IssuedInvoiceListActivity()
            {
                LayoutName = "invoicedocument_list";
                ActivityId = "IssuedInvoiceList";
                EntryActivityType = typeof(MainInvoice);
            }

            private CodeEdit cdeCustomer;

            // делгэц дээр харагддаг шошгод авна
            private SmartTextView txtTotalQty;
            private SmartTextView txtTotalAmount;
            private SmartButton btnFilter;
            private long organizationPkId;

            public ImageView ivNoData;

            public override void InitControls()
            {
                try
                {
                    base.InitControls();
                    cdeCustomer = FindViewById<CodeEdit>(Resource.Id.cdeCustomer);
                    txtTotalQty = FindViewById<SmartTextView>(Resource.Id.txtTotalQty);
                    txtTotalAmount = FindViewById<SmartTextView>(Resource.Id.txtTotalAmount);
                    btnFilter = FindViewById<SmartButton>(Resource.Id.btnFilter);
                    btnFilter.SetBackgroundTint("@color/brandColor");
                    // Limits the customer picker to the current organization's customers; its
                    // selected PkId is passed as a filter in LoadData.
                    cdeCustomer.CodeEditId = "CustomerIM";
                    cdeCustomer.Criteria = String.Format("OrganizationPkId = {0}",InvoiceUtils.CurrentOrganization.PkId);
                    
                    // ivNoData is bound here but not changed by LoadData.
                    ivNoData = FindViewById<ImageView>(Resource.Id.ivNoData);

                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex);
                }
            }

            public string paymentStatus;

            // Өгөгдөл татах үе
            protected override async void LoadData()
            {
                // Shows loading, then asks the business logic for documents between the filter's
                // begin and end dates for the chosen customer; dteFilterDate and lvDocument come
                // from the base class. The finally block closes the loading indicator on success,
                // on an exception and on the early return.
                try
                {
                    UserInterfaceUtils.ShowLoading(this);
                    // The using block disposes the business logic object after the awaited call
                    // finishes.
                    using (var businessLogic = new InvoiceMobileBusinessLogic())
                    {
                        var invoiceDocument = await businessLogic.GetInvoiceDocumentList(dteFilterDate.BeginDate, dteFilterDate.EndDate,cdeCustomer.PkId);

                        // A null result leaves the previous adapter and totals on screen.
                        if(invoiceDocument != null)
                        {
                            var adapter = new InvoiceDocumentListAdapter(this, invoiceDocument, null);
                            lvDocument.Adapter = adapter;
                            adapter.NotifyDataSetChanged();
                            adapter.NotifyDataSetInvalidated();
                            // The activity handles the row action buttons, which route deletions
                            // through DeleteDocument.
                            adapter.SetActionButtonListener(this);

                            // The quantity sums only rows with PaymentStatus "S", but the amount
                            // sums all rows. For example, rows (S, qty 3, 100) and (other, qty 2,
                            // 50) give quantity 3 and amount 150.
                            txtTotalQty.Text = String.Format("{0}", BusinessLogic.Common.Tools.QtyToText(invoiceDocument.Where(a => a.PaymentStatus == "S").Sum(a => a.TotalQty)));
                            txtTotalAmount.Text =  String.Format("{0}", BusinessLogic.Common.Tools.AmountToText(invoiceDocument.Sum(a => a.TotalAmount)));
                        }
                        return;
                    }
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this,ex);
                }
                finally
                {
                    UserInterfaceUtils.CloseLoading();
                }
            }

            protected override void DeleteDocument(IDocumentListModel selectedRow)
            {
                try
                {
                    // Rows that are null or have DocumentPkId 0 are ignored, so the base delete
                    // only sees saved documents.
                    if (selectedRow == null || selectedRow.DocumentPkId == 0)
                        return;
                    InvoiceDocumentListModel invoice = selectedRow as InvoiceDocumentListModel;

                        // The base class performs the delete itself; errors are shown to the user
                        // here.
                        base.DeleteDocument(selectedRow);
                }
                catch (Exception ex)
                {
                    UserInterfaceUtils.ShowError(this, ex);
                }
            }
        }


}
