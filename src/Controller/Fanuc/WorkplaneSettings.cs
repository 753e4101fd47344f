/*
 * Settings for writing a workplane frame: which cycle, the move mode, and the rotary-axis address
 * and vertex that the written direction depends on.
 */
namespace JALBETRA.PostProcessor.Controller.Fanuc.Workplane
{
    public enum WorkplaneCycle { Off, G68_2_IJK }

    public enum WorkplaneMoveMode { Off, ON, ON1, Fix }

    public class WorkplaneSettings
    {
        public WorkplaneCycle Cycle { get; set; }

        public WorkplaneMoveMode SetMoveMode { get; set; }

        public string DirectionVertexAddress { get; set; }

        public double DirectionVertex { get; set; }
    }
}
