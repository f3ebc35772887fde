/*
 * Gives configuration types JSON file handling: Load reads a whole file into the requested type,
 * and Persist writes this object indented, overwriting any existing file.
 */
namespace Ion.BranoZo.Client
{
   using System.IO;
   using Newtonsoft.Json;

   public class Configuration
   {
      public static T Load<T>(string filePath) => JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));

      public void Persist(string filePath)
         => File.WriteAllText(filePath, JsonConvert.SerializeObject(this, Formatting.Indented));
   }
}
