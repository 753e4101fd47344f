/*
 * Wraps VNC commands into single blocks for a container and builds shared command parts: the
 * rtcp_on and rtcp_off commands and the name=value parameter texts of a workplane rotation. The
 * rotation helpers append to a list the caller owns, in a fixed order: move_mode, then feed, then
 * one entry per rotary axis. The caller can therefore add further parameters before building a
 * command from the list.
 */
using NCListModelLib;
using JALBETRA.PostProcessor.Generic.Interface;
using JALBETRA.PostProcessor.Generic.Utility;
using JALBETRA.VirtualMachining.VirtualNCNet;
using System.Collections.Generic;

namespace JALBETRA.PostProcessor.Controller.Base
{
    public static class WriterBase
    {
        public static bool WriteCommandAsSingleBlock(IVncContainer vncContainer, Command command)
        {
            return WriterBase.WriteCommandsToSingleBlock(vncContainer, new List<Command>() { command });
        }

        /// <summary>
        /// Stops at the first command the block refuses and returns false without adding anything,
        /// so a partial block never reaches the container; an empty list still adds an empty block.
        /// </summary>
        public static bool WriteCommandsToSingleBlock(IVncContainer vncContainer, List<Command> commands)
        {
            SingleBlock singleBlock = new SingleBlock();
            foreach (Command command in commands)
            {
                if (!singleBlock.AddCommand(command))
                    return false;
            }
            return vncContainer.AddBlock(singleBlock);
        }

        public static Command CreateRtcpOnCommand()
        {
            return VncHelper.CreateCommand("rtcp_on");
        }

        public static Command CreateRtcpOffCommand()
        {
            return VncHelper.CreateCommand("rtcp_off");
        }

        public static void WorkplaneTurnPrepare(List<string> parameters, IExecContext execContext, INC5xG00 rotation, string feed)
        {
            WriterBase.workplaneRotationPrepare(parameters, execContext, rotation, feed, "turn");
        }

        public static void WorkplaneMovePrepare(List<string> parameters, IExecContext execContext, INC5xG00 rotation, string feed)
        {
            WriterBase.workplaneRotationPrepare(parameters, execContext, rotation, feed, "move");
        }

        /// <summary>
        /// Adds only move_mode=stay, with no feed or axis values.
        /// </summary>
        public static void WorkplaneStayPrepare(List<string> parameters)
        {
            parameters.Add(VncHelper.CreateVncNetParameterText("move_mode", "stay"));
        }

        private static void workplaneRotationPrepare(List<string> parameters, IExecContext execContext, INC5xG00 rotation, string feed, string moveMode)
        {
            parameters.Add(VncHelper.CreateVncNetParameterText("move_mode", moveMode));
            parameters.Add(VncHelper.CreateVncNetParameterText("feed", feed));
            // Axis values use the decimals configured under decimals.ABC, so 3 decimals give
            // B=30.000; a missing key throws ArgumentException.
            string format = execContext.GetDoubleToStringConvertFormatByKey("ABC");
            foreach (INCParameter axis in rotation.RotaryAxes)
                parameters.Add(VncHelper.CreateVncNetParameterText(axis.Name, ConvertHelper.DoubleToString(axis.Value, format)));
        }
    }
}
