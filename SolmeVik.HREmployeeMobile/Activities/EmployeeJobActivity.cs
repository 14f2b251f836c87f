/*
 * Shows an employee's job and leave figures as a read-only form. OnCreate builds a LinearLayout
 * and an SfDataForm in code, with no layout resource, and then calls LoadData. LoadData fetches an
 * EmployeeJobModel, places the form in the layout, binds the model to it and makes the layout the
 * content view. DataForm_AutoGeneratingDataFormItem handles each form item generated from a model
 * property. It sets the item read-only, gives known property names a label, editor and group, and
 * hides all other properties.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.HREmployeeMobile.BusinessLogic;
using SolmeVik.HREmployeeMobile.Entity;
using SolmeVik.FENVOTRO.Common;
using Syncfusion.Android.DataForm;

namespace SolmeVik.HREmployeeMobile.Activities
{
    /// <summary>
    /// Ерөнхий мэдээлэл дэлгэц.
    /// </summary>
    [Activity(Label = "Ерөнхий мэдээлэл", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class EmployeeJobActivity : BaseAppCompatActivity
    {
        /// <summary>
        /// Ажлын мэдээлэл модел.
        /// </summary>
        private EmployeeJobModel model;

        /// <summary>
        /// DataForm.
        /// </summary>
        private SfDataForm dataForm;

        /// <summary>
        /// LinearLayout.
        /// </summary>
        private LinearLayout linearLayout;

        /// <summary>
        /// Дэлгэц үүсгэх.
        /// </summary>
        /// <param name="savedInstanceState">Bundle.</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Both views are created before LoadData, which adds the form to the layout and shows
            // the layout.
            base.OnCreate(savedInstanceState);

            this.linearLayout = new LinearLayout(this);
            this.dataForm = new SfDataForm(this);

            this.LoadData();
        }

        /// <summary>
        /// Өгөгдөл татах.
        /// </summary>
        protected override async void LoadData()
        {
            try
            {
                UserInterfaceUtils.ShowLoading(this);

                // This placeholder is replaced by the awaited result from GetEmployeeJob.
                this.model = new EmployeeJobModel();

                using (var businessLogic = new HREmployeeMobileBusinessLogic())
                {
                    this.model = await businessLogic.GetEmployeeJob();
                }

                // The form is added and the content view set only after a successful fetch; if
                // loading fails, the error is shown and the layout is never displayed.
                this.linearLayout.SetPadding(10, 30, 30, 30);
                this.linearLayout.AddView(this.dataForm);
                // The fetched model becomes the form's data object; the handler below sets up each
                // generated item.
                this.dataForm.DataObject = this.model;
                this.dataForm.AutoGeneratingDataFormItem += this.DataForm_AutoGeneratingDataFormItem;
                this.dataForm.LabelPosition = Syncfusion.Android.DataForm.LabelPosition.Top;
                this.SetContentView(this.linearLayout);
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
        /// Datafromruu hiij bui hesgiig uurchlunu.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">AutoGeneratingDataFormItemEventArgs.</param>
        private void DataForm_AutoGeneratingDataFormItem(object sender, AutoGeneratingDataFormItemEventArgs e)
        {
            if (e.DataFormItem != null)
            {
                // Every item is made read-only first, hidden ones included, so nothing on this
                // form can be edited.
                e.DataFormItem.IsReadOnly = true;

                // Each known property name gets a Mongolian label. Names that are not listed fall
                // through to the final else and are hidden.
                if (e.DataFormItem.Name == "Id")
                {
                    e.DataFormItem.LabelText = "Код:";
                }
                else if (e.DataFormItem.Name == "Name")
                {
                    e.DataFormItem.LabelText = "Нэр:";
                }
                else if (e.DataFormItem.Name == "ParentName")
                {
                    e.DataFormItem.LabelText = "Эцэг/эх/-ийн нэр:";
                }
                else if (e.DataFormItem.Name == "RegistryNumber")
                {
                    e.DataFormItem.LabelText = "Регистрийн №:";
                }
                else if (e.DataFormItem.Name == "OrganizationName")
                {
                    // Organisation, division, department and position names use a multiline
                    // editor, so long names wrap instead of being cut off.
                    e.DataFormItem.LabelText = "Компани:";
                    e.DataFormItem.Editor = "MultilineText";
                }
                else if (e.DataFormItem.Name == "DivisionName")
                {
                    e.DataFormItem.LabelText = "Салбар:";
                    e.DataFormItem.Editor = "MultilineText";
                }
                else if (e.DataFormItem.Name == "DepartmentName")
                {
                    e.DataFormItem.LabelText = "Хэлтэс тасаг:";
                    e.DataFormItem.Editor = "MultilineText";
                }
                else if (e.DataFormItem.Name == "PositionName")
                {
                    e.DataFormItem.LabelText = "Албан тушаал:";
                    e.DataFormItem.Editor = "MultilineText";
                }
                else if (e.DataFormItem.Name == "PositionRankName")
                {
                    e.DataFormItem.LabelText = "Зэрэг:";
                    e.DataFormItem.Editor = "MultilineText";
                }
                else if (e.DataFormItem.Name == "PositionLevelName")
                {
                    e.DataFormItem.LabelText = "Мэргэжлийн зэрэглэл:";
                    e.DataFormItem.Editor = "MultilineText";
                }
                else if (e.DataFormItem.Name == "PossibleVacationDay")
                {
                    e.DataFormItem.LabelText = "Амрах боломжтой хоног:";
                }
                else if (e.DataFormItem.Name == "DayOffVacation")
                {
                    e.DataFormItem.LabelText = "Амарсан хоног:";
                }
                else if (e.DataFormItem.Name == "LeftDays")
                {
                    e.DataFormItem.LabelText = "Үлдсэн хоног:";
                }
                else if (e.DataFormItem.Name == "HireDateString")
                {
                    e.DataFormItem.LabelText = "Ажилд орсон огноо:";
                }
                else
                {
                    // Any property not named above is hidden, so a new model property stays off
                    // the screen until it is given a label here.
                    e.DataFormItem.IsVisible = false;
                }

                // Grouping is a separate check from the labels. HireDateString goes to one group
                // and the three vacation-day counts to another. Every other item, hidden ones
                // included, falls into "Алба, ажил".
                if (e.DataFormItem.Name == "HireDateString")
                {
                    e.DataFormItem.GroupName = "Ажилд орсон, гарсан";
                }
                else if (e.DataFormItem.Name == "PossibleVacationDay" ||
                         e.DataFormItem.Name == "DayOffVacation" ||
                         e.DataFormItem.Name == "LeftDays")
                {
                    e.DataFormItem.GroupName = "Ээлжийн амралт";
                }
                else
                {
                    e.DataFormItem.GroupName = "Алба, ажил";
                }
            }
        }
    }
}
