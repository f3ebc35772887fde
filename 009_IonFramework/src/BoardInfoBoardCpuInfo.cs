using System;
using System.Runtime.InteropServices;

namespace Ion.Framework
{
    /// <summary>
    /// Identifies one CPU on one board, as the native BoardInfo library passes it by value.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct BoardInfoBoardCpuInfo
    {
        public BoardInfoBoard BoardId;
        public BoardInfoCpu CpuId;

        public BoardInfoBoardCpuInfo(BoardInfoBoard boardId, BoardInfoCpu cpuId)
        {
            BoardId = boardId;
            CpuId = cpuId;
        }

        public override string ToString()
        {
            return string.Format("{0}/{1}", BoardId, CpuId);
        }
    }
}
