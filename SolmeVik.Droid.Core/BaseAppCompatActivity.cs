/*
 * Builds a base Android activity that subclasses extend by overriding its hooks. On construction
 * it fills the shared static service slots in MobileUtils and ServiceProxy when they are empty. On
 * create it inflates the layout named by LayoutName, then runs OnLoadActivity, which enables the
 * up button and calls InitPermissions and then InitControls. Subclasses record entries in the
 * permissions list and query it through HasPermission. Errors raised while inflating the menu,
 * loading the layout or running the load hooks are caught and ignored.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using SolmeVik.Droid.Core.Services;
using SolmeVik.FENVOTRO.Entity;
using SolmeVik.FENVOTRO.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVik.Droid.Core
{
	public class BaseAppCompatActivity
		: AppCompatActivity
	{
		protected List<MenuPermission> permissions;

		public BaseAppCompatActivity()
		{
			// These slots are static and shared by every activity, so only the first instance
			// creates the services and later instances reuse them.
			if (MobileUtils.ImeiService == null)
			{
				MobileUtils.ImeiService = new ImeiService();
			}
			if (MobileUtils.MobileService == null)
			{
				MobileUtils.MobileService = new MobileService();
			}
			if (ServiceProxy.CheckInternet == null)
			{
				ServiceProxy.CheckInternet = new CheckInternet();
			}
		}

		/// <summary>
		/// Método que Obtém o nome da activity.
		/// </summary>
		protected string ActivityName
		{
			get { return this.GetType().FullName; }
		}

		protected bool ActionInProgress { get; set; }

		protected virtual string LayoutName { get; set; }

		public string ActivityId { get; set; }

		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			try
			{
				// The menu resource is resolved by name at run time; if the lookup or inflation
				// throws, the menu stays as it was and InitToolBar still runs.
				MenuInflater.Inflate(ResourcesUtils.GetIdentifier(this, "ui_menu_infolist", "layout"), menu);
			}
			catch { }

			InitToolBar(menu);

			return true;
		}

		protected virtual void InitToolBar(IMenu menu)
		{

		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			try
			{
				// Skips loading when the activity has already been destroyed.
				if (!IsDestroyed)
				{
					// With no LayoutName, no content view is set, but OnLoadActivity still runs,
					// so a subclass can build its view itself.
					if (!String.IsNullOrEmpty(LayoutName))
					{
						try
						{
							// -- Inicializando o layout XML para criação da activity
							int layoutIdentifier = ResourcesUtils.GetIdentifier(this, LayoutName, "layout");
							SetContentView(layoutIdentifier);
						}
						catch { }
					}

					OnLoadActivity();
				}
			}
			catch { }

		}

		/// <summary>
		/// Permissions are recorded before controls are initialized, so InitControls can rely on
		/// HasPermission.
		/// </summary>
		protected virtual void OnLoadActivity()
		{

			if (SupportActionBar != null)
			{
				SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			}

			// -- GRAVA PERMISSÕES
			InitPermissions();

			// -- INICIALIZA COMPONENTES DE TELA
			InitControls();
		}

		public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
		}

		protected override void OnRestoreInstanceState(Bundle savedInstanceState)
		{
			base.OnRestoreInstanceState(savedInstanceState);


		}

		protected override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// The up arrow finishes this activity instead of navigating to a parent, and the item
			// is still passed to the base class.
			if (item.ItemId == Android.Resource.Id.Home)
			{
				this.Finish();
			}

			return base.OnOptionsItemSelected(item);
		}

		protected override void OnStop()
		{
			base.OnStop();
		}

		protected override void OnDestroy()
		{
			try
			{
				// -- Override esse método na activity filha e aplique qualquer mecanismo de destruição
				// -- que seja necessário em activities especificas (Ex.: componentes criados em memória)
				base.OnDestroy();
			}
			catch { }

			// Dispose runs even if the base destroy threw.
			base.Dispose();
		}

		#region Helper Methods

		/// <summary>
		/// Compares permission names by exact string equality and returns false while permissions
		/// is still null.
		/// </summary>
		public virtual bool HasPermission(string permission)
		{
			bool hasPermission = false;

			if (permissions != null)
				hasPermission = permissions.Any(e => e.Permission == permission);

			return hasPermission;
		}

		public virtual void InitControls()
		{
			//-- Para fazer validações de acesso na tela.
		}

		public virtual void InitPermissions()
		{
			//-- Para fazer validações de acesso na tela.
		}

		public virtual void CheckPermissions()
		{
			//-- Para fazer validações de acesso na tela.
		}

		public virtual bool ValidateControls()
		{
			var ok = true;

			return ok;
		}

		/// <summary>
		/// Starts the given activity type with an explicit intent that carries no extras.
		/// </summary>
		protected virtual void StartActivityIntent(Type activityType)
		{			
			Intent intent = new Intent(this, activityType);
			StartActivity(intent);
		}

		protected virtual void StartActivity<T>() where T : Activity
		{
			StartActivityIntent(typeof(T));
		}

		protected virtual void LoadData()
		{

		}

		public virtual void ClearControls()
		{

		}

		protected virtual void FillControls()
		{
			//-- Para preencher valores dos controles.
		}
		#endregion
	}
}
