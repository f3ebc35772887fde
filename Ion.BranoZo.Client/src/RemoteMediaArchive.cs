/*
 * Models a set of archive results: a flag telling whether more results exist, a summary of the
 * oldest clip start and newest clip end, and the time ranges found. Each range carries a source id
 * and its video and audio track details. Times are nullable UTC values, so a time missing from the
 * data stays null instead of becoming DateTime.MinValue.
 */
namespace Ion.BranoZo.Client
{
   using System;

   public class RemoteMediaArchive
   {
      public bool HasMoreResults { get; set; }

      public Archivesummary ArchiveSummary { get; set; }

      public Timerange[] TimeRanges { get; set; }
   }

   public class Archivesummary
   {
      public DateTime? OldestClipStartTimeUtc { get; set; }

      public DateTime? NewestClipEndTimeUtc { get; set; }
   }

   public class Timerange
   {
      public DateTime? StartTimeUtc { get; set; }

      public DateTime? EndTimeUtc { get; set; }

      public string WearerId { get; set; }

      public Details Details { get; set; }
   }

   public class Details
   {
      public string SourceId { get; set; }

      public Videotrack VideoTrack { get; set; }

      public Audiotrack AudioTrack { get; set; }
   }

   public class Videotrack
   {
      public string ProfileId { get; set; }

      public string Encoding { get; set; }

      public int Bitrate { get; set; }

      public string Resolution { get; set; }

      public int Framerate { get; set; }
   }

   public class Audiotrack
   {
      public string ProfileId { get; set; }

      public string Encoding { get; set; }

      public int Samplerate { get; set; }
   }
}
