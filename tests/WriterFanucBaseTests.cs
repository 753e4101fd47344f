/*
 * xUnit tests that drive the Fanuc writer methods against an execution context and a container,
 * then compare the text of the written blocks. xUnit builds a new instance for each test, so every
 * test starts from the state set in the constructor. That state is: recorded position (0, 0, 0),
 * active block a rapid at Z=50, tool 3 with corner radius 2, register VncId 5, feed 1000 on the
 * movements, RTCP mode Simultaneous, and frameCommand as the new frame. Numbers in the expected
 * texts follow the decimals read from Postprocessor.cfg, so changing that file can change what
 * these tests see.
 */
using NCListModelLib;
using JALBETRA.Geo;
using JALBETRA.PostProcessor.Controller.Fanuc;
using JALBETRA.PostProcessor.Controller.Fanuc.Rtcp;
using JALBETRA.PostProcessor.Controller.Fanuc.Workplane;
using JALBETRA.PostProcessor.Generic.Interface;
using JALBETRA.PostProcessor.Generic.Utility;
using System;
using System.Collections.Generic;
using Xunit;

namespace JALBETRA.PostProcessor.Tests
{
    public class WriterFanucBaseTests
    {
        private readonly NCToolRegister register = new NCToolRegister("center", "5");
        private readonly NCTechnology technology;
        /// <summary>
        /// Carries VncId 5, the register that the compensation-on tests expect as index=5.
        /// </summary>
        private readonly NCCommand toolRegisterCommand = new NCCommand() { Parameters = { new NCCommandParameter("VncId", "5") } };
        private readonly NCCommand frameCommand = new NCCommand();
        private readonly NCOperation operation = new NCOperation();
        private readonly ExecContext execContext;
        private readonly VncContainer vncContainer = new VncContainer();

        public WriterFanucBaseTests()
        {
            // Set in the constructor because a field initializer cannot read the register field.
            this.technology = new NCTechnology(this.register, 1000.0);
            this.operation.FirstPosition = new NCG00(0.0, 0.0, 50.0, this.technology);
            this.execContext = new ExecContext() { ActiveJob = this.operation, ActiveBlock = this.operation.FirstPosition, ActiveTool = new NCMillingTool(3, 2.0) };
            // The context's own Technology starts without a register;
            // RtcpOffWritesOneBlockAndClearsState checks that it is cleared back to null.
            this.execContext.Technology.ToolRegister = this.register;
            this.execContext.Properties[PropertyHelper.RtcpMillSettingKey] = new RtcpSettings() { MoveMode = RtcpMoveMode.Simultaneous };
            // frameCommand appears in operation.Blocks only after writeFrame adds it, followed by
            // a rotation.
            this.execContext.Properties[PropertyHelper.NewFrameKey] = this.frameCommand;
        }

        private List<string> written()
        {
            // Returns the block texts in the order the blocks were added.
            return this.vncContainer.Blocks.ConvertAll<string>(block => block.ToString());
        }

        private bool writeG01(double x, double y)
        {
            // Z is fixed at 0, the recorded start value, so these G01 blocks never write Z.
            return WriterFanucBase.WriteG01WithRadiusCompensation(this.vncContainer, this.execContext, new NCG01(x, y, 0.0, this.technology));
        }

        [Fact]
        public void G00WritesOnlyChangedAxesAndNoBlockForTheSamePosition()
        {
            Assert.True(WriterFanucBase.WriteG00WithLengthCompensation(this.vncContainer, this.execContext, new NCG00(10.0, 0.0, 30.0, this.technology)));
            // The same target again: every axis is within tolerance, and the expected list shows
            // no second block.
            Assert.True(WriterFanucBase.WriteG00WithLengthCompensation(this.vncContainer, this.execContext, new NCG00(10.0, 0.0, 30.0, this.technology)));
            // Y stays at the recorded 0, so only X and Z appear.
            Assert.Equal(new List<string>() { "G00(G43, tool_length_register(index=5), X=10.000, Z=30.000)" }, this.written());
        }

