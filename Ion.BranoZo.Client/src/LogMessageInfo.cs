/*
 * Carries one log entry: its trace level, the message text, and the organization, device and video
 * source it concerns.
 */
namespace Ion.BranoZo.Client
{
   using System.Diagnostics;

   public class LogMessageInfo
   {
      public TraceLevel TraceLevel { get; set; }

      public string Organization { get; set; }

      public string Device { get; set; }

      public string VideoSource { get; set; }

      public string Message { get; set; }
   }
}
