// Stand-in for Xamarin.Essentials (device services): app version and a GPS that answers the simulated position.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy) { DesiredAccuracy = accuracy; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public Location(double latitude, double longitude, double altitude) : this(latitude, longitude) { Altitude = altitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public override string ToString() => $"Latitude: {Latitude}, Longitude: {Longitude}, Altitude: {Altitude}";
    }

    public static class Geolocation
    {
        /// <summary>Stub-only: the position the GPS reports (null = no fix).</summary>
        public static Location SimulatedLocation { get; set; }
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(SimulatedLocation);
        /// <summary>
        /// Both calls return SimulatedLocation and ignore the request. On a device they can also
        /// throw the exceptions declared below.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => Task.FromResult(SimulatedLocation);
    }

    public static class VersionTracking
    {
        /// <summary>
        /// Always "1.0", not the installed app's version.
        /// </summary>
        public static string CurrentVersion => "1.0";
    }

    public class FeatureNotSupportedException : NotSupportedException { }

    public class FeatureNotEnabledException : InvalidOperationException { }

    public class PermissionException : UnauthorizedAccessException { }
}