        [Fact]
        public void G01WritesCompensationRegisterAndFeedOnlyWhenNeeded()
        {
            this.execContext.Active2DCompState.State = NCCompensation2DMode.LEFT;
            // LEFT against a written OFF gives G41, and the feed of 1000 differs from the
            // context's 0, which adds F(value=1000).
            Assert.True(this.writeG01(15.0, 0.0));
            // Only Y changes, and neither G41 nor F repeats, but the radius register is written
            // again.
            Assert.True(this.writeG01(15.0, 5.0));
            // An identical target, for which no block is expected.
            Assert.True(this.writeG01(15.0, 5.0));
            this.execContext.Active2DCompState.State = NCCompensation2DMode.OFF;
            // Switching to OFF writes G40, and the expected text drops the register.
            Assert.True(this.writeG01(20.0, 5.0));
            Assert.Equal(new List<string>() { "G01(G41, tool_radius_register(index=5), X=15.000) F(value=1000)", "G01(tool_radius_register(index=5), Y=5.000)", "G01(G40, X=20.000)" }, this.written());
        }

        [Fact]
        public void ToolLengthCompensationOnWritesIncrementalStepThenG90()
        {
            Assert.True(WriterFanucBase.WriteToolLengthCompensationOn(this.vncContainer, this.execContext, this.toolRegisterCommand));
            // Expected output: an incremental G91 step of Z=-0.01 with G43, then G90 as a separate
            // block.
            Assert.Equal(new List<string>() { "G00(G91, G43, tool_length_register(index=5), Z=-0.01)", "G90" }, this.written());
        }

        [Fact]
        public void ToolLengthCompensationOnToMovementMovesToTheActiveBlock()
        {
            Assert.True(WriterFanucBase.WriteToolLengthCompensationOnToMovement(this.vncContainer, this.execContext, this.toolRegisterCommand));
            // X and Y equal the recorded 0, so only Z=50 of the first position appears, and the
            // context then records Z=50.
            Assert.Equal(new List<string>() { "G00(G43, tool_length_register(index=5), Z=50.000)" }, this.written());
            Assert.Equal(50.0, this.execContext.Z.Value);
        }

        [Fact]
        public void TipToCenterWritesCenterRegisterFromToolRegister()
        {
            Assert.True(WriterFanucBase.WriteTipToCenterCalculation(this.vncContainer, this.execContext, this.register));
            // The expected text combines register index 5, tool number 3 and corner radius 2.
            Assert.Equal(new List<string>() { "comment(text=TOOLREFERENCE - CENTER) #(##205=##203 - 2)" }, this.written());
        }

        [Fact]
        public void TipToCenterSkipsTheToolsOwnRegisterAndRejectsNonIntegerIndex()
        {
            // A register index equal to tool number 3 gives true with nothing written; index "A"
            // is not an integer and throws.
            Assert.True(WriterFanucBase.WriteTipToCenterCalculation(this.vncContainer, this.execContext, new NCToolRegister("center", "3")));
            Assert.Empty(this.vncContainer.Blocks);
            Assert.Throws<ArgumentException>(() => WriterFanucBase.WriteTipToCenterCalculation(this.vncContainer, this.execContext, new NCToolRegister("center", "A")));
        }

        [Fact]
        public void RtcpOnG91WritesStepThenG90AndSwitchesStateOn()
        {
            Assert.True(WriterFanucBase.WriteRtcpOnG91(this.vncContainer, this.execContext));
            // rtcp_on carries register 5; the context turns ON, and the mode property takes the
            // RtcpSettings value Simultaneous.
            Assert.Equal(new List<string>() { "G00(G91, rtcp_on(tool_length_register=5), Z=-0.01)", "G90" }, this.written());
            Assert.Equal(NCRtcpState.ON, this.execContext.Rtcp.State);
            Assert.Equal("Simultaneous", this.execContext.Properties[PropertyHelper.SimultaneousMovementModeKey]);
        }

        [Fact]
        public void RtcpOnG90WritesRtcpOnInAbsoluteMode()
        {
            Assert.True(WriterFanucBase.WriteRtcpOnG90(this.vncContainer, this.execContext));
            Assert.Equal(new List<string>() { "G90(rtcp_on(tool_length_register=5))" }, this.written());
        }

        [Fact]
        public void RtcpOffWritesOneBlockAndClearsState()
        {
            // Starts ON so that the switch-off can be observed; afterwards the state is OFF, the
            // register is null and the mode is Fix.
            this.execContext.Rtcp.State = NCRtcpState.ON;
            Assert.True(WriterFanucBase.WriteRtcpOff(this.vncContainer, this.execContext));
            Assert.Equal(new List<string>() { "combine(rtcp_off, tool_register_off)" }, this.written());
            Assert.Equal(NCRtcpState.OFF, this.execContext.Rtcp.State);
            Assert.Null(this.execContext.Technology.ToolRegister);
            Assert.Equal("Fix", this.execContext.Properties[PropertyHelper.SimultaneousMovementModeKey]);
        }

