/*
 * Android screen that collects a support request for one company and posts it as JSON to a remote
 * support API. InitControls binds the input views, fills the reason combo box from GetReasonTypes
 * and defaults the reason to "ReasonError". OnLoadActivity reads the registry number and customer
 * name from the launching intent. The reason choice is kept in eventType and updated by the combo
 * box's selection handler. On save, OnlineServiceBaseModel builds a request from the current field
 * values and eventType, and BtnSave_Click serializes and sends it, closing the screen on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.FENVOTRO.Entity;
using Newtonsoft.Json;
using SolmeVik.FENVOTRO.Utils;
using Syncfusion.Android.ComboBox;
using Android.Widget;

namespace SolmeVik.Droid.UI
{
    [Activity(Label = "Онлайн үйлчилгээ"
        , ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden
        | ConfigChanges.ScreenSize)]
    public class OnlineServiceRequestActivity : BaseAppCompatActivity
    {
        public OnlineServiceRequestActivity()
            : base()
        {
            LayoutName = "ui_onlineservice";
            ActivityId = "OnlineServiceRequestActivity";
        }

        #region Member variables

        private SmartTextView txtCompanyRegistry;
        private SmartEditText txtName;
        private SmartEditText txtMobile;
        private SmartEditText txtPosition;
        private SmartEditText txtDescription;
        private SmartComboBox scbChoose;

        private string registryNumber;
        private string customerName;
        /// <summary>
        /// Selected reason, shared by the selection handler, the save guard and
        /// OnlineServiceBaseModel; it stays null until InitControls sets the default.
        /// </summary>
        private EventModel eventType;
        #endregion
        public string filterType = "N";

        public override void InitControls()
        {
            base.InitControls();

            txtCompanyRegistry = this.FindViewById<SmartTextView>("txtCompanyRegistry");
            txtName = this.FindViewById<SmartEditText>("txtName");
            txtMobile = this.FindViewById<SmartEditText>("txtMobile");
            txtPosition = this.FindViewById<SmartEditText>("txtPosition");
            scbChoose = this.FindViewById<SmartComboBox>("scbChoose");
            txtDescription = this.FindViewById<SmartEditText>("txtDescription");
            scbChoose.DisplayMemberPath = "Value";
            scbChoose.SelectedValuePath = "Id";
            // GetReasonTypes returns a new list on each call, so the default picked below is a
            // separate instance from the combo's items and matches them only by Id.
            scbChoose.DataSource = GetReasonTypes();

            if (this.eventType == null)
            {
                // FirstOrDefault would give null if no item had Id "ReasonError"; the list
                // contains one, so the next line can read Value.
                this.eventType = GetReasonTypes().ToList().Where(t => t.Id == "ReasonError").FirstOrDefault();
            }

            scbChoose.Text = this.eventType.Value;
            scbChoose.SelectionChanged += ScbChoose_SelectionChanged;

            var btnSave = this.FindViewById<SmartButton>("btnSave");
            btnSave.SetBackgroundTint("green");

            btnSave.Click += BtnSave_Click;

        }

        private void ScbChoose_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null value leaves the previous reason in place; a value that is not an
                // EventModel throws InvalidCastException, which the catch shows as an error.
                var selectedEventModel = (EventModel)e.Value;
                if (selectedEventModel != null)
                {
                    eventType = selectedEventModel;
                }
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Үйлдэл хийх боломжгүй байна.");
            }
            finally
            {
                UserInterfaceUtils.CloseLoading();
            }

            return;
        }

        protected override void OnLoadActivity()
        {
            base.OnLoadActivity();
            try
            {
                registryNumber = this.Intent.GetObject<string>("RegistryNumber");
                customerName = this.Intent.GetObject<string>("CustomerName");
                // A registry number of "1234567" with customer "ACME" displays "1234567-ACME";
                // with a null or empty customer name it shows just "1234567".
                txtCompanyRegistry.Text = string.Format("{0}{1}", registryNumber, string.IsNullOrEmpty(customerName) ? string.Empty : "-" + customerName);
            }
            catch (Exception ex)
            {
                UserInterfaceUtils.ShowError(this, ex, "Өгөгдлийг хайх боломжгүй байна.");
            }
        }

        private async void BtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a reason the model cannot be built, so the click does nothing and no
                // loading indicator is shown.
                if (eventType == null)
                {
                    return;
                }

                UserInterfaceUtils.ShowLoading(this);
                // The model is wrapped under a "data" property, giving a body shaped like
                // {"data":{...}}.
                var serializedData = JsonConvert.SerializeObject(new
                {
                    data = OnlineServiceBaseModel
                });

                var service = new ServiceProxy();
                var response = await service.PostAsync<OnlineServiceModel>(string.Format("http://{0}:{1}/api/solmevik/SaveOnlineSupport", "203.0.113.10", CommonConfiguration.SupportDomainPort), serializedData, "YOUR_SUPPORT_API_CREDENTIALS");

                // A non-empty Message from the server counts as a failure; it is raised as a
                // warning exception so the catch below reports it.
                if (!string.IsNullOrEmpty(response.Message))
                {
                    throw ExceptionUtils.GetWarningException(response.Message);
                }

                UserInterfaceUtils.ShowInfo(this, "Амжилт.", "Таны хүсэлт амжилттай бүртгэгдлээ. Бид удахгүй холбогдох болно.", null);
                // The screen closes only after a request is accepted.
                Finish();
            }
            catch (Exception exception)
            {
                UserInterfaceUtils.ShowError(this, exception, "Өгөгдлийг хадгалах боломжгүй байна.");
            }
        }

        /// <summary>
        /// Computed on every access from the current text fields, so it reflects the user's latest
        /// input. eventType must be non-null here. The mobile number fills both the phone and Viber
        /// fields, and the TeamViewer fields are sent empty.
        /// </summary>
        public OnlineServiceBaseModel OnlineServiceBaseModel => new OnlineServiceBaseModel
        {
            RegistryNumber = registryNumber,
            ReasonId = eventType.Id,
            ReasonText = txtDescription.Text,
            RequestEmployeeName = txtName.Text,
            RequestEmployeePhone = txtMobile.Text,
            RequestEmployeeViberPhone = txtMobile.Text,
            RequestEmployeePosition = txtPosition.Text,
            Systems = "Mobile",
            TeamViewerId = string.Empty,
            TeamViewerPassword = string.Empty,
            HardwareId = MobileUtils.GetHardwareId().Trim()
        };

        /// <summary>
        /// Builds a new list of seven reasons in a fixed order. Id is the combo's selected value
        /// and Value is its display text, as set in InitControls.
        /// </summary>
        public static List<EventModel> GetReasonTypes()
        {
            var events = new List<EventModel>();
            events.Add(new EventModel()
            {
                Id = "ReasonError",
                Value = "Алдаа"
            });
            events.Add(new EventModel()
            {
                Id = "Upgrade",
                Value = "Шинэчлэлт"
            });
            events.Add(new EventModel()
            {
                Id = "Teaching",
                Value = "Сургалт зөвлөгөө"
            });
            events.Add(new EventModel()
            {
                Id = "IT",
                Value = "IT"
            });
            events.Add(new EventModel()
            {
                Id = "Other",
                Value = "Бусад"
            });
            events.Add(new EventModel()
            {
                Id = "Install",
                Value = "Суурилуулалт"
            });
            events.Add(new EventModel()
            {
                Id = "Format",
                Value = "Формат",
            });
            return events;
        }

        /// <summary>
        /// Pair of a reason key (Id) and the label shown to the user (Value).
        /// </summary>
        public class EventModel
        {
            public string Id { get; set; }
            public string Value { get; set; }
        }
    }
}
