/*
 * Reads the NC list model. It looks up command parameters by name or copies them, and finds the
 * 5-axis rapid that follows a frame command in the active operation. That rapid's rotary axes are
 * where the direction-vertex axis is found.
 */
using NCListModelLib;
using JALBETRA.PostProcessor.Generic.Interface;
using System.Collections.Generic;
using System.Linq;

namespace JALBETRA.PostProcessor.Generic.Utility
{
    public static class NCListModelHelper
    {
        public static string GetCommandParameterValue(INCCommand command, string name)
        {
            // Returns the first parameter whose name matches exactly, or null when there is none.
            INCCommandParameter parameter = command.Parameters.Find(item => item.Name == name);
            return parameter == null ? null : parameter.Value;
        }

        public static bool GetCommandParameters(INCCommand command, out List<INCCommandParameter> parameters)
        {
            parameters = null;
            if (command == null)
                return false;
            // Builds new parameter objects, so changing the copies leaves the command untouched;
            // the result is false only for a null command.
            parameters = command.Parameters.ConvertAll(item => NCListModelHelper.CreateCommandParameter(item.Name, item.Value));
            return true;
        }

        public static INCCommandParameter CreateCommandParameter(string name, string value)
        {
            return new NCCommandParameter(name, value);
        }

        public static INC5xG00 GetRotationFromFrameCommand(IExecContext execContext, INCCommand frame)
        {
            // ActiveJob must be an INCOperation; otherwise the cast gives null and reading Blocks
            // throws.
            List<INCBlock> blocks = (execContext.ActiveJob as INCOperation).Blocks;
            int index = blocks.IndexOf(frame);
            if (index < 0)
                return null;
            // Takes the first 5-axis rapid anywhere after the frame, skipping other blocks. For
            // Blocks [frame, rotation] it returns rotation; it returns null when the frame is
            // absent or no rapid follows it.
            return blocks.Skip(index + 1).OfType<INC5xG00>().FirstOrDefault();
        }

        public static INCParameter GetDirectionVertexRotaryAxis(IExecContext execContext, string address)
        {
            INC5xG00 rotation = NCListModelHelper.GetRotationFromFrameCommand(execContext, PropertyHelper.GetNewFrame(execContext));
            // Yields null when the rotation has no axis with that address.
            return rotation.RotaryAxes.Find(axis => axis.Name == address);
        }
    }
}
