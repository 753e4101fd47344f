/*
 * Holds the RTCP move mode, Fix or Simultaneous, kept in context properties.
 */
namespace JALBETRA.PostProcessor.Controller.Fanuc.Rtcp
{
    public enum RtcpMoveMode { Fix, Simultaneous }

    public class RtcpSettings
    {
        public RtcpMoveMode MoveMode { get; set; }
    }
}
