/*
 * Builds a small NC list model, an execution context and a VNC container, then calls a sequence of
 * Fanuc writer methods and prints the text of every block they added. The operation's first
 * position is a rapid at Z=50, and its blocks are an empty frame command followed by a 5-axis
 * rapid. All calls share one execContext and one vncContainer, so each call sees the position,
 * feed, compensation and RTCP state left by the calls before it, and their order shapes the
 * output.
 */
using NCListModelLib;
using JALBETRA.Geo;
using JALBETRA.PostProcessor.Controller.Fanuc;
using JALBETRA.PostProcessor.Controller.Fanuc.Rtcp;
using JALBETRA.PostProcessor.Controller.Fanuc.Workplane;
using JALBETRA.PostProcessor.Generic.Interface;
using JALBETRA.PostProcessor.Generic.Utility;
using JALBETRA.VirtualMachining.VirtualNCNet;
using System;

namespace JALBETRA.PostProcessor.Example
{
    public static class Program
    {
        public static void Main()
        {
            NCToolRegister register = new NCToolRegister("center", "5");
            NCTechnology technology = new NCTechnology(register, 1000.0);
            NCCommand toolRegisterCommand = new NCCommand() { Parameters = { new NCCommandParameter("VncId", "5") } };
            NCCommand frameCommand = new NCCommand();
            NC5xG00 rotation = new NC5xG00(100.0, 50.0, 80.0, technology) { RotaryAxes = { new NCParameter("B", 30.0), new NCParameter("C", 45.0) } };
            NCOperation operation = new NCOperation() { FirstPosition = new NCG00(0.0, 0.0, 50.0, technology) };
            // The frame command must come before the 5-axis rapid in Blocks, because a frame's
            // rotation is looked up as the first INC5xG00 after that command.
            operation.Blocks.Add(frameCommand);
            operation.Blocks.Add(rotation);
            ExecContext execContext = new ExecContext() { ActiveJob = operation, ActiveBlock = operation.FirstPosition, ActiveTool = new NCMillingTool(3, 2.0) };
            // The context's own Technology starts with no tool register and a feed of 0, so the
            // register is set here for the writers to read.
            execContext.Technology.ToolRegister = register;
            execContext.Properties[PropertyHelper.RtcpMillSettingKey] = new RtcpSettings() { MoveMode = RtcpMoveMode.Simultaneous };
            // NewFrame names the frame command whose following rotation the frame writer uses.
            execContext.Properties[PropertyHelper.NewFrameKey] = frameCommand;
            VncContainer vncContainer = new VncContainer();

            WriterFanucBase.WriteToolLengthCompensationOn(vncContainer, execContext, toolRegisterCommand);
            WriterFanucBase.WriteToolLengthCompensationOnToMovement(vncContainer, execContext, toolRegisterCommand);
            WriterFanucBase.WriteG00WithLengthCompensation(vncContainer, execContext, new NCG00(10.0, 20.0, 30.0, technology));
            // Requesting LEFT makes the next G01 write G41 once, since radius compensation is
            // emitted only while State differs from WrittenState.
            execContext.Active2DCompState.State = NCCompensation2DMode.LEFT;
            WriterFanucBase.WriteG01WithRadiusCompensation(vncContainer, execContext, new NCG01(15.0, 20.0, 30.0, technology));
            WriterFanucBase.WriteG01WithRadiusCompensation(vncContainer, execContext, new NCG01(15.0, 25.0, 30.0, technology));
            WriterFanucBase.WriteTipToCenterCalculation(vncContainer, execContext, register);
            NCCommand dwellCommand = new NCCommand() { Parameters = { new NCCommandParameter("time", "1.5"), new NCCommandParameter("factor", "1") } };
            WriterFanucBase.WriteDwellTime(vncContainer, execContext, dwellCommand, "P");
            Matrix frame = new Matrix();
            // Sets a 30-degree rotation about X (cos π/6 ≈ 0.866, sin π/6 = 0.5) on the identity
            // matrix, and the lines below move the origin to X=100, Y=50.
            frame[1, 1] = frame[2, 2] = Math.Cos(Math.PI / 6.0);
            frame[2, 1] = Math.Sin(Math.PI / 6.0);
            frame[1, 2] = -frame[2, 1];
            frame[0, 3] = 100.0;
            frame[1, 3] = 50.0;
            WorkplaneSettings settings = new WorkplaneSettings() { Cycle = WorkplaneCycle.G68_2_IJK, SetMoveMode = WorkplaneMoveMode.ON, DirectionVertexAddress = "B", DirectionVertex = 0.0 };
            WriterFanucBase.WriteFrame(vncContainer, execContext, settings, ref frame);
            WriterFanucBase.WriteRtcpOnG91(vncContainer, execContext);
            WriterFanucBase.WriteRtcpOff(vncContainer, execContext);
            WriterFanucBase.WriteRtcpOnG90(vncContainer, execContext);

            foreach (Block block in vncContainer.Blocks)
                Console.WriteLine(block.ToString());
        }
    }
}
