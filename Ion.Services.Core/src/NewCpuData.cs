/*
 * Mutable struct that groups a board's identity and capabilities: board, CPU and image details,
 * MAC address, add-on boards, and input, output and PWM output counts. Its fields are internal, so
 * only this assembly can read or set them.
 */
using Ion.Framework;
using System.Collections.Generic;

namespace Ion.Services.Core
{
    struct NewCpuData
    {
        internal BoardInfoBoardCpuInfo board;
        internal BoardInfoBoardType boardType;
        internal BoardInfoCpuType cpuType;
        internal uint cpuSpeed;
        internal uint cpuMemory;
        internal IonVersion boardVersion;
        internal BoardInfoString boardProdDate;
        internal BoardInfoSerialNumber boardSerial;
        internal BoardInfoString bootLoaderDate;
        internal uint bootLoaderVersion;
        internal IonVersion imageVersion;
        internal BoardInfoMacAddress macAddr;
        /// <summary>
        /// This is a reference type inside a struct, so copies of the struct share the same list,
        /// and in a default struct it is null.
        /// </summary>
        internal List<BoardInfoAddonType> addonBoards;
        internal int inputCount;
        internal int outputCount;
        internal int pwmOutCount;
    }
}
