#pragma warning disable 1591

namespace SolmeVik.HREmployeeMobile {
	
	
	/// <summary>
	///  Contains references to all resources in the application ( .xml / .axml files )
	/// </summary>
	public partial class Resource {
		
		public partial class Color {
			/// <summary>
			/// Asks the Xamarin.Android runtime to update resource id values before this class is
			/// first used.
			/// </summary>
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			/// <summary>
			/// The private constructor prevents instances, because the class only holds resource
			/// ids.
			/// </summary>
			private Color()
			{
			}
		}
	}
}
#pragma warning restore 1591
