/*
 * Stores objects and lists in an Android Bundle as JSON strings under a key, and reads them back
 * by deserializing with Json.NET. Each Put method returns the same Bundle, so calls can be
 * chained. Each Get method catches any exception and returns default or an empty list instead.
 */
using Android.OS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SolmeVik.Droid.Core
{
	public static class BundleExtension
	{
		public static Bundle PutObject(this Bundle intent, string name, object extra)
		{
			var json = JsonConvert.SerializeObject(extra);

			intent.PutString(name, json);

			return intent;
		}

		public static Bundle PutList(this Bundle intent, string name, List<object> extra)
		{
			var json = JsonConvert.SerializeObject(extra);

			intent.PutString(name, json);
			return intent;
		}

		public static TExtra GetObject<TExtra>(this Bundle intent, string name)
		{
			string extra;
			try
			{
				extra = intent.GetString(name);
				if (string.IsNullOrWhiteSpace(extra))
					return default(TExtra);
				else
					return JsonConvert.DeserializeObject<TExtra>(extra);
			}
			catch (Exception) {
				return default(TExtra);
			}
		}

		/// <summary>
		/// The type argument picks the runtime type used for deserializing. TExtra only sets the
		/// value returned when the key is missing or blank, or when parsing fails.
		/// </summary>
		public static object GetObject<TExtra>(this Bundle intent, string name, System.Type type)
		{
			string extra;
			try
			{
				extra = intent.GetString(name);

				if (string.IsNullOrWhiteSpace(extra))
					return default(TExtra);
				else
					return JsonConvert.DeserializeObject(extra, type);
			}
			catch (Exception)
			{
				return default(TExtra);
			}
		}

		public static List<TExtra> GetList<TExtra>(this Bundle intent, string name)
		{
			string extra;
			try
			{
				extra = intent.GetString(name);
				if (string.IsNullOrWhiteSpace(extra))
					return new List<TExtra>();
				else
					return JsonConvert.DeserializeObject<List<TExtra>>(extra);
			}
			catch (Exception)
			{
				return new List<TExtra>();
			}
		}
	}
}
