/*
 * Holds one device's network and identity record as fixed-size byte arrays, plus string and rank
 * values derived from them. The constructor sizes every array, and Initialize fills in a default
 * address set. The Get...String methods turn the raw bytes into text, so they must be called after
 * the byte arrays are filled. GetRadarIPRank and GetLocalIPRank rank an address by the leading
 * bits of its first octet. IsInSameNetSegment uses the device rank to decide how many leading
 * octets of the device address and LocalIPAddr must match.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace RALTAVEL
{
    public class DeviceInfo
    {
        public byte[] MN;                //Model Number      40 bytes
        public byte[] SN;                //Serial Number     32 bytes

        public byte[] MacAddr;          //6 bytes
        public byte[] IpAddr;           //4 bytes
        public byte[] SubNetMask;       //4 bytes
        public byte[] NetGate;          //4 bytes
        public UInt16 PortNumber;       //2 bytes

        public byte[] FirmWareVersion;  //4 bytes
        public byte[] HardWareVersion;  //4 bytes

        public string MacKey;           //MAC地址转化为字符串
        public string SerialNumber;     //序列号转化为字符串
        public string ModelNumber;
        public IPAddress LocalIPAddr;   //本机IP地址
        public int RadarIPRank;         //设备IP地址等级
        public int LocalIPRank;         //主机IP地址等级

        public DeviceInfo()
        {
            MN = new byte[40];
            SN = new byte[32];
            MacAddr = new byte[6];
            IpAddr = new byte[4];
            SubNetMask = new byte[4];
            NetGate = new byte[4];
            FirmWareVersion = new byte[4];
            HardWareVersion = new byte[4];
            // -1 marks a rank that has not been computed yet; both Get...Rank methods overwrite it
            // with a value from 0 to 3.
            RadarIPRank = -1;
            LocalIPRank = -1;
        }

        public void Initialize()
        {
            IpAddr[0] = 0xC0;
            IpAddr[1] = 0xA8;
            IpAddr[2] = 0x00;
            IpAddr[3] = 0x0A;

            SubNetMask[0] = 0XFF;
            SubNetMask[1] = 0XFF;
            SubNetMask[2] = 0XFF;
            SubNetMask[3] = 0X00;

            NetGate[0] = 0XC0;
            NetGate[1] = 0XA8;
            NetGate[2] = 0X00;
            NetGate[3] = 0X01;

            PortNumber = 2112;

            RadarIPRank = 2;
        }

        public void GetMacKeyString()
        {
            MacKey = "";
            for (int i = 0; i < 6; i++)
            {
                // Each byte becomes two uppercase hex digits, so six bytes give a 12-character
                // key; bytes 00 1A 2B ... give "001A2B...".
                MacKey = MacKey + MacAddr[i].ToString("X2");
            }
        }

        public void GetSerialNumberString()
        {
            SerialNumber = "";
            for (int i = 0; i < 32; i++)
            {
                // The field is read as a zero-terminated string: the first 0 byte ends it, and 32
                // bytes with no 0 give all 32 characters. Each byte maps to the char with the same
                // code, so bytes 0x41, 0x42, 0x00 give "AB".
                if (SN[i] == 0)
                {
                    break;
                }

                SerialNumber = SerialNumber + ((char)SN[i]).ToString();
            }
        }

        public void GetModelNumberString()
        {
            ModelNumber = "";
            for (int i = 0; i < 40; i++)
            {
                // Reads the model number the same zero-terminated way as the serial number, over
                // at most 40 bytes.
                if (MN[i] == 0)
                {
                    break;
                }

                ModelNumber = ModelNumber + ((char)MN[i]).ToString();
            }
        }

        //获取设备IP地址等级
        public int GetRadarIPRank()
        {
            // Tests the top three bits of the first octet in turn: 0xxxxxxx gives 0, 10xxxxxx
            // gives 1, 110xxxxx gives 2, and a leading 111 gives 3. This is the classful
            // A/B/C/other split. For 192 (11000000) the first two tests fail and the third gives
            // 2.
            if (((IpAddr[0] >> 7) & 1) == 0)
            {
                RadarIPRank = 0;
            }
            else if (((IpAddr[0] >> 6) & 1) == 0)
            {
                RadarIPRank = 1;
            }
            else if (((IpAddr[0] >> 5) & 1) == 0)
            {
                RadarIPRank = 2;
            }
            else
            {
                RadarIPRank = 3;
            }

            return RadarIPRank;
        }

        //获取主机IP地址等级
        public int GetLocalIPRank()
        {
            if (LocalIPAddr == null)
            {
                // With no local address, 3 is returned without being stored, so LocalIPRank keeps
                // its previous value.
                return 3;
            }

            byte[] buffer = LocalIPAddr.GetAddressBytes();

            if (((buffer[0] >> 7) & 1) == 0)
            {
                LocalIPRank = 0;
            }
            else if (((buffer[0] >> 6) & 1) == 0)
            {
                LocalIPRank = 1;
            }
            else if (((buffer[0] >> 5) & 1) == 0)
            {
                LocalIPRank = 2;
            }
            else
            {
                LocalIPRank = 3;
            }

            return LocalIPRank;
        }

        public bool IsInSameNetSegment()
        {
            bool ret = false;
            // LocalIPAddr must be set before this call; a null value throws here.
            byte[] buffer = LocalIPAddr.GetAddressBytes();
            GetRadarIPRank();

            if (RadarIPRank == 0)
            {
                if (buffer[0] == IpAddr[0])
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            else if (RadarIPRank == 1)
            {
                if (buffer[0] == IpAddr[0] && buffer[1] == IpAddr[1])
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            else if (RadarIPRank == 2)
            {
                if (buffer[0] == IpAddr[0] && buffer[1] == IpAddr[1] && buffer[2] == IpAddr[2])
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }

    }
}
