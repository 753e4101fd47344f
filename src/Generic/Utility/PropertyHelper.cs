/*
 * Gives named access to the context's Properties bag under fixed keys, and reads return null for
 * an absent key instead of throwing. NewFrame holds the frame command about to be written and
 * CurrentFrame the one last written. TransformHelper copies the first into the second after a
 * transform block is added.
 */
using NCListModelLib;
using JALBETRA.PostProcessor.Generic.Interface;

namespace JALBETRA.PostProcessor.Generic.Utility
{
    public static class PropertyHelper
    {
        public const string RtcpMillSettingKey = "RtcpMillSetting";
        public const string SimultaneousMovementModeKey = "SimultaneousMovementMode";
        public const string NewFrameKey = "NewFrame";
        public const string CurrentFrameKey = "CurrentFrame";

        public static object GetRtcpMillSetting(IExecContext execContext)
        {
            return PropertyHelper.getProperty(execContext, PropertyHelper.RtcpMillSettingKey);
        }

        public static void SetSimultaneousMovementMode(IExecContext execContext, string moveMode)
        {
            execContext.Properties[PropertyHelper.SimultaneousMovementModeKey] = moveMode;
        }

        public static INCCommand GetNewFrame(IExecContext execContext)
        {
            // Gives null when nothing is stored or when the stored value is not an INCCommand.
            return PropertyHelper.getProperty(execContext, PropertyHelper.NewFrameKey) as INCCommand;
        }

        public static void SetCurrentFrame(IExecContext execContext, INCCommand frame)
        {
            execContext.Properties[PropertyHelper.CurrentFrameKey] = frame;
        }

        private static object getProperty(IExecContext execContext, string key)
        {
            object value;
            execContext.Properties.TryGetValue(key, out value);
            return value;
        }
    }
}
