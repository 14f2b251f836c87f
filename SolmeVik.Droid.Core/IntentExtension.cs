/*
 * Puts objects and lists into an Android Intent as JSON string extras and reads them back with
 * Json.NET, returning the Intent from each Put so calls can be chained. Unlike the Bundle
 * versions, the getters do not catch exceptions, so malformed JSON or a type mismatch reaches the
 * caller.
 */
using Android.Content;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SolmeVik.Droid.Core
{
	public static class IntentExtension
	{
		public static Android.Content.Intent PutObject(this Android.Content.Intent intent, string name, object extra)
		{
			var json = JsonConvert.SerializeObject(extra);

			intent.PutExtra(name, json);

			return intent;
		}

		public static Android.Content.Intent PutObject<TExtra>(this Android.Content.Intent intent, string name, TExtra extra)
		{
			var json = JsonConvert.SerializeObject(extra);

			intent.PutExtra(name, json);
			return intent;
		}

		public static Android.Content.Intent PutList(this Intent intent, string name, List<object> extra)
		{
			var json = JsonConvert.SerializeObject(extra);

			intent.PutExtra(name, json);
			return intent;
		}

		public static Android.Content.Intent PutList<TExtra>(this Intent intent, string name, List<TExtra> extra)
		{
			var json = JsonConvert.SerializeObject(extra);

			intent.PutExtra(name, json);
			return intent;
		}

		public static TExtra GetObject<TExtra>(this Intent intent, string name)
		{
			var extra = intent.GetStringExtra(name);
			if (string.IsNullOrWhiteSpace(extra))
				return default(TExtra);

			return JsonConvert.DeserializeObject<TExtra>(extra);
		}

		/// <summary>
		/// Deserializes to the runtime type that is passed in; TExtra only decides the value
		/// returned for a missing or blank extra.
		/// </summary>
		public static object GetObject<TExtra>(this Intent intent, string name, System.Type type)
		{
			var extra = intent.GetStringExtra(name);
			if (string.IsNullOrWhiteSpace(extra))
				return default(TExtra);

			return JsonConvert.DeserializeObject(extra, type);
		}

		public static List<TExtra> GetList<TExtra>(this Intent intent, string name)
		{
			var extra = intent.GetStringExtra(name);
			// A missing or whitespace-only extra gives null here rather than an empty list, so
			// callers must check for null.
			if (string.IsNullOrWhiteSpace(extra))
				return null;

			return JsonConvert.DeserializeObject<List<TExtra>>(extra);
		}
	}
}
