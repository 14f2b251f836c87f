/*
 * Holds descriptive settings for an application: company, application and product names, window
 * caption, version string, hardware identifier and development type. All are plain read-write
 * properties with no validation, so any value, including null, is accepted. Each parameterised
 * constructor fills the names, caption and version. The hardware identifier and development type
 * keep their defaults until set through their properties.
 */
namespace SolmeVik.FENVOTRO.Application
{
	using System;
	using SolmeVik.FENVOTRO.Common;
	using SolmeVik.FENVOTRO.Common.Enums;
	using SolmeVik.FENVOTRO.Common.Interfaces;
	using SolmeVik.FENVOTRO.Data;
	using SolmeVik.FENVOTRO.Entity;
	using Newtonsoft.Json;
	
	public class ApplicationConfig
	{
		
		private string _companyName;
		
		private string _applicationName;
		
		private string _productName;
		
		private string _applicationCaption;
		
		private string _version;
		
		private string _hardwareId;
		
		private DevelopmentType _developmentType;
		
		public string CompanyName
		{
			get
			{
				return _companyName;
			}
			set
			{
				_companyName = value;
			}
		}
		
		public string ApplicationName
		{
			get
			{
				return _applicationName;
			}
			set
			{
				_applicationName = value;
			}
		}
		
		public string ProductName
		{
			get
			{
				return _productName;
			}
			set
			{
				_productName = value;
			}
		}
		
		public string ApplicationCaption
		{
			get
			{
				return _applicationCaption;
			}
			set
			{
				_applicationCaption = value;
			}
		}
		
		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}
		
		public string HardwareId
		{
			get
			{
				return _hardwareId;
			}
			set
			{
				_hardwareId = value;
			}
		}
		
		public DevelopmentType DevelopmentType
		{
			get
			{
				return _developmentType;
			}
			set
			{
				_developmentType = value;
			}
		}
		
		/// <summary>
		/// Leaves every string null and DevelopmentType at its default value, for callers that
		/// assign properties one at a time.
		/// </summary>
		public ApplicationConfig()
		{
		}
		
		public ApplicationConfig(string companyName, string applicationName, string applicationCaption, string version, bool isMergedAssembly = false)
		{
			CompanyName = companyName;
			// The chained assignment copies applicationName into both properties, so ProductName
			// matches ApplicationName unless it is changed later.
			ProductName = ApplicationName = applicationName;
			ApplicationCaption = applicationCaption;
			Version = version;
		}
		
		/// <summary>
		/// Use this overload when the product name must differ from the application name.
		/// </summary>
		public ApplicationConfig(string companyName, string applicationName, string productName, string applicationCaption, string version, bool isMergedAssembly = false)
		{
			CompanyName = companyName;
			ApplicationName = applicationName;
			ProductName = productName;
			ApplicationCaption = applicationCaption;
			Version = version;
		}
	}
}
