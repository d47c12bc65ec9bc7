/*
 * Keeps the fixed header bytes and the running parse state for one incoming frame. The Cur...Index
 * counters and the Have... and RecvAll flags record how far a byte-by-byte reader has got.
 * Initialize clears that state between frames and leaves the header pattern in place.
 */
namespace RALTAVEL
{
    public class TcpFrameStruct
    {
        public byte[] FrameHeader;      //4bybte      Fix Value: 0XFA,0X5A,0XA5,0XAA
        public byte[] FrameLenth;       //2bytes
        public byte[] FrameCheckSum;      //2bytes
        public byte CmdType;            //1bytes
        public byte SubCmdType;         //1bytes
        public byte[] Data;

        public int DataLenth;           //FrameLenth - FrameHeader - FrameLenth - CmdType - DataSum

        public int CurDataIndex;
        public byte CurHeaderIndex;
        public byte CurLenthIndex;
        public byte CurSumIndex;

        public bool HaveFindCmd;
        public bool HaveFindSubCmd;
        public bool RecvAll;

        /// <summary>
        /// Only the header is filled here; Data stays null and must be allocated by the code that
        /// knows DataLenth.
        /// </summary>
        public TcpFrameStruct()
        {
            FrameHeader = new byte[4];
            FrameLenth = new byte[2];
            FrameCheckSum = new byte[2];

            FrameHeader[0] = 0XFA;
            FrameHeader[1] = 0X5A;
            FrameHeader[2] = 0XA5;
            FrameHeader[3] = 0XAA;
        }

        public void Initialize()
        {
            // Data is not cleared here, so its old contents stay until they are overwritten.
            FrameLenth[0] = 0;
            FrameLenth[1] = 0;
            FrameCheckSum[0] = 0;
            FrameCheckSum[1] = 0;
            CmdType = 0;
            SubCmdType = 0;
            DataLenth = 0;
            CurHeaderIndex = 0;
            CurLenthIndex = 0;
            CurSumIndex = 0;
            HaveFindCmd = false;
            HaveFindSubCmd = false;
            CurDataIndex = 0;
            RecvAll = false;
        }
    }
}
