/*
 * Pairs a value string with a name string.
 */
namespace Ion.BranoZo.Client
{

    public class Possiblevalue
    {
       public string Value { get; set; }

       public string Name { get; set; }
    }
}
