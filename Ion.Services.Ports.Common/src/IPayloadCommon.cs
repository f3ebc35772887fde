/*
 * Shared view of one payload: its id, name, type, protocol and source, plus its presets and
 * parameters, each offered as a count and a list, with presets also found by id.
 */
using Ion.Framework;
using System.Collections.Generic;

namespace Ion.Services.Ports.Common
{
    public interface IPayloadCommon
    {
        int Id { get; }
        string Name { get; set; }
        ushort PayloadType { get; set; }
        PtzProtocol PtzProtocol { get; set; }
        string Source { get; set; }
        int PresetsCount { get; }
        IList<IPtzPreset> GetPresets();
        IPtzPreset GetPreset(int id);
        void ClearPresetsLabel(); 
        int ParametersCount { get; }
        IList<IPayloadParameter> GetParameters();
    }
}