        private bool writeFrame(WorkplaneCycle cycle, double angleX, double b)
        {
            // Adds the frame command and then a rotation, which is the order the frame lookup
            // needs.
            this.operation.Blocks.Add(this.frameCommand);
            NC5xG00 rotation = new NC5xG00(0.0, 0.0, 0.0, this.technology) { RotaryAxes = { new NCParameter("B", b), new NCParameter("C", 45.0) } };
            this.operation.Blocks.Add(rotation);
            Matrix frame = new Matrix();
            // Rotation by angleX about X, with the origin at (100, 50, 0).
            frame[1, 1] = frame[2, 2] = Math.Cos(angleX * Math.PI / 180.0);
            frame[2, 1] = Math.Sin(angleX * Math.PI / 180.0);
            frame[1, 2] = -frame[2, 1];
            frame[0, 3] = 100.0;
            frame[1, 3] = 50.0;
            WorkplaneSettings settings = new WorkplaneSettings() { Cycle = cycle, SetMoveMode = WorkplaneMoveMode.ON, DirectionVertexAddress = "B", DirectionVertex = 0.0 };
            return WriterFanucBase.WriteFrame(this.vncContainer, this.execContext, settings, ref frame);
        }

        [Fact]
        public void FrameWritesG68_2WithZXZAnglesAndRotaryAxes()
        {
            Assert.True(this.writeFrame(WorkplaneCycle.G68_2_IJK, 30.0, 30.0));
            // For 30 degrees, Matrix.ZXZAnglesRel yields R1 = atan2(0, 0.5) = 0, R2 = acos(cos
            // 30°) = 30 and R3 = atan2(0, 0.5) = 0. B=30 above the vertex 0 is expected to give
            // direction=+.
            Assert.Equal(new List<string>() { "transform(cycle=G68_2_IJK, mode=spatial, sequence=ZXZ, angle_reference=incremental, X0=100.000, Y0=50.000, Z0=0.000, R1=0.0000, R2=30.0000, R3=0.0000, move_mode=turn, feed=MAX, B=30.000, C=45.000, direction=+)" }, this.written());
        }

        [Theory]
        [InlineData(-10.0, "R3=360.0000, move_mode=turn, feed=MAX, B=-10.000, C=45.000, direction=-)")]
        [InlineData(0.0, "R3=360.0000, move_mode=turn, feed=MAX, B=0.000, C=45.000)")]
        public void UnrotatedFrameWritesFullTurnAndDirectionFromVertex(double b, string end)
        {
            // angleX 0 leaves the identity matrix, yet R3=360.0000 is expected. B below the vertex
            // 0 expects direction=-, and B equal to it expects no direction parameter.
            Assert.True(this.writeFrame(WorkplaneCycle.G68_2_IJK, 0.0, b));
            Assert.EndsWith(end, this.written()[0]);
        }

        [Fact]
        public void FrameRejectsCycleOffAndMissingRotation()
        {
            // Cycle Off is expected to throw ArgumentException.
            Assert.Throws<ArgumentException>(() => this.writeFrame(WorkplaneCycle.Off, 30.0, 30.0));
            // With Blocks empty, no rotation follows the frame, and ArgumentNullException is
            // expected.
            this.operation.Blocks.Clear();
            Matrix frame = new Matrix();
            Assert.Throws<ArgumentNullException>(() => WriterFanucBase.WriteFrame(this.vncContainer, this.execContext, new WorkplaneSettings() { Cycle = WorkplaneCycle.G68_2_IJK }, ref frame));
        }

        [Theory]
        [InlineData("P", "1.5", "1", "dwell_time(time=1500, factor=1, mode=P)")]
        [InlineData("F", "2", "60", "dwell_time(time=120.000, factor=60, mode=F)")]
        public void DwellAppliesTheModesFactor(string mode, string time, string factor, string expected)
        {
            NCCommand command = new NCCommand() { Parameters = { new NCCommandParameter("time", time), new NCCommandParameter("factor", factor) } };
            Assert.True(WriterFanucBase.WriteDwellTime(this.vncContainer, this.execContext, command, mode));
            Assert.Equal(new List<string>() { expected }, this.written());
        }

        [Fact]
        public void DwellRejectsFewerThanTwoParameters()
        {
            NCCommand command = new NCCommand() { Parameters = { new NCCommandParameter("time", "2") } };
            // A command with only the time parameter is expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => WriterFanucBase.WriteDwellTime(this.vncContainer, this.execContext, command, "P"));
        }
    }
}
