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

        /// <summary>
        /// The CPU of a board given by a component's int BoardId.
        /// </summary>
        public BoardInfoBoardCpuInfo(int boardId, BoardInfoCpu cpuId)
            : this((BoardInfoBoard)boardId, cpuId)
        {
        }

        public override string ToString()
        {
            return string.Format("{0}/{1}", BoardId, CpuId);
        }

        /// <summary>
        /// Same board and same CPU.
        /// </summary>
        public static bool operator ==(BoardInfoBoardCpuInfo left, BoardInfoBoardCpuInfo right)
        {
            return left.BoardId == right.BoardId && left.CpuId == right.CpuId;
        }

        public static bool operator !=(BoardInfoBoardCpuInfo left, BoardInfoBoardCpuInfo right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            return obj is BoardInfoBoardCpuInfo && this == (BoardInfoBoardCpuInfo)obj;
        }

        public override int GetHashCode()
        {
            return ((int)BoardId << 16) ^ (int)CpuId;
        }
    }
}
