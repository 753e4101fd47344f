/*
 * Turns NC list model items into Fanuc-style commands for a virtual NC container. The items
 * handled are rapid and linear moves, tool length and radius compensation, RTCP on and off, G68.2
 * workplane frames, tip-to-center register arithmetic and dwell times. Most public methods follow
 * the same path: check the container and context, build a root Command with nested commands and
 * parameter text, wrap it in a SingleBlock, and append it to the IVncContainer. Several methods
 * also write modal state into the shared IExecContext, such as the tool register, a feed of
 * double.MaxValue, the RTCP state, the move mode, the frame and the machining plane, and later
 * writers read that state. WriteFrame dispatches through workPlaneCyclePrepare to
 * G68_2_IJK_Prepare, which collects parameter strings in a fixed order before handing them to
 * TransformHelper. A false return means an add step or a configuration lookup failed, while bad
 * arguments or unusable model data throw.
 */
using NCListModelLib;
using JALBETRA.Geo;
using JALBETRA.PostProcessor.Controller.Base;
using JALBETRA.PostProcessor.Controller.Fanuc.Rtcp;
using JALBETRA.PostProcessor.Controller.Fanuc.Workplane;
using JALBETRA.PostProcessor.Generic.Cfg;
using JALBETRA.PostProcessor.Generic.Interface;
using JALBETRA.PostProcessor.Generic.Utility;
using JALBETRA.VirtualMachining.VirtualNCNet;
using System;
using System.Collections.Generic;
using System.Reflection;
using Strings = JALBETRA.PostProcessor.Generic.Strings;

