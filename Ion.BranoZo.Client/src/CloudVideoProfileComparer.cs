/*
 * Compares video profiles by content rather than by reference, so two separately built profiles
 * with the same settings count as equal in sets and dictionaries. Equality walks every
 * configuration element and then the Generated flag, comparing element values and data types
 * without regard to case under the invariant culture. The hash combines the same fields with the
 * same case-insensitive string hashing, so profiles that compare equal also hash alike. One shared
 * instance is exposed and the constructor is private.
 */
namespace Ion.BranoZo.Client
{
   using System;
   using System.Collections.Generic;

   public sealed class CloudVideoProfileComparer : IEqualityComparer<CloudVideoProfile>
   {
      /// <summary>
      /// Holds no state, so this one instance can serve every caller.
      /// </summary>
      public static readonly CloudVideoProfileComparer Instance = new CloudVideoProfileComparer();

      #region Constructors

      private CloudVideoProfileComparer()
      {
      }

      #endregion

      #region IEqualityComparer<CloudVideoProfile> Members

      public bool Equals(CloudVideoProfile x, CloudVideoProfile y)
      {
         if (ReferenceEquals(x, y))
            return true;
         if (x == null || y == null)
            return false;
         // The first differing element ends the check; two profiles that both lack, for example,
         // Quality still match here because two null elements compare equal.
         return EqualsElement(x.ProfileId, y.ProfileId) &&
                EqualsElement(x.ProfileName, y.ProfileName) &&
                EqualsElement(x.EncoderType, y.EncoderType) &&
                EqualsElement(x.EncoderProfile, y.EncoderProfile) &&
                EqualsElement(x.KeyframeInterval, y.KeyframeInterval) &&
                EqualsElement(x.Quality, y.Quality) &&
                EqualsElement(x.Resolution, y.Resolution) &&
                EqualsElement(x.Framerate, y.Framerate) &&
                EqualsElement(x.Bitrate, y.Bitrate) &&
                (x.Generated == y.Generated);
      }

      public int GetHashCode(CloudVideoProfile obj)
      {
         // A null profile hashes to 0, in line with Equals treating two nulls as equal.
         if (obj == null)
            return 0;
         // Folds each field with the 17/23 multiply-add pattern; in the default unchecked context
         // int overflow just wraps, which does not harm hashing.
         int hash = 17;
         hash = (hash * 23) + GetElementHashCode(obj.ProfileId);
         hash = (hash * 23) + GetElementHashCode(obj.ProfileName);
         hash = (hash * 23) + GetElementHashCode(obj.EncoderType);
         hash = (hash * 23) + GetElementHashCode(obj.EncoderProfile);
         hash = (hash * 23) + GetElementHashCode(obj.KeyframeInterval);
         hash = (hash * 23) + GetElementHashCode(obj.Quality);
         hash = (hash * 23) + GetElementHashCode(obj.Resolution);
         hash = (hash * 23) + GetElementHashCode(obj.Framerate);
         hash = (hash * 23) + GetElementHashCode(obj.Bitrate);
         hash = (hash * 23) + obj.Generated.GetHashCode();
         return hash;
      }

      #endregion

      private static bool EqualsElement(ConfigurationElement x,
                                        ConfigurationElement y)
      {
         if (ReferenceEquals(x, y))
            return true;
         if (x == null || y == null)
            return false;
         // A null Value or DataType on only one side makes String.Equals false, while nulls on
         // both sides match; for example "H264" equals "h264".
         return String.Equals(x.Value, y.Value, StringComparison.InvariantCultureIgnoreCase) &&
                String.Equals(x.DataType, y.DataType, StringComparison.InvariantCultureIgnoreCase);
      }

      private static int GetElementHashCode(ConfigurationElement element)
      {
         if (element == null)
            return 0;
         int hash = 17;
         // Null Value or DataType is hashed as empty text so the string hasher never gets null; an
         // element with a null Value then hashes like one with an empty Value, which is only a
         // collision, since Equals still tells them apart.
         return (((hash * 23) + StringComparer.InvariantCultureIgnoreCase.GetHashCode(element.Value ?? String.Empty)) * 23) + StringComparer.InvariantCultureIgnoreCase.GetHashCode(element.DataType ?? String.Empty);
      }
   }
}
