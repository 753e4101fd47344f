/*
 * Builds the name=value parameters of a transform command and writes the command as one block. The
 * new frame becomes the current frame only after the block is accepted, so a failed write leaves
 * the current frame unchanged.
 */
using JALBETRA.PostProcessor.Controller.Base;
using JALBETRA.PostProcessor.Generic.Interface;
using System.Collections.Generic;

namespace JALBETRA.PostProcessor.Generic.Utility
{
    public static class TransformHelper
    {
        public static string CreateModeSpatial()
        {
            return VncHelper.CreateVncNetParameterText("mode", "spatial");
        }

        public static string CreateSequence(string sequence)
        {
            return VncHelper.CreateVncNetParameterText("sequence", sequence);
        }

        public static string CreateAngleReferenceIncremental()
        {
            return VncHelper.CreateVncNetParameterText("angle_reference", "incremental");
        }

        public static string CreateDirection(char direction)
        {
            return VncHelper.CreateVncNetParameterText("direction", direction.ToString());
        }

        /// <summary>
        /// Parameters appear in list order, as in transform(cycle=..., mode=spatial, sequence=ZXZ,
        /// ...).
        /// </summary>
        public static bool AddTransformToVNC(IVncContainer vncContainer, IExecContext execContext, List<string> parameters)
        {
            if (!WriterBase.WriteCommandAsSingleBlock(vncContainer, VncHelper.CreateCommand("transform", parameters)))
                return false;
            PropertyHelper.SetCurrentFrame(execContext, PropertyHelper.GetNewFrame(execContext));
            return true;
        }
    }
}
