/*
 * Pairs an untyped object instance with a new PropertyNameList and holds no logic of its own.
 */
using System.Security;

namespace Ion.Services.Media.Audio {
  internal class AudioOutputDecoderInfo {
    public object Instance;
    public Ion.Framework.PropertyNameList PNList = new Ion.Framework.PropertyNameList();
  }
}
