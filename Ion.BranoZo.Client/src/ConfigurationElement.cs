/*
 * Holds one setting as a text value with its data type label.
 */
namespace Ion.BranoZo.Client
{

   public class ConfigurationElement
   {
      public string DataType { get; set; }

      public string Value { get; set; }
   }
}
