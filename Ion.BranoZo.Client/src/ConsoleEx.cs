/*
 * Writes a console line only when the given condition is true.
 */
namespace Ion.BranoZo.Client
{
   using System;

   internal static class ConsoleEx
   {
      public static void WriteLineIf(Boolean condition, String message)
      {
         if (condition) Console.WriteLine(message);
      }
   }
}
