// Stand-in for Xamarin.Forms.Maps (the map control): keeps pins and the shown region, draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Xamarin.Forms.Maps
{
    public enum MapType { Street, Satellite, Hybrid }
    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public struct Position
    {
        /// <summary>
        /// Kept as given; Xamarin.Forms.Maps clamps latitude to ±90 and longitude to ±180.
        /// </summary>
        public Position(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override string ToString() => $"{Latitude}, {Longitude}";
    }

    public sealed class MapSpan
    {
        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees) { Center = center; LatitudeDegrees = latitudeDegrees; LongitudeDegrees = longitudeDegrees; }
        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }
        public override string ToString() => $"{Center} ±{LatitudeDegrees}/{LongitudeDegrees}";
    }

    public class Pin
    {
        public Position Position { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }
        public PinType Type { get; set; }
        public override string ToString() => $"{Label} ({Position})";
    }

    public class Map : View
    {
        public MapType MapType { get; set; }
        public bool IsShowingUser { get; set; }
        public bool HasScrollEnabled { get; set; } = true;
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
        public MapSpan VisibleRegion { get; private set; }
        /// <summary>
        /// VisibleRegion is set at once here, while the real map updates it only after its platform
        /// view has moved.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;
    }
}