namespace JALBETRA.PostProcessor.Controller.Fanuc
{
    /// <summary>
    /// Holds no state of its own; everything it changes lives in the IExecContext and IVncContainer
    /// passed to each method.
    /// </summary>
    public static class WriterFanucBase
    {
        /// <summary>
        /// Writes one rapid block with G43 and the tool length register index nested inside the
        /// G00. The register index comes from the context's current Technology.ToolRegister, so the
        /// caller must have set that register beforehand.
        /// </summary>
        public static bool WriteG00WithLengthCompensation(
            IVncContainer vncContainer,
            IExecContext execContext,
            INCG00 ncMovement)
        {
          if (vncContainer == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          if (ncMovement == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextActiveBlockIsNull);
          List<string> parameters = new List<string>();
          VncHelper.AddXYZParameters(execContext, ncMovement, parameters);
          // With no X, Y or Z word to output, nothing is written and success is reported, so the
          // G43 is not emitted in that case either.
          if (parameters.Count == 0)
            return true;
          Command g00Command = VncHelper.CreateCommand("G00");
          Command g43Command = VncHelper.CreateCommand("G43");
          // G43 is added as a parameter of G00 rather than as its own command, which keeps the
          // compensation call and the move in the same block.
          if (!g00Command.AddParameter(g43Command))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.CommandAddParameterError);
          Command lengthRegisterCommand = VncHelper.CreateCommand("tool_length_register", VncHelper.CreateVncNetParameterText("index", execContext.Technology.ToolRegister.VncId));
          g00Command.AddParameter(lengthRegisterCommand);
          if (!VncHelper.AddParameters(execContext, g00Command, parameters))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.CommandAddParameterError);
          SingleBlock singleBlock = new SingleBlock();
          if (!singleBlock.AddCommand(g00Command))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.NCBlockAddCommandError);
          return vncContainer.AddBlock(singleBlock);
        }

        /// <summary>
        /// Linear move with optional radius compensation; the feed is attached to the finished
        /// block rather than to the G01 command. Null arguments raise ArgumentException here, not
        /// ArgumentNullException as in the other writers.
        /// </summary>
        public static bool WriteG01WithRadiusCompensation(
            IVncContainer vncContainer,
            IExecContext execContext,
            INCG01 ncMovement)
        {
          if (vncContainer == null)
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          if (ncMovement == null)
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.NcMovementIsNull);
          List<string> parameters = new List<string>();
          VncHelper.AddXYZParameters(execContext, ncMovement, parameters);
          if (parameters.Count == 0)
            return true;
          Command g01Command = VncHelper.CreateCommand("G01");
          // VncHelper adds compensation words to the G01 from the context, and the check below
          // then reads Active2DCompState to decide whether a register is needed.
          VncHelper.AddRadiusCompensation(execContext, g01Command);
          // When compensation is active, the context's tool register is replaced by the one at the
          // active operation's first position. ActiveJob must therefore be an INCOperation. That
          // register's VncId then becomes the tool_radius_register index.
          if (execContext.Active2DCompState.State != NCCompensation2DMode.OFF)
          {
            execContext.Technology.ToolRegister = (execContext.ActiveJob as INCOperation).FirstPosition.Technology.ToolRegister;
            Command radiusRegisterCommand = VncHelper.CreateCommand("tool_radius_register", VncHelper.CreateVncNetParameterText("index", execContext.Technology.ToolRegister.VncId));
            g01Command.AddParameter(radiusRegisterCommand);
          }
          if (!VncHelper.AddParameters(execContext, g01Command, parameters))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.CommandAddParameterError);
          SingleBlock singleBlock = new SingleBlock();
          if (!singleBlock.AddCommand(g01Command))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.NCBlockAddCommandError);
          // If the feed cannot be added, false is returned and the block never reaches the
          // container.
          if (!VncHelper.AddFeedrate(vncContainer, execContext, singleBlock, ncMovement))
            return false;
          return vncContainer.AddBlock(singleBlock);
        }

        /// <summary>
        /// Emits two blocks: G00 G91 G43 with the register and an incremental Z of -0.01, then a
        /// lone G90. The register index is read from the "VncId" parameter of toolRegisterCommand,
        /// not from the context.
        /// </summary>
        public static bool WriteToolLengthCompensationOn(
            IVncContainer vncContainer,
            IExecContext execContext,
            INCCommand toolRegisterCommand)
        {
          if (vncContainer == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          Command command = VncHelper.CreateCommand("G00");
          command.AddParameter(VncHelper.CreateCommand("G91"));
          command.AddParameter(VncHelper.CreateCommand("G43"));
          command.AddParameter(VncHelper.CreateCommand("tool_length_register", VncHelper.CreateVncNetParameterText("index", NCListModelHelper.GetCommandParameterValue(toolRegisterCommand, "VncId"))));
          // The Z move of -0.01 is incremental because G91 is active in its block. The G90 block
          // that follows restores absolute positioning for every later block.
          command.AddParameter(VncHelper.CreateVncNetParameterText(execContext.Z.Name, "-0.01"));
          // The RTCP-on writers store this same double.MaxValue feed after their rapid blocks.
          execContext.Technology.F.Value = double.MaxValue;
          // If the first block fails, false is returned before the G90 block is written.
          if (!WriterBase.WriteCommandAsSingleBlock(vncContainer, command))
            return false;
          return WriterBase.WriteCommandAsSingleBlock(vncContainer, VncHelper.CreateCommand("G90"));
        }

        /// <summary>
        /// Activates length compensation on the pending movement itself: a single absolute G00 G43
        /// block whose Z is the active block's Z. No G91/G90 pair is used. ActiveBlock must be an
        /// INCMovement.
        /// </summary>
        public static bool WriteToolLengthCompensationOnToMovement(
            IVncContainer vncContainer,
            IExecContext execContext,
            INCCommand toolRegisterCommand)
        {
          if (vncContainer == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          Command command = VncHelper.CreateCommand("G00");
          command.AddParameter(VncHelper.CreateCommand("G43"));
          command.AddParameter(VncHelper.CreateCommand("tool_length_register", VncHelper.CreateVncNetParameterText("index", NCListModelHelper.GetCommandParameterValue(toolRegisterCommand, "VncId"))));
          INCMovement activeBlock = execContext.ActiveBlock as INCMovement;
          // Z is formatted with the format registered under "XYZ", the same key used for ordinary
          // coordinates.
          command.AddParameter(VncHelper.CreateVncNetParameterText(execContext.Z.Name, ConvertHelper.DoubleToString(activeBlock.Z.Value, execContext.GetDoubleToStringConvertFormatByKey("XYZ"))));
          // The context records the movement as performed before the block is written, so this
          // update stays in place even when the write returns false.
          execContext.UpdateActiveMovement(activeBlock);
          execContext.Technology.F.Value = double.MaxValue;
          return WriterBase.WriteCommandAsSingleBlock(vncContainer, command);
        }

        /// <summary>
        /// Writes a macro-variable assignment only when the register's PofId is "center" and its
        /// VncId text differs from the active tool's number; every other case returns true without
        /// output. The active tool must be an INCMillingTool.
        /// </summary>
        public static bool WriteTipToCenterCalculation(
            IVncContainer vncContainer,
            IExecContext execContext,
            INCToolRegister toolRegister)
        {
          INCMillingTool activeTool = execContext.ActiveTool as INCMillingTool;
          // The comparison is textual, so a VncId of "07" does not match tool number 7.
          if (toolRegister.PofId != "center" || toolRegister.VncId == activeTool.Number.ToString())
            return true;
          List<Command> commands = new List<Command>();
          int registerIndex;
          // A non-numeric VncId throws instead of being skipped.
          if (!int.TryParse(toolRegister.VncId, out registerIndex))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.IntTryParseError);
          int registerNumberTipToCenter;
          // Without the "centerM_register_offset" setting, false is returned and neither the
          // comment nor the assignment is written.
          if (!ConfigurationService.Instance.GetPostprocessorConfigurationParameterValue("centerM_register_offset", out registerNumberTipToCenter))
            return false;
          commands.Add(VncHelper.CreateComment("TOOLREFERENCE - CENTER"));
          // Example: offset 100, VncId "7" and tool number 3 give the target "##107" and a value
          // of "##103 - " followed by the corner radius as formatted by DoubleToString.
          string parameterName = string.Format("##{0}", registerNumberTipToCenter + registerIndex);
          string parameterValue = string.Format("##{0} - {1}", registerNumberTipToCenter + activeTool.Number, ConvertHelper.DoubleToString(activeTool.CornerRadius));
          Command command = VncHelper.CreateCommand("#", VncHelper.CreateVncNetParameterText(parameterName, parameterValue));
          commands.Add(command);
          // The comment and the assignment go out together as one block.
          return WriterBase.WriteCommandsToSingleBlock(vncContainer, commands);
        }

        /// <summary>
        /// RTCP-on variant that nudges Z by -0.01 incrementally. It writes G00 G91 with the RTCP-on
        /// command and register, then a separate G90 block to return to absolute positioning.
        /// </summary>
        public static bool WriteRtcpOnG91(IVncContainer vncContainer, IExecContext execContext)
        {
          if (vncContainer == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          Command g00Command = VncHelper.CreateCommand("G00");
          g00Command.AddParameter(VncHelper.CreateCommand("G91"));
          // Unlike the G43 writers, the register is added to the RTCP command as parameter text
          // named tool_length_register, not as a nested command.
          Command rtcpOnCommand = WriterBase.CreateRtcpOnCommand();
          // The register comes from the active operation's first position and overwrites the
          // context's current register.
          execContext.Technology.ToolRegister = (execContext.ActiveJob as INCOperation).FirstPosition.Technology.ToolRegister;
          rtcpOnCommand.AddParameter(VncHelper.CreateVncNetParameterText("tool_length_register", execContext.Technology.ToolRegister.VncId));
          g00Command.AddParameter(rtcpOnCommand);
          g00Command.AddParameter(VncHelper.CreateVncNetParameterText(execContext.Z.Name, "-0.01"));
          if (!WriterBase.WriteCommandAsSingleBlock(vncContainer, g00Command))
            return false;
          // State changes happen only after the first block is accepted, so a failed write leaves
          // RTCP recorded as off.
          execContext.Rtcp.State = NCRtcpState.ON;
          execContext.Technology.F.Value = double.MaxValue;
          // The RTCP mill setting must be an RtcpSettings; its MoveMode becomes the context's
          // simultaneous movement mode.
          RtcpSettings rtcpMillSetting = PropertyHelper.GetRtcpMillSetting(execContext) as RtcpSettings;
          PropertyHelper.SetSimultaneousMovementMode(execContext, rtcpMillSetting.MoveMode.ToString());
          return WriterBase.WriteCommandAsSingleBlock(vncContainer, VncHelper.CreateCommand("G90"));
        }

        /// <summary>
        /// RTCP-on variant without a Z move: a single absolute G90 block carrying the RTCP-on
        /// command.
        /// </summary>
        public static bool WriteRtcpOnG90(IVncContainer vncContainer, IExecContext execContext)
        {
          if (vncContainer == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          Command g90Command = VncHelper.CreateCommand("G90");
          Command rtcpOnCommand = WriterBase.CreateRtcpOnCommand();
          execContext.Technology.ToolRegister = (execContext.ActiveJob as INCOperation).FirstPosition.Technology.ToolRegister;
          rtcpOnCommand.AddParameter(VncHelper.CreateVncNetParameterText("tool_length_register", execContext.Technology.ToolRegister.VncId));
          g90Command.AddParameter(rtcpOnCommand);
          // Unlike WriteRtcpOnG91, the context is switched to RTCP ON before the block is written,
          // so it reads ON even if the write fails.
          execContext.Rtcp.State = NCRtcpState.ON;
          execContext.Technology.F.Value = double.MaxValue;
          RtcpSettings rtcpMillSetting = PropertyHelper.GetRtcpMillSetting(execContext) as RtcpSettings;
          PropertyHelper.SetSimultaneousMovementMode(execContext, rtcpMillSetting.MoveMode.ToString());
          return WriterBase.WriteCommandAsSingleBlock(vncContainer, g90Command);
        }

        /// <summary>
        /// Cancels RTCP and the tool register in one block by nesting both commands under a
        /// "combine" command.
        /// </summary>
        public static bool WriteRtcpOff(IVncContainer vncContainer, IExecContext execContext)
        {
          if (vncContainer == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          Command command = VncHelper.CreateCommand("combine");
          command.AddParameter(WriterBase.CreateRtcpOffCommand());
          command.AddParameter(VncHelper.CreateCommand("tool_register_off"));
          SingleBlock singleBlock = new SingleBlock();
          if (!singleBlock.AddCommand(command))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + ": " + Strings.NCBlockAddCommandError);
          // The context reset runs before AddBlock and happens whatever AddBlock returns. Rotary
          // axes and the tool register are cleared, RTCP is set OFF, the current frame becomes
          // null and the move mode becomes Fix.
          execContext.ClearRotaryAxisExecContext();
          execContext.ClearToolRegisterExecContext();
          execContext.Rtcp.State = NCRtcpState.OFF;
          PropertyHelper.SetCurrentFrame(execContext, null);
          PropertyHelper.SetSimultaneousMovementMode(execContext, RtcpMoveMode.Fix.ToString());
          return vncContainer.AddBlock(singleBlock);
        }

        /// <summary>
        /// Entry point for writing a workplane frame. It rejects a null frame and the Off cycle,
        /// then hands over to the cycle-specific preparation.
        /// </summary>
        public static bool WriteFrame(
            IVncContainer vncContainer,
            IExecContext execContext,
            WorkplaneSettings settings,
            ref Matrix frame)
        {
          if (vncContainer == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.VncContainerIsNull);
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          if (frame == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ParameterNotValid + nameof (frame));
          if (settings.Cycle == WorkplaneCycle.Off)
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.WorkplaneCycleOffError);
          // The plane is set to G17 before the cycle is prepared, so it stays changed even if
          // preparation later throws.
          execContext.MachiningPlane = NCMachiningPlane.G17;
          return WriterFanucBase.workPlaneCyclePrepare(vncContainer, execContext, settings, ref frame);
        }

        /// <summary>
        /// G68_2_IJK is the only accepted cycle; any other throws with the cycle name in the
        /// message.
        /// </summary>
        private static bool workPlaneCyclePrepare(
            IVncContainer vncContainer,
            IExecContext execContext,
            WorkplaneSettings settings,
            ref Matrix frame)
        {
          switch (settings.Cycle)
          {
            case WorkplaneCycle.G68_2_IJK:
              return WriterFanucBase.G68_2_IJK_Prepare(vncContainer, execContext, settings, ref frame);
            default:
              throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + settings.Cycle.ToString() + " " + Strings.NotSupportedWorkplaneCycle);
          }
        }

        /// <summary>
        /// Builds the parameter list in this order: cycle name, spatial mode, ZXZ sequence,
        /// incremental angle reference, X0/Y0/Z0, R1 to R3, then any move-mode and direction
        /// entries. The finished list is passed to TransformHelper.
        /// </summary>
        private static bool G68_2_IJK_Prepare(
            IVncContainer vncContainer,
            IExecContext execContext,
            WorkplaneSettings settings,
            ref Matrix frame)
        {
          List<string> parameters = new List<string>();
          parameters.Add(VncHelper.CreateVncNetParameterText("cycle", "G68_2_IJK"));
          parameters.Add(TransformHelper.CreateModeSpatial());
          parameters.Add(TransformHelper.CreateSequence("ZXZ"));
          parameters.Add(TransformHelper.CreateAngleReferenceIncremental());
          string linearFormat = execContext.GetDoubleToStringConvertFormat(ConfigurationService.GetLinearAxisDecimals());
          // X0, Y0 and Z0 are the fourth-column entries of rows 0 to 2 of the frame, rounded to
          // the configured linear decimals.
          parameters.Add(VncHelper.CreateVncNetParameterText(execContext.X.Name + "0", CalcHelper.Round(frame[0, 3], ConfigurationService.GetLinearAxisDecimals(), linearFormat)));
          parameters.Add(VncHelper.CreateVncNetParameterText(execContext.Y.Name + "0", CalcHelper.Round(frame[1, 3], ConfigurationService.GetLinearAxisDecimals(), linearFormat)));
          parameters.Add(VncHelper.CreateVncNetParameterText(execContext.Z.Name + "0", CalcHelper.Round(frame[2, 3], ConfigurationService.GetLinearAxisDecimals(), linearFormat)));
          double angle1 = 0.0;
          double angle2 = 0.0;
          double angle3 = 0.0;
          // ZXZAnglesRel fills the three angles through its ref parameters, which is why they
          // start at zero.
          frame.ZXZAnglesRel(ref angle1, ref angle2, ref angle3);
          int angleDecimals = ConfigurationService.GetDecimalsByKey("spatialAngle");
          string angleFormat = execContext.GetDoubleToStringConvertFormat(angleDecimals);
          // If all three angles lie within 0.0005 of zero, R3 is written as 360, a full turn that
          // describes the same orientation. Example: angles 0.0002, 0 and -0.0001 give R1 and R2
          // rounded from those values and R3 = 360.
          if (!CalcHelper.HasDelta(angle1, 0.0, 0.0005) && !CalcHelper.HasDelta(angle2, 0.0, 0.0005) && !CalcHelper.HasDelta(angle3, 0.0, 0.0005))
            angle3 = 360.0;
          parameters.Add(VncHelper.CreateVncNetParameterText("R1", CalcHelper.Round(angle1, angleDecimals, angleFormat)));
          parameters.Add(VncHelper.CreateVncNetParameterText("R2", CalcHelper.Round(angle2, angleDecimals, angleFormat)));
          parameters.Add(VncHelper.CreateVncNetParameterText("R3", CalcHelper.Round(angle3, angleDecimals, angleFormat)));
          WriterFanucBase.G68_2_MoveModePrepare(execContext, settings, parameters);
          WriterFanucBase.G68_2_DirectionPrepare(execContext, settings, parameters);
          return TransformHelper.AddTransformToVNC(vncContainer, execContext, parameters);
        }

        /// <summary>
        /// Appends move-mode parameters for G68.2. The rotation command for the new frame is looked
        /// up first, so a missing one throws even when the move mode is Off.
        /// </summary>
        private static void G68_2_MoveModePrepare(
            IExecContext execContext,
            WorkplaneSettings settings,
            List<string> parameters)
        {
          if (execContext == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ExecContextIsNull);
          if (parameters == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.ParameterNotValid);
          INC5xG00 rotationFromFrameCommand = NCListModelHelper.GetRotationFromFrameCommand(execContext, PropertyHelper.GetNewFrame(execContext));
          if (rotationFromFrameCommand == null)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.NcMovementIsNull);
          // With mode Off, nothing is appended and the rotary-axis context is left untouched.
          if (settings.SetMoveMode == WorkplaneMoveMode.Off)
            return;
          // The rotary-axis context is cleared before the prepare helpers run. ON maps to
          // WorkplaneTurnPrepare and ON1 to WorkplaneMovePrepare, both with "MAX", and Fix maps to
          // WorkplaneStayPrepare.
          execContext.ClearRotaryAxisExecContext();
          switch (settings.SetMoveMode)
          {
            case WorkplaneMoveMode.ON:
              WriterBase.WorkplaneTurnPrepare(parameters, execContext, rotationFromFrameCommand, "MAX");
              break;
            case WorkplaneMoveMode.ON1:
              WriterBase.WorkplaneMovePrepare(parameters, execContext, rotationFromFrameCommand, "MAX");
              break;
            case WorkplaneMoveMode.Fix:
              WriterBase.WorkplaneStayPrepare(parameters);
              break;
            default:
              throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.NotSupportedWorkplaneMoveMode);
          }
        }

        /// <summary>
        /// Appends a direction only when the rotary axis at DirectionVertexAddress differs from
        /// settings.DirectionVertex. A smaller value gives '-' and a larger one '+'. The comparison
        /// is exact, so equality adds nothing. Example: axis value 30 and DirectionVertex 0 give
        /// '+'.
        /// </summary>
        private static void G68_2_DirectionPrepare(
            IExecContext execContext,
            WorkplaneSettings settings,
            List<string> parameters)
        {
          INCParameter vertexRotaryAxis = NCListModelHelper.GetDirectionVertexRotaryAxis(execContext, settings.DirectionVertexAddress);
          char direction = '0';
          if (vertexRotaryAxis.Value < settings.DirectionVertex)
            direction = '-';
          else if (vertexRotaryAxis.Value > settings.DirectionVertex)
            direction = '+';
          if (direction == '0')
            return;
          parameters.Add(TransformHelper.CreateDirection(direction));
        }

        /// <summary>
        /// Rewrites the command's first parameter, the dwell time, scaled and formatted for the
        /// given mode, and writes it as a dwell_time block. The second parameter is the scale
        /// factor, and the appended "mode" parameter goes out with them.
        /// </summary>
        public static bool WriteDwellTime(
            IVncContainer vncContainer,
            IExecContext execContext,
            INCCommand command,
            string mode)
        {
          List<INCCommandParameter> commandParameters;
          if (!NCListModelHelper.GetCommandParameters(command, out commandParameters))
            return false;
          commandParameters.Add(NCListModelHelper.CreateCommandParameter("mode", mode));
          // Because "mode" has just been appended, the source command must carry at least two
          // parameters of its own.
          if (commandParameters == null || commandParameters.Count < 3)
            throw new ArgumentNullException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.CommandParametersMissing);
          double dwellTime = ConvertHelper.TryParseStringToDouble(commandParameters[0].Value);
          double factor = ConvertHelper.TryParseStringToDouble(commandParameters[1].Value);
          // Mode "P" ignores the command's factor and always scales by 1000.
          if (mode == "P")
            factor = 1000.0;
          int dwellDecimals = ConfigurationService.GetDecimalsByKey("Dwell");
          // Scaling applies only when the factor differs from 1 beyond the "Dwell" tolerance.
          // Example: time 0.5 with factor 60 gives 30, and time 1.5 in mode "P" gives 1500.
          if (CalcHelper.HasDelta(factor, 1.0, execContext.GetCompareToleranceByKey("Dwell")))
            dwellTime *= factor;
          // In mode "P" the value is written without a decimal point; other modes keep it.
          if (mode == "P")
            commandParameters[0].Value = ConvertHelper.DoubleToStringNoDot(dwellTime, execContext.GetDoubleToStringConvertFormat(dwellDecimals));
          else
            commandParameters[0].Value = ConvertHelper.DoubleToString(dwellTime, execContext.GetDoubleToStringConvertFormat(dwellDecimals));
          Command dwellCommand = VncHelper.CreateCommand("dwell_time", commandParameters);
          SingleBlock singleBlock = new SingleBlock();
          if (!singleBlock.AddCommand(dwellCommand))
            throw new ArgumentException(MethodBase.GetCurrentMethod().Name + Environment.NewLine + Strings.NCBlockAddCommandError);
          return vncContainer.AddBlock(singleBlock);
        }
    }
}
