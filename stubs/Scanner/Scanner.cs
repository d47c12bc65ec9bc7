// Stand-in for the laser area scanner device, which these machines lack; it is no part of the
// program. It speaks the frame protocol that frmMain, frmMainM, frmEthernetConnect and
// Draretra_LM_Driver build: header FA 5A A5 AA, 16-bit length, 16-bit sum of the bytes from the
// command on, command, sub-command, data. It answers on TCP port 1002, on a serial pty, on UDP
// port 0x77FC (find and modify) and streams scans on UDP port 2112. It keeps what is written to it
// and gives it back on read; distances come from a small room scene sized by the model.
// Usage: mono Scanner.exe MODEL IP [PTY]   (see README)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RALTAVEL.StandIn
{
    static class Scanner
    {
        static string Model;
        /// <summary>Value of each read command, keyed command, read sub-command, group index.</summary>
        static readonly Dictionary<int, byte[]> Mem = new Dictionary<int, byte[]>();
        /// <summary>Each write command followed by the read command that gives its value back.</summary>
        static readonly int[] Pairs = { 0x0102, 0x0101, 0x0302, 0x0301, 0x0401, 0x0402, 0x0702, 0x0701, 0x0704, 0x0703,
            0x0804, 0x0803, 0x0904, 0x0903, 0x0906, 0x0905, 0x0908, 0x0907, 0x090C, 0x090B, 0x090E, 0x090D,
            0x0910, 0x090F, 0x0921, 0x0920, 0x0925, 0x0922, 0x0926, 0x0923, 0x0927, 0x0924, 0x0931, 0x0930 };
        static readonly byte[] Mac = { 0x02, 0x53, 0x43, 0x41, 0x4E, 0x01 };
        /// <summary>Bytes 0-9 are the window readings, 10-19 the readings kept at calibration.</summary>
        static readonly byte[] Dirt = new byte[40];
        static UdpClient Stream2112;

        static void Main(string[] args)
        {
            Model = args[0];
            IPAddress ip = IPAddress.Parse(args[1]);
            // Inside a network namespace made for the run the sockets take every address, so the
            // find broadcast reaches them; on this machine's own network only the loopback one.
            IPAddress bind = IPAddress.IsLoopback(ip) ? ip : IPAddress.Any;
            var info = new byte[92];
            Encoding.ASCII.GetBytes(Model).CopyTo(info, 0);
            Encoding.ASCII.GetBytes("STANDIN-0001").CopyTo(info, 40);
            Encoding.ASCII.GetBytes("1.001.001.001.001.00").CopyTo(info, 72);
            Mem[0x010100] = info;
            // Address, mask, gateway, UDP port 2112, TCP port 1002.
            Mem[0x030100] = ip.GetAddressBytes().Concat(new byte[] { 255, 255, 255, 0 }).Concat(ip.GetAddressBytes().Take(3))
                .Concat(new byte[] { 1, 0x40, 0x08, 0xEA, 0x03 }).ToArray();
            Mem[0x070100] = Le(25).Concat(Le(120)).ToArray();
            Mem[0x070300] = Pad(new byte[] { 1 }, 20);
            int[] settings = { 0x0903, 2, 0x0905, 2, 0x0907, 1, 0x090B, 2, 0x090D, 1, 0x090F, 0 };
            for (int i = 0; i < settings.Length; i += 2) Mem[settings[i] << 8] = Pad(new[] { (byte)settings[i + 1] }, 20);
            for (int i = 0; i < 10; i++) Dirt[i] = (byte)(180 + i);

            var find = new UdpClient(new IPEndPoint(bind, 0x77FC));
            Start(() => Answer(find));
            Stream2112 = new UdpClient();
            Stream2112.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            Stream2112.Client.Bind(new IPEndPoint(bind, 2112));
            Start(Measure);
            if (args.Length > 2) Start(() => Serve(new FileStream(args[2], FileMode.Open, FileAccess.ReadWrite)));
            var tcp = new TcpListener(bind, 1002);
            tcp.Start();
            Console.WriteLine($"Scanner stand-in {Model} at {ip}");
            while (true)
            {
                TcpClient client = tcp.AcceptTcpClient();
                Start(() => Serve(client.GetStream()));
            }
        }

        static void Start(ThreadStart run) => new Thread(run) { IsBackground = true }.Start();

        /// <summary>Answers each frame of a TCP or serial byte stream.</summary>
        static void Serve(Stream st)
        {
            var buf = new List<byte>();
            var rd = new byte[65536];
            try
            {
                for (int n; (n = st.Read(rd, 0, rd.Length)) > 0;)
                {
                    buf.AddRange(rd.Take(n));
                    while (true)
                    {
                        while (buf.Count >= 4 && !(buf[0] == 0xFA && buf[1] == 0x5A && buf[2] == 0xA5 && buf[3] == 0xAA)) buf.RemoveAt(0);
                        if (buf.Count < 10 || buf.Count < 6 + (buf[4] | buf[5] << 8)) break;
                        int len = Math.Max(10, 6 + (buf[4] | buf[5] << 8));
                        byte[] reply = Reply(buf.Take(len).ToArray());
                        buf.RemoveRange(0, len);
                        st.Write(reply, 0, reply.Length);
                        st.Flush();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>Answers the find and modify broadcasts, one frame a datagram.</summary>
        static void Answer(UdpClient u)
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] f = u.Receive(ref from);
                if (f.Length < 10 || f[8] != 0x80) continue;
                byte[] reply = Reply(f);
                if (reply != null) u.Send(reply, reply.Length, from);
            }
        }

        /// <summary>Starts (command 1) or stops (any other) the scan stream to the sender.</summary>
        static void Measure()
        {
            UdpClient to = null;
            Start(() =>
            {
                for (int frame = 0; ; frame++)
                {
                    Thread.Sleep(100);
                    try { foreach (byte[] p in ScanPackets(frame)) to?.Send(p, p.Length); }
                    catch (Exception) { to = null; }
                }
            });
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] f = Stream2112.Receive(ref from);
                UdpClient old = to;
                to = null;
                old?.Close();
                if (f.Length < 9 || f[8] != 1) continue;
                // A socket of its own, connected to the driver, learns when the driver has gone.
                var u = new UdpClient();
                u.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                u.Client.Bind(Stream2112.Client.LocalEndPoint);
                u.Connect(from);
                to = u;
            }
        }

        /// <summary>One scan as sub-packages: distances in mm, intensities, then the extra information.</summary>
        static List<byte[]> ScanPackets(int frame)
        {
            int n = Points();
            byte[] dist = Scan(0, n, 1);
            var parts = new List<byte[]>();
            for (int o = 0; o < dist.Length; o += 1460) parts.Add(dist.Skip(o).Take(1460).ToArray());
            int k = parts.Count;
            for (int o = 0; o < dist.Length; o += 1460) parts.Add(Enumerable.Repeat(new byte[] { 0xB8, 0x0B }, Math.Min(730, n - o / 2)).SelectMany(b => b).ToArray());
            var extra = new byte[128];
            Mem[0x070100].Skip(4).Take(4).ToArray().CopyTo(extra, 72);
            extra[76] = (byte)n;
            extra[77] = (byte)(n >> 8);
            Le((int)(1e10 / Speed())).Reverse().ToArray().CopyTo(extra, 91);
            Le(Environment.TickCount * 1000).Reverse().ToArray().CopyTo(extra, 97);
            extra[107] = 1;
            parts.Add(extra);
            return parts.Select((d, i) => Pack(new byte[] { 2, (byte)frame, (byte)(frame >> 8), (byte)parts.Count, (byte)i,
                (byte)(i < k ? 1 : i < parts.Count - 1 ? 2 : 3), (byte)d.Length, (byte)(d.Length >> 8) }.Concat(d))).ToList();
        }

        /// <summary>The reply frame to one request frame, or null for none.</summary>
        static byte[] Reply(byte[] f)
        {
            int c = f[8], s = f[9];
            byte[] d = f.Skip(10).ToArray();
            lock (Mem)
            {
                int w = Array.IndexOf(Pairs, c << 8 | s);
                int read = w >= 0 && w % 2 == 0 ? Pairs[w + 1] : c << 8 | s;
                int key = read << 8 | (read >= 0x0920 && read <= 0x0924 && d.Length > 0 ? d[0] : 0);
                Mem.TryGetValue(key, out byte[] kept);
                switch (c << 8 | s)
                {
                    case 0x0501:
                        return Frame(c, s, new byte[8].Concat(Le(Speed())).ToArray());
                    case 0x0801:
                        return Frame(c, s, Dirt);
                    case 0x0802:
                        Array.Copy(Dirt, 0, Dirt, 10, 10);
                        return Frame(c, s, Dirt);
                    case 0x0807:
                        return Frame(c, s, Dirt.Take(10).ToArray());
                    case 0x0913:
                        return Frame(c, s, d.Take(4).Concat(Scan(d[0] | d[1] << 8, d[2] | d[3] << 8, 2)).ToArray());
                    case 0x091A:
                        return Frame(c, s, new byte[] { 0, 0, 0x0F, 1, 0, 0, 0, 0, 0 });
                    case 0x092C:
                        int n = Points();
                        return Frame(c, s, new byte[] { 0, 120, 0, 0, 0, (byte)n, (byte)(n >> 8) }.Concat(Scan(0, n, 2)).ToArray());
                    case 0x8001:
                        byte[] info = Mem[0x010100];
                        return Frame(c, s, info.Take(72).Concat(Mac).Concat(Mem[0x030100].Take(14)).Concat(info.Skip(72).Take(8)).ToArray());
                    case 0x8002:
                        if (d.Length < 20 || !d.Take(6).SequenceEqual(Mac)) return null;
                        Mem[0x030100] = d.Skip(6).Take(14).Concat(Mem[0x030100].Skip(14)).ToArray();
                        return Frame(c, s, d);
                }
                if (w >= 0 && w % 2 == 0)
                {
                    // A shorter write, such as model and serial number, keeps the rest of the value.
                    Mem[key] = kept != null && kept.Length > d.Length ? d.Concat(kept.Skip(d.Length)).ToArray() : d;
                }
                else if (w >= 0)
                {
                    return Frame(c, s, kept ?? Pad(d, 20));
                }
                // Writes and commands such as connect, close, reboot and heartbeat are acknowledged
                // with their own data.
                return Frame(c, s, d);
            }
        }

        static double Resolution() => BitConverter.ToInt32(Mem[0x070100], 4) / 1000.0;

        static int Speed() => BitConverter.ToInt32(Mem[0x070100], 0);

        /// <summary>Angle of point 0 below the x axis: 0 for a full circle, else the span is 180 + 2 × it.</summary>
        static int StartAngle() => Model.EndsWith("36DE") ? 0 : Model.EndsWith("DE") ? 48 : 45;

        /// <summary>Point count of the model's span at the current angle resolution.</summary>
        static int Points() => StartAngle() == 0 ? (int)(360 / Resolution()) : (int)((180 + 2 * StartAngle()) / Resolution() + 1);

        /// <summary>Distances of points start.. as 16-bit values, in mm divided by unit.</summary>
        static byte[] Scan(int start, int count, int unit)
        {
            var b = new byte[2 * count];
            for (int i = 0; i < count; i++)
            {
                int v = Scene((start + i) * Resolution() - StartAngle()) / unit;
                b[2 * i] = (byte)v;
                b[2 * i + 1] = (byte)(v >> 8);
            }
            return b;
        }

        /// <summary>
        /// Distance in mm at an angle in degrees: the walls of a room that fits the model's range
        /// (its first two digits in metres), and a pillar that circles slowly inside it.
        /// </summary>
        static int Scene(double degrees)
        {
            double r = int.Parse(Model.Substring(Model.Length - 6, 2)) * 1000, a = degrees * Math.PI / 180;
            double x = Math.Cos(a), y = Math.Sin(a);
            double t = Math.Min(x > 1e-9 ? 0.6 * r / x : x < -1e-9 ? -0.5 * r / x : r, y > 1e-9 ? 0.7 * r / y : y < -1e-9 ? -0.4 * r / y : r);
            double turn = Environment.TickCount / 4000.0, px = 0.3 * r * Math.Cos(turn), py = 0.1 * r + 0.3 * r * Math.Sin(turn);
            double along = px * x + py * y, q = along * along - (px * px + py * py - 0.0025 * r * r);
            if (q > 0 && along - Math.Sqrt(q) > 0) t = Math.Min(t, along - Math.Sqrt(q));
            return (int)t;
        }

        static byte[] Frame(int c, int s, byte[] d) => Pack(new[] { (byte)c, (byte)s }.Concat(d));

        /// <summary>Header, length and sum before a body that starts with the command byte.</summary>
        static byte[] Pack(IEnumerable<byte> body)
        {
            byte[] b = body.ToArray();
            int sum = b.Sum(x => (int)x), n = b.Length + 2;
            return new byte[] { 0xFA, 0x5A, 0xA5, 0xAA, (byte)n, (byte)(n >> 8), (byte)sum, (byte)(sum >> 8) }.Concat(b).ToArray();
        }

        static byte[] Le(int v) => BitConverter.GetBytes(v);

        static byte[] Pad(byte[] d, int n) => d.Concat(new byte[Math.Max(0, n - d.Length)]).ToArray();
    }
}
