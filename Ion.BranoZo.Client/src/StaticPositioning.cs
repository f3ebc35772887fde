/*
 * Describes a fixed location with an address, latitude and longitude as doubles, an update
 * frequency and the time of the last update.
 */
namespace Ion.BranoZo.Client
{
   using System;

   public class StaticPositioning
   {
      public CivicAddress Address { get; set; }

      public int Frequency { get; set; }

      public Position Position { get; set; }

      public DateTime? LastUpdated { get; set; }
   }

   public class Position
   {
      public double Latitude { get; set; }

      public double Longitude { get; set; }
   }
}
