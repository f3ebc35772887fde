/*
 * Declares the contract for a text overlay tied to a video output on a board. Identity values are
 * read-only, while the enabled state, two colors and four text slots can be set. Each slot holds
 * its text plus alignment, offset, position and size, all as strings. Chosen properties, named by
 * a PropertyNameList, are pushed with SetConfigToDestination, read back with Refresh or saved with
 * Persist.
 */
using System.Collections.Generic;
using System.IO;
using Ion.Framework;
using Ion.Framework.Service;

namespace Ion.Services.Media
{
    public interface IVideoOutputText
    {
        int Id { get; }
        int BoardId { get; }
        int VideoOutputUniqueId { get; }
        int Instance { get; }
        bool Enabled { get; set; }
        uint BackgroundColor { get; set; }
        uint ForegroundColor { get; set; }
        string String1 { get; set; }
        string String1Alignment { get; set; }
        string String1Offset { get; set; }
        string String1Position { get; set; }
        string String1Size { get; set; }
        string String2 { get; set; }
        string String2Alignment { get; set; }
        string String2Offset { get; set; }
        string String2Position { get; set; }
        string String2Size { get; set; }
        string String3 { get; set; }
        string String3Alignment { get; set; }
        string String3Offset { get; set; }
        string String3Position { get; set; }
        string String3Size { get; set; }
        string String4 { get; set; }
        string String4Alignment { get; set; }
        string String4Offset { get; set; }
        string String4Position { get; set; }
        string String4Size { get; set; }
        /// <summary>
        /// Gives the IVideoOutput object itself, next to the numeric VideoOutputUniqueId.
        /// </summary>
        IVideoOutput ReferencedVideoOutput { get; }

        void SetConfigToDestination(PropertyNameList propNameList);
        void Export(StreamWriter writer, bool memory);
        List<PropertyDescription> Refresh(PropertyNameList propertyNames);
        List<PropertyDescription> Persist(PropertyNameList propertyNames);
    }
}
