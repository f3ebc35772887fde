/*
 * Holds the plain text and JSON media type strings.
 */
namespace Ion.BranoZo.Client
{
   public static class Constants
   {
      public static string TextPlain = "text/plain";
      public static string ApplicationJson = "application/json";
   }
}
