namespace Ion.BranoZo.Client
{
   /// <summary>
   /// Token service reply: the bearer token and its lifetime in seconds ("access_token",
   /// "expires_in").
   /// </summary>
   public class AccessToken
   {
      public string Access_Token { get; set; }

      public int Expires_In { get; set; }
   }
}
