/*
 * Holds per-board fields: a board description, two CPU counts and eight CPU-detected flags.
 */
using Ion.Framework;
using System;

namespace Ion.Services.Core
{
    class NewBoardData
    {
        internal BoardDescription board;
        internal UInt32 nbCpuOnBoard;
        internal uint cpuCount;
        internal bool[] aCpuDetected = new bool[8];

        public NewBoardData()
        {
        }
    }
}
