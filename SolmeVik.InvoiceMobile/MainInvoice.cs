/*
 * Edits an issued invoice: header fields (dates, number, customer, employee, bank account) plus a
 * list of item lines shown in a list view. The class overrides DocumentActivity hooks.
 * PrepareDataSource registers empty models, and SetModel parses loaded JSON into them.
 * BindDataSources attaches the line list to an adapter. FillControls copies the header into
 * controls; ValidateControls and FillModel check the controls and copy them back. BindDataSources
 * needs InitControls to have found the list view first, and listItemLine is the same list object
 * stored under "IssuedInvoiceLine", so item picks and row buttons change that model directly.
 * RefreshData recomputes the shown totals after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;
using SolmeVik.Droid.Controls;
using SolmeVik.Droid.Controls.Inherited;
using SolmeVik.Droid.Core;
using SolmeVik.Droid.UI;
using SolmeVik.InvoiceMobile.BusinessLogic;
using SolmeVik.InvoiceMobile.BusinessLogic.Common;
using SolmeVik.InvoiceMobile.Entity;
using SolmeVik.InvoiceMobile.Entity.Interfaces;
using SolmeVik.FENVOTRO.Application;
using SolmeVik.FENVOTRO.Common;
using SolmeVik.FENVOTRO.Entity;
using Exception = System.Exception;

namespace SolmeVik.InvoiceMobile
{
	/// <summary>
	/// Implements IAdapterActionButtonListener so the line adapter can route its per-row plus,
	/// minus and delete buttons to OnButtonClickListener.
	/// </summary>
	[Activity (Label = "Нэхэмжлэл", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainInvoice : DocumentActivity, IAdapterActionButtonListener
	{
		/// <summary>
		/// Fixed identifiers for the base class: layout name, activity id and document type;
		/// FillModel writes the same "IssuedInvoice" type onto the header.
		/// </summary>
		public MainInvoice ()
		{
			LayoutName = "main_invoice";
			ActivityId = "AddInvoice";
			DocumentType = "IssuedInvoice";
		}

		private SmartTabView tabView;

		private SmartListView lvDocumentLine;

		private SmartDateEdit dteDocumentDate;
		private SmartDateEdit dteDueDate;

		private SmartEditText txtDocumentNumber;
		private SmartEditText txtTaxCustomerId;
		private SmartEditText txtName;
		private SmartEditText txtEmail;
		private SmartEditText txtPhoneNumber;

		private CodeEdit cdeCustomer;
		private CodeEdit cdeEmployee;
		private CodeEdit cdeBank;

		private SmartTextView txtTotalAmount;
		private SmartTextView txtTotalQty;
		private SmartTextView lblName;
		private SmartTextView lblEmail;
		private SmartTextView lblMobile;
		private SmartTextView lblCustomer;

		private ItemDiscountDialog itemDiscountDialog;

		private ChooseItemAdapter itemAdapter;
		/// <summary>
		/// Set in BindDataSources to the list stored in Models; null before that, which RefreshData
		/// checks.
		/// </summary>
		private List<IssuedInvoiceLine> listItemLine;

		private ImageButton btnTaxIdSearch;
		private ImageButton btnTaxIdConfirm;

		/// <summary>
		/// Both totals are summed from the lines on every read, so they always match the current
		/// lines; reading them while listItemLine is null makes LINQ throw ArgumentNullException.
		/// </summary>
		decimal TotalVatAmount
		{
			get { return listItemLine.Sum(a => a.VatAmount); }
		}

		decimal TotalAmount
		{
			get { return listItemLine.Sum(a => a.Amount); }
		}
		public override DateTime DocumentDate
		{
			get { return dteDocumentDate.DateTime; }
			set { dteDocumentDate.EditValue = value; }
		}

		public override string DocumentNumber
		{
			get { return txtDocumentNumber.Text; }
			set { txtDocumentNumber.Text = value; }
		}

		public DateTime DueDate
		{
			get { return dteDueDate.DateTime; }
			set { dteDueDate.EditValue = value; }
		}

		/// <summary>
		/// No backing field: the value lives in the code edit control, and setting it fills the
		/// control by primary key.
		/// </summary>
		public long CustomerPkId
		{
			get { return cdeCustomer.SolmeVik.PkId; }
			set { cdeCustomer.FillByPkId (value); }
		}

		public long BankAccountPkId
		{
			get { return cdeBank.SolmeVik.PkId; }
			set { cdeBank.FillByPkId (value); }
		}

		public long EmployeePkId
		{
			get { return cdeEmployee.SolmeVik.PkId; }
			set { cdeEmployee.FillByPkId (value); }
		}

		/// <summary>
		/// The two keys added here are the names SetModel, BindDataSources, FillControls and
		/// FillModel look up.
		/// </summary>
		protected override void PrepareDataSource ()
		{
			HasJournal = true;
			base.PrepareDataSource ();

			Models.Add ("IssuedInvoiceHeader", new IssuedInvoiceHeader ());
			Models.Add ("IssuedInvoiceLine", new List<IssuedInvoiceLine> ());
		}

		/// <summary>
		/// Reads the line model again rather than keeping an old reference, because SetModel
		/// replaces the list object.
		/// </summary>
		public override void BindDataSources (Dictionary<string, object> dataSources)
		{
			try
			{
				// The 'as' cast gives null if the model is not a List<IssuedInvoiceLine>;
				// RefreshData then does nothing.
				listItemLine = Models ["IssuedInvoiceLine"] as List<IssuedInvoiceLine>;

				itemAdapter = new ChooseItemAdapter (this, listItemLine, null);
				itemAdapter.SetActionButtonListener (this);
				this.lvDocumentLine.Adapter = itemAdapter;
				RefreshData ();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Loaded models arrive as sequences whose elements' ToString() text is parsed with
		/// Json.NET. For the header only the first element is used, so an empty sequence throws
		/// from First(). Other model names go to the base.
		/// </summary>
		protected override void SetModel (string modelName, object model)
		{
			if (modelName == "IssuedInvoiceHeader")
			{
				Models [modelName] = JsonConvert.DeserializeObject<IssuedInvoiceHeader> ((model as IEnumerable<object>).First ().ToString ());
				return;
			}

			if (modelName == "IssuedInvoiceLine")
			{
				IEnumerable<object> e = model as IEnumerable<object>;
				// ToList builds a new list that replaces the placeholder from PrepareDataSource.
				Models [modelName] = e.Select (a =>
					{
						var q = JsonConvert.DeserializeObject<IssuedInvoiceLine> (a.ToString ());
						a = q;
						return (object) q;
					}).Cast<IssuedInvoiceLine> ().ToList ();
				return;
			}

			base.SetModel (modelName, model);
		}

		/// <summary>
		/// Finds every control, wires the click handlers, builds the two tabs and limits the three
		/// lookups to the current organization. Any failure is shown as an error dialog instead of
		/// propagating, which leaves the remaining fields null.
		/// </summary>
		public override void InitControls ()
		{
			try
			{
				base.InitControls ();

				dteDocumentDate = FindViewById<SmartDateEdit> (Resource.Id.dteDocumentDate);
				txtDocumentNumber = FindViewById<SmartEditText> (Resource.Id.txtDocumentNumber);
				dteDueDate = FindViewById<SmartDateEdit> (Resource.Id.dteDueDate);

				lvDocumentLine = FindViewById<SmartListView> (Resource.Id.lvItemLine);

				cdeCustomer = FindViewById<CodeEdit> (Resource.Id.cdeCustomer);

				txtTotalAmount = FindViewById<SmartTextView> (Resource.Id.txtTotalAmount);
				txtTotalQty = FindViewById<SmartTextView> (Resource.Id.txtTotalQty);
				ImageButton btnAdd = FindViewById<ImageButton> (Resource.Id.btnAdd);
				ImageButton btnSearch = FindViewById<ImageButton> (Resource.Id.btnSearch);
				cdeEmployee = FindViewById<CodeEdit> (Resource.Id.cdeEmployee);
				cdeBank = FindViewById<CodeEdit> (Resource.Id.cdeBank);
				txtTaxCustomerId = FindViewById<SmartEditText> (Resource.Id.txtTaxCustomerId);
				txtName = FindViewById<SmartEditText> (Resource.Id.txtName);
				txtEmail = FindViewById<SmartEditText> (Resource.Id.txtEmail);
				txtPhoneNumber = FindViewById<SmartEditText> (Resource.Id.txtPhoneNumber);
				lblName = FindViewById<SmartTextView> (Resource.Id.lblName);
				lblEmail = FindViewById<SmartTextView> (Resource.Id.lblEmail);
				lblMobile = FindViewById<SmartTextView> (Resource.Id.lblMobile);
				lblCustomer = FindViewById<SmartTextView> (Resource.Id.lblCustomer);

				btnTaxIdSearch = FindViewById<ImageButton> (Resource.Id.btnTaxIdSearch);
				btnTaxIdConfirm = FindViewById<ImageButton> (Resource.Id.btnConfirm);
				// The confirm button runs the tax-id lookup; the search button runs the clearing
				// handler.
				btnTaxIdConfirm.Click += TxtTaxCustomerId_KeyPress;
				btnTaxIdSearch.Click += BtnClear_Click;

				SmartButton btnSave = FindViewById<SmartButton> (Resource.Id.btnSave);

				FloatingActionButton fab = FindViewById<FloatingActionButton> (Resource.Id.fab);
				fab.Click += btnAdd_Click;

				btnSave.Click += BtnSave_Click;

				LinearLayout lytGeneralSection = FindViewById<LinearLayout> (Resource.Id.lytMain);
				LinearLayout lytItemSection = FindViewById<LinearLayout> (Resource.Id.lytItems);
				tabView = FindViewById<SmartTabView> (Resource.Id.tabViewMainInvoice);

				// Both sections are made visible before the tab view receives them as pages.
				lytGeneralSection.Visibility = lytItemSection.Visibility = ViewStates.Visible;
				tabView.AddTabView ("Ерөнхий мэдээлэл", lytGeneralSection);
				tabView.AddTabView ("Бараа", lytItemSection);

				cdeCustomer.SolmeVik.CodeEditId = "CustomerIM";
				// Each lookup is filtered by a criteria string built from the organization key,
				// e.g. PkId 5 gives "OrganizationPkId = 5".
				cdeCustomer.SolmeVik.Criteria = $"OrganizationPkId  = {InvoiceUtils.CurrentOrganization.PkId}";

				cdeEmployee.SolmeVik.CodeEditId = "Employee";
				cdeEmployee.SolmeVik.Criteria = $"OrganizationPkId = {InvoiceUtils.CurrentOrganization.PkId}";

				cdeBank.SolmeVik.CodeEditId = "BankAccount";
				cdeBank.SolmeVik.Criteria = $"OrganizationPkId = {InvoiceUtils.CurrentOrganization.PkId}";

				// Every date change requests a new number, while a long press on the number field
				// does so only when the field is empty.
				dteDocumentDate.EditValueChanged += ((a, e) => { GetNextDocumentNumber (); });

				txtDocumentNumber.LongClick += ((a, e) =>
				{
					if (string.IsNullOrEmpty (DocumentNumber))
					{
						GetNextDocumentNumber ();
					}
				});
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// With a non-empty tax id, the name returned by the business logic is filled in. In either
		/// case the typed name, email and phone fields replace the customer picker. As an async
		/// void handler, its try/catch is the only place its errors surface.
		/// </summary>
		private async void TxtTaxCustomerId_KeyPress (object sender, EventArgs e)
		{
			try
			{
				InvoiceMobileBusinessLogic bo = new InvoiceMobileBusinessLogic ();
				if (!string.IsNullOrEmpty (txtTaxCustomerId.Text))
				{
					txtName.Text = await bo.GetTaxCustomerNameSearch (txtTaxCustomerId.Text);
				}

				txtName.Visibility = lblName.Visibility = txtEmail.Visibility = lblEmail.Visibility = txtPhoneNumber.Visibility = lblMobile.Visibility = ViewStates.Visible;
				lblCustomer.Visibility = cdeCustomer.Visibility = ViewStates.Gone;
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Reverses the tax-id lookup: it empties the typed fields and brings the customer picker
		/// back.
		/// </summary>
		private void BtnClear_Click (object sender, EventArgs e)
		{
			try
			{
				txtTaxCustomerId.Text = "";
				txtName.Text = "";
				txtEmail.Text = "";
				txtPhoneNumber.Text = "";

				txtName.Visibility = lblName.Visibility = txtEmail.Visibility = lblEmail.Visibility = txtPhoneNumber.Visibility = lblMobile.Visibility = ViewStates.Gone;
				lblCustomer.Visibility = cdeCustomer.Visibility = ViewStates.Visible;
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}
		/// <summary>
		/// The due date defaults to three days after the document date, e.g. a document dated the
		/// 10th is due on the 13th.
		/// </summary>
		public override void ClearControls ()
		{
			try
			{
				base.ClearControls ();

				DueDate = DocumentDate.AddDays (3);

				cdeCustomer.Clear ();
				cdeEmployee.Clear ();
				cdeBank.Clear ();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// ActionInProgress is true while the header is copied in, so CalcItem ignores changes made
		/// in that span. The number is set after the date, so if the date change requests a new
		/// number, the header's number still wins. Date and number are then locked.
		/// </summary>
		protected override void FillControls ()
		{
			try
			{
				base.FillControls ();

				ActionInProgress = true;

				IssuedInvoiceHeader header = (IssuedInvoiceHeader) Models ["IssuedInvoiceHeader"];
				DocumentDate = header.DocumentDate;
				DocumentNumber = header.DocumentNumber;

				DueDate = header.DueDate;
				CustomerPkId = header.CustomerPkId;
				EmployeePkId = header.EmployeePkId;
				BankAccountPkId = header.BankAccountPkId;

				dteDocumentDate.Enabled = txtDocumentNumber.Enabled = false;

				ActionInProgress = false;
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// After the base checks, the bank, then the employee, then at least one item line are
		/// checked. Each check runs only if the previous ones passed, so at most one warning shows.
		/// </summary>
		public override bool ValidateControls ()
		{
			bool result = base.ValidateControls ();
			Document documentHeader = (Document) Models ["Document"];

			if (result && !cdeBank.IsExists)
			{
				UserInterfaceUtils.ShowWarning (this, "Төлбөр хийх банк сонгоогүй байна!", "Анхааруулга", null);
				result = false;
			}

			if (result && !cdeEmployee.IsExists)
			{
				UserInterfaceUtils.ShowWarning (this, "Нэхэмжлэх бичсэн сонгоогүй байна!", "Анхааруулга", null);
				result = false;
			}

			if (result)
			{
				if (listItemLine == null || !listItemLine.Any ())
				{
					UserInterfaceUtils.ShowWarning (this, "Бараа сонгоогүй байна!", "Анхааруулга", null);
					result = false;
				}
			}

			return result;
		}

		/// <summary>
		/// The totals are summed from the lines at this moment, and PaymentStatus and DocumentType
		/// are fixed values. The organization comes from the current organization, not from a
		/// control.
		/// </summary>
		public override void FillModel ()
		{
			try
			{
				base.FillModel ();

				Document document = (Document) Models ["Document"];
				IssuedInvoiceHeader header = (IssuedInvoiceHeader) Models ["IssuedInvoiceHeader"];

				header.DocumentPkId = PkId;
				header.DocumentDate = DocumentDate;
				header.DocumentNumber = DocumentNumber;
				header.DueDate = DueDate;
				header.CustomerPkId = CustomerPkId;
				header.EmployeePkId = EmployeePkId;
				header.OrganizationPkId = InvoiceUtils.CurrentOrganization.PkId;
				header.BankAccountPkId = BankAccountPkId;
				header.DocumentType = "IssuedInvoice";
				header.PaymentStatus = "S";
				header.TotalAmount = TotalAmount;
				header.VatAmount = TotalVatAmount;
				header.Status = GetEntryStatus ();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Stores SetSelectedItem in BaseInfoListActivity's static callback, then opens the item
		/// list with the "Item" lookup id.
		/// </summary>
		void btnAdd_Click (object sender, EventArgs e)
		{
			try
			{
				BaseInfoListActivity.SetSelectedObjectAction = SetSelectedItem;
				ActivityUtils.StartActivity (typeof (ItemListActivity), this, new Dictionary<string, object> ()
				{
					{"CodeEditId", "Item"}
				});
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}
		private async void BtnSave_Click (object sender, EventArgs e)
		{
			try
			{
				await Save ();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}
		/// <summary>
		/// After the base save completes, shows loading and sends invoices for this customer with
		/// the current time as both dates. It disposes the business object, then opens
		/// MainActivity.
		/// </summary>
		public override async Task AfterSave ()
		{
			await base.AfterSave ();
			UserInterfaceUtils.ShowLoading (this);

			using (InvoiceMobileBusinessLogic bo = new InvoiceMobileBusinessLogic ())
			{
				await bo.SendInvoice (DateTime.Now, DateTime.Now, CustomerPkId);
			}

			ActivityUtils.StartActivity<MainActivity> (this, null);
		}
		/// <summary>
		/// Selections that are not ItemView are ignored. A new item gets a line with a fresh key,
		/// EntityValue.ONE as quantity and the sale price as Price, Amount and PayAmount, marked
		/// ADDED. A repeat pick adds to Qty and Amount only, leaving PayAmount unchanged.
		/// </summary>
		void SetSelectedItem (object obj)
		{
			ItemView item = obj as ItemView;

			if (item == null)
			{
				return;
			}

			IssuedInvoiceLine row = listItemLine.FirstOrDefault (x => x.ItemPkId == item.PkId);
			if (row == null)
			{
				row = new IssuedInvoiceLine ()
				{
					ItemPkId = item.PkId,
					ItemId = item.Id,
					ItemName = item.Name,
					Qty = (decimal) EntityValue.ONE,
					Price = item.SalePrice, //Одоо үнэ
					Amount = item.SalePrice * (decimal) EntityValue.ONE,
					PayAmount = item.SalePrice * (decimal) EntityValue.ONE,
					Status = EntityStatus.ADDED
				};
				row.PkId = EntityUtils.CreateNewPkId ();
				row.DocumentPkId = PkId;

				listItemLine.Add (row);
			}
			else
			{
				row.Qty += (decimal) EntityValue.ONE;
				row.Amount += item.SalePrice * (decimal) EntityValue.ONE;
				row.Status = EntityStatus.ModifyStatus (row.Status);
			}

			// A new adapter is built and the listener attached again after every pick.
			itemAdapter = new ChooseItemAdapter (this, listItemLine, null);

			lvDocumentLine.Adapter = itemAdapter;
			itemAdapter.SetActionButtonListener (this);

			RefreshData ();
		}

		/// <summary>
		/// Notifies the current adapter and recomputes total quantity and amount through the
		/// QtyToText and AmountToText formatters. Skipped while listItemLine is null.
		/// </summary>
		public void RefreshData ()
		{
			try
			{
				if (listItemLine != null)
				{
					itemAdapter.NotifyDataSetChanged ();
					itemAdapter.NotifyDataSetInvalidated ();

					txtTotalQty.Text = string.Format ("{0}", listItemLine.Sum (a => a.Qty).QtyToText ());
					txtTotalAmount.Text = string.Format ("{0}", TotalAmount.AmountToText ());
				}
			}
			catch (Exception e)
			{
				UserInterfaceUtils.ShowError (this, e, "Алдаа");
			}
		}

		/// <summary>
		/// Removes the line only after the user confirms. Lines not marked ADDED are also put in
		/// Models["Deleted"] with status DELETED; ADDED lines are only removed from the list.
		/// </summary>
		void DeleteItem (IssuedInvoiceLine model)
		{
			try
			{
				if (model != null)
				{
					UserInterfaceUtils.ShowQuestion (this, "Сонгогдсон барааг устгахдаа итгэлтэй байна уу?", "Асуулт",
						() =>
						{
							if (model.Status != EntityStatus.ADDED)
							{
								var deleted = Models ["Deleted"] as List<object>;

								deleted.Add (model);
								model.Status = EntityStatus.DELETED;
							}
							listItemLine.Remove (model);
							RefreshData ();
						}, null, null);
				}
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Adds q to Qty, marks the row modified and clamps at zero; e.g. Qty 0 with q -1 becomes
		/// -1, then 0.
		/// </summary>
		void ChangeQty (IssuedInvoiceLine row, decimal q)
		{
			if (row == null)
			{
				return;
			}

			row.Qty += q;
			row.Status = EntityStatus.ModifyStatus (row.Status);

			if (row.Qty < 0)
			{
				row.Qty = 0;
			}

			RefreshData ();
		}

		/// <summary>
		/// Amount is changed and clamped on its own, apart from Qty; e.g. Amount 500 with q -1500
		/// becomes 0.
		/// </summary>
		void ChangeAmount (IssuedInvoiceLine row, decimal q)
		{
			if (row == null)
			{
				return;
			}

			row.Amount += q;

			if (row.Amount < 0)
			{
				row.Amount = 0;
			}

			RefreshData ();
		}

		/// <summary>
		/// Plus and minus change the quantity by one and the amount by one unit price. For example,
		/// Qty 2, Price 1500 and Amount 3000 become Qty 1 and Amount 1500 after a minus. Event
		/// types other than the three listed do nothing.
		/// </summary>
		public void OnButtonClickListener (ItemClickEventArgs e)
		{
			IssuedInvoiceLine row = e.SelectedObject as IssuedInvoiceLine;

			if (row == null)
			{
				return;
			}

			switch (e.EventType)
			{
				case "QtyPlus":
					ChangeQty (row, 1);
					ChangeAmount (row, row.Price);
					break;
				case "QtyMinus":
					ChangeQty (row, -1);
					ChangeAmount (row, -row.Price);
					break;
				case "Delete":
					DeleteItem (row);
					break;
			}
		}
		/// <summary>
		/// Returns at once when there are no lines. Otherwise it opens a discount dialog over all
		/// lines. On close, the totals are refreshed and a confirmed dialog has its
		/// discount-changed flag cleared. The Closed handler is attached after Show.
		/// </summary>
		void InvoiceDocumentActivity_ItemTapped (object sender, EventArgs e)
		{
			try
			{
				if (listItemLine == null || listItemLine.Count == 0)
				{
					return;
				}

				itemDiscountDialog = null;
				itemDiscountDialog = new ItemDiscountDialog (this, true, listItemLine);

				itemDiscountDialog.Show ();

				itemDiscountDialog.Closed += (s, args) =>
				{
					RefreshData ();

					if(itemDiscountDialog.isConfirmed)
						itemDiscountDialog.isDiscountChanged = false;
				};
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Refreshes the totals when a quantity dialog closes.
		/// </summary>
		void SaleItemQtyDialog_Closed (object sender, EventArgs e)
		{
			try
			{
				RefreshData ();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}

		/// <summary>
		/// Ignored while FillControls is copying the header. For the four listed field names, the
		/// line list is passed to InventoryUtils.CalcItem. For every field name, the controls are
		/// then refilled from the header.
		/// </summary>
		protected void CalcItem (string fieldName, object value)
		{
			try
			{
				if (ActionInProgress)
				{
					return;
				}

				if (fieldName == "HASCITYTAX" || fieldName == "HASVAT" || fieldName == "BASEPRICE" || fieldName == "QTY")
				{
					InventoryUtils.CalcItem ((ICalculatableItem) (object) listItemLine, fieldName, value);
				}
				FillControls ();
			}
			catch (Exception ex)
			{
				UserInterfaceUtils.ShowError (this, ex, "Алдаа");
			}
		}
	}
}
