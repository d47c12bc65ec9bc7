// Stand-in for one member of System.IO.Ports.SerialPort that Mono lacks: under Mono, setting
// ReceivedBytesThreshold throws NotImplementedException. The threshold only paces the
// DataReceived event, which this program does not handle, so this class keeps the value and is
// otherwise Mono's SerialPort. It lies in namespace RALTAVEL, so the forms' SerialPort is this one.
namespace RALTAVEL
{
    public class SerialPort : System.IO.Ports.SerialPort
    {
        public SerialPort(System.ComponentModel.IContainer container) : base(container)
        {
        }

        public new int ReceivedBytesThreshold { get; set; } = 1;
    }
}
