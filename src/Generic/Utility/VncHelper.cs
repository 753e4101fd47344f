/*
 * Builds VNC commands from names, parameter texts and NC-model parameters, and writes the parts of
 * a movement block. The movement helpers compare each target with the state recorded in the
 * execution context, emit only what changed, and then record the new state. Axes are recorded
 * through UpdateActiveMovement, radius compensation through WrittenState, and feed through the
 * context's F. Because the context is updated, calling a helper twice for the same movement writes
 * the change only once.
 */
using NCListModelLib;
using JALBETRA.PostProcessor.Generic.Interface;
using JALBETRA.VirtualMachining.VirtualNCNet;
using System.Collections.Generic;

namespace JALBETRA.PostProcessor.Generic.Utility
{
    public static class VncHelper
    {
        public static string CreateVncNetParameterText(string name, string value)
        {
            // Plain concatenation without escaping: ("X", "10.000") gives "X=10.000".
            return name + "=" + value;
        }

        public static Command CreateCommand(string name)
        {
            return new Command(name);
        }

        public static Command CreateCommand(string name, string parameterText)
        {
            return VncHelper.CreateCommand(name, new List<string>() { parameterText });
        }

        public static Command CreateCommand(string name, List<string> parameterTexts)
        {
            Command command = new Command(name);
            foreach (string parameterText in parameterTexts)
                command.AddParameter(parameterText);
            return command;
        }

        public static Command CreateCommand(string name, List<INCCommandParameter> parameters)
        {
            // Each model parameter becomes a name=value text, so a time of 1.5 gives time=1.5.
            return VncHelper.CreateCommand(name, parameters.ConvertAll(parameter => VncHelper.CreateVncNetParameterText(parameter.Name, parameter.Value)));
        }

        public static Command CreateComment(string text)
        {
            // Shows as comment(text=...) in the block text.
            return VncHelper.CreateCommand("comment", VncHelper.CreateVncNetParameterText("text", text));
        }

        public static bool AddParameters(IExecContext execContext, Command command, List<string> parameters)
        {
            // Stops at the first rejected parameter; any parameters added before it stay on the
            // command.
            foreach (string parameter in parameters)
            {
                if (!command.AddParameter(parameter))
                    return false;
            }
            return true;
        }

        public static void AddXYZParameters(IExecContext execContext, INCMovement movement, List<string> parameters)
        {
            string format = execContext.GetDoubleToStringConvertFormatByKey("XYZ");
            double tolerance = execContext.GetCompareToleranceByKey("XYZ");
            INCParameter[] current = new INCParameter[3] { execContext.X, execContext.Y, execContext.Z };
            INCParameter[] target = new INCParameter[3] { movement.X, movement.Y, movement.Z };
            // Each axis is written only when it differs from the recorded value by more than the
            // tolerance. From (0, 0, 50) to (10, 0, 30) with 3 decimals, this adds X=10.000 and
            // Z=30.000 and skips Y.
            for (int index = 0; index < 3; ++index)
            {
                if (CalcHelper.HasDelta(target[index].Value, current[index].Value, tolerance))
                    parameters.Add(VncHelper.CreateVncNetParameterText(current[index].Name, ConvertHelper.DoubleToString(target[index].Value, format)));
            }
            // Records the whole movement, unwritten axes included, so the next comparison starts
            // from this target.
            execContext.UpdateActiveMovement(movement);
        }

        public static void AddRadiusCompensation(IExecContext execContext, Command command)
        {
            Compensation2DState compensation = execContext.Active2DCompState;
            // Nothing is written while the requested state equals the written one, so G41 appears
            // only once per switch.
            if (compensation.State == compensation.WrittenState)
                return;
            // OFF, and any state other than LEFT or RIGHT, gives G40.
            string name = "G40";
            if (compensation.State == NCCompensation2DMode.LEFT)
                name = "G41";
            else if (compensation.State == NCCompensation2DMode.RIGHT)
                name = "G42";
            // Added as a nested command, so it shows inside the command's parentheses, as in
            // G01(G41, ...).
            command.AddParameter(VncHelper.CreateCommand(name));
            compensation.WrittenState = compensation.State;
        }

        public static bool AddFeedrate(IVncContainer vncContainer, IExecContext execContext, SingleBlock block, INCMovement movement)
        {
            double feed = movement.Technology.F.Value;
            // An unchanged feed returns true with nothing added.
            if (!CalcHelper.HasDelta(feed, execContext.Technology.F.Value, execContext.GetCompareToleranceByKey("F")))
                return true;
            // With decimals.F set to 0 the format is "0", so a feed of 1000 gives F(value=1000).
            if (!block.AddCommand(VncHelper.CreateCommand("F", VncHelper.CreateVncNetParameterText("value", ConvertHelper.DoubleToString(feed, execContext.GetDoubleToStringConvertFormatByKey("F"))))))
                return false;
            // Recorded only after the block accepts the F command, so a rejected write leaves the
            // old feed to be compared next time.
            execContext.Technology.F.Value = feed;
            return true;
        }
    }
}
