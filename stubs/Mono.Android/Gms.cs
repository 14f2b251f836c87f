// Stands in for the Google Play services bindings (Xamarin.GooglePlayServices.Maps) and Firebase Cloud Messaging
// (Xamarin.Firebase.Messaging): a map keeps its settings, markers and camera, and shows the device's position
// (LocationManager.Current) when my-location is on; nothing is drawn. A topic subscription is kept in Topics.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Locations;
using Android.StandIn;

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public partial interface IOnMapReadyCallback : Java.Lang.IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public partial class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNone = 0, MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
        public int MapType { get; set; } = MapTypeNormal;
        public UiSettings UiSettings { get; } = new UiSettings();
        public bool MyLocationEnabled { get; set; }
        /// <summary>The device's position while my-location is on.</summary>
        public Location MyLocation => MyLocationEnabled ? LocationManager.Current : null;
        public List<Marker> Markers { get; } = new List<Marker>();
        public CameraUpdate Camera { get; private set; }
        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options);
            Markers.Add(marker);
            return marker;
        }
        public void MoveCamera(CameraUpdate update) => Camera = update;
        /// <summary>
        /// The camera jumps at once in this stub; the Maps SDK animates the move over time.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => Camera = update;
        public void Clear() => Markers.Clear();
    }

    public partial class UiSettings : Java.Lang.Object
    {
        public bool CompassEnabled { get; set; }
        public bool ZoomControlsEnabled { get; set; }
        public bool MyLocationButtonEnabled { get; set; } = true;
    }

    public partial class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom) { Target = target; Zoom = zoom; }
        public LatLng Target { get; }
        public float Zoom { get; }
    }

    public static partial class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
        /// <summary>
        /// Zoom 0 is set here, unlike the Maps SDK, where NewLatLng keeps the current zoom.
        /// </summary>
        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate(latLng, 0);
    }

    /// <summary>A map in a fragment: GetMapAsync hands its map to the callback on the UI thread.</summary>
    public partial class SupportMapFragment : Android.Support.V4.App.Fragment
    {
        readonly GoogleMap map = new GoogleMap();
        public static SupportMapFragment NewInstance() => new SupportMapFragment();
        public void GetMapAsync(IOnMapReadyCallback callback) => MainThread.Post(() => callback.OnMapReady(map));
    }
}

namespace Android.Gms.Maps.Model
{
    public partial class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public partial class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; }
    }

    public static partial class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }

    public partial class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }
        public string Title { get; private set; }
        public string Snippet { get; private set; }
        public BitmapDescriptor Icon { get; private set; }
        public bool IsDraggable { get; private set; }
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
        /// <summary>
        /// The anchor is ignored in this stub, unlike the Maps SDK, which applies it to the marker.
        /// </summary>
        public MarkerOptions Anchor(float u, float v) => this;
        public MarkerOptions InfoWindowAnchor(float u, float v) => this;
        public MarkerOptions Draggable(bool draggable) { IsDraggable = draggable; return this; }
    }

    public partial class Marker : Java.Lang.Object
    {
        /// <summary>
        /// The icon and draggable setting are not copied, unlike a Maps SDK marker, which takes
        /// every option.
        /// </summary>
        internal Marker(MarkerOptions options) { Position = options.Position; Title = options.Title; Snippet = options.Snippet; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
    }
}

namespace Firebase.Messaging
{
    /// <summary>Cloud messaging: the topics this device is subscribed to.</summary>
    public partial class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();
        public List<string> Topics { get; } = new List<string>();
        public Task SubscribeToTopic(string topic)
        {
            lock (Topics) if (!Topics.Contains(topic)) Topics.Add(topic);
            // The task is already complete and only a local list changes; Firebase finishes it
            // after contacting its servers.
            return Task.CompletedTask;
        }
        public Task UnsubscribeFromTopic(string topic)
        {
            lock (Topics) Topics.Remove(topic);
            return Task.CompletedTask;
        }
    }
}

// Namespaces the apps import and use nothing from (Firebase's tasks are awaited as .NET tasks here).
namespace Android.Gms.Common { partial class CommonNamespace { } }
namespace Android.Gms.Extensions { partial class ExtensionsNamespace { } }
