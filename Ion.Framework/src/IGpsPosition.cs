/*
 * A read-only GPS fix: time, receiver status, coordinates and elevation, motion, accuracy, heading
 * and satellite count.
 */
using System;

namespace Ion.Framework;

public interface IGpsPosition
{
    DateTime Timestamp { get; }
    GpsStatus Status { get; }
    double Latitude { get; }
    double Longitude { get; }
    double Elevation { get; }
    double Speed { get; }
    double Acceleration { get; }
    double Accuracy { get; }
    double Heading { get; }
    int Satellite { get; }
}
