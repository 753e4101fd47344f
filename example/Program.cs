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
            NCTechnology technology = new NCTechnology((INCToolRegister) register, 1000.0);
            NCCommand toolRegisterCommand = new NCCommand() { Parameters = { (INCCommandParameter) new NCCommandParameter("VncId", "5") } };
            NCCommand frameCommand = new NCCommand();
            NC5xG00 rotation = new NC5xG00(100.0, 50.0, 80.0, (INCTechnology) technology) { RotaryAxes = { (INCParameter) new NCParameter("B", 30.0), (INCParameter) new NCParameter("C", 45.0) } };
            NCOperation operation = new NCOperation() { FirstPosition = (INCMovement) new NCG00(0.0, 0.0, 50.0, (INCTechnology) technology) };
            operation.Blocks.Add((INCBlock) frameCommand);
            operation.Blocks.Add((INCBlock) rotation);
            ExecContext execContext = new ExecContext() { ActiveJob = (INCJob) operation, ActiveBlock = (INCBlock) operation.FirstPosition, ActiveTool = (INCTool) new NCMillingTool(3, 2.0) };
            execContext.Technology.ToolRegister = (INCToolRegister) register;
            execContext.Properties[PropertyHelper.RtcpMillSettingKey] = (object) new RtcpSettings() { MoveMode = RtcpMoveMode.Simultaneous };
            execContext.Properties[PropertyHelper.NewFrameKey] = (object) frameCommand;
            VncContainer vncContainer = new VncContainer();

            WriterFanucBase.WriteToolLengthCompensationOn((IVncContainer) vncContainer, (IExecContext) execContext, (INCCommand) toolRegisterCommand);
            WriterFanucBase.WriteToolLengthCompensationOnToMovement((IVncContainer) vncContainer, (IExecContext) execContext, (INCCommand) toolRegisterCommand);
            WriterFanucBase.WriteG00WithLengthCompensation((IVncContainer) vncContainer, (IExecContext) execContext, (INCG00) new NCG00(10.0, 20.0, 30.0, (INCTechnology) technology));
            execContext.Active2DCompState.State = NCCompensation2DMode.LEFT;
            WriterFanucBase.WriteG01WithRadiusCompensation((IVncContainer) vncContainer, (IExecContext) execContext, (INCG01) new NCG01(15.0, 20.0, 30.0, (INCTechnology) technology));
            WriterFanucBase.WriteG01WithRadiusCompensation((IVncContainer) vncContainer, (IExecContext) execContext, (INCG01) new NCG01(15.0, 25.0, 30.0, (INCTechnology) technology));
            WriterFanucBase.WriteTipToCenterCalculation((IVncContainer) vncContainer, (IExecContext) execContext, (INCToolRegister) register);
            NCCommand dwellCommand = new NCCommand() { Parameters = { (INCCommandParameter) new NCCommandParameter("time", "1.5"), (INCCommandParameter) new NCCommandParameter("factor", "1") } };
            WriterFanucBase.WriteDwellTime((IVncContainer) vncContainer, (IExecContext) execContext, (INCCommand) dwellCommand, "P");
            Matrix frame = new Matrix();
            frame[1, 1] = frame[2, 2] = Math.Cos(Math.PI / 6.0);
            frame[2, 1] = Math.Sin(Math.PI / 6.0);
            frame[1, 2] = -frame[2, 1];
            frame[0, 3] = 100.0;
            frame[1, 3] = 50.0;
            WorkplaneSettings settings = new WorkplaneSettings() { Cycle = WorkplaneCycle.G68_2_IJK, SetMoveMode = WorkplaneMoveMode.ON, DirectionVertexAddress = "B", DirectionVertex = 0.0 };
            WriterFanucBase.WriteFrame((IVncContainer) vncContainer, (IExecContext) execContext, settings, ref frame);
            WriterFanucBase.WriteRtcpOnG91((IVncContainer) vncContainer, (IExecContext) execContext);
            WriterFanucBase.WriteRtcpOff((IVncContainer) vncContainer, (IExecContext) execContext);
            WriterFanucBase.WriteRtcpOnG90((IVncContainer) vncContainer, (IExecContext) execContext);

            foreach (Block block in vncContainer.Blocks)
                Console.WriteLine(block.ToString());
        }
    }
}
