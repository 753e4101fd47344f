/*
 * Message texts for exceptions thrown by the post processor.
 */
namespace JALBETRA.PostProcessor.Generic
{
    public static class Strings
    {
        public const string VncContainerIsNull = "The VNC container is null.";
        public const string ExecContextIsNull = "The execution context is null.";
        public const string ExecContextActiveBlockIsNull = "The active block of the execution context is null.";
        public const string NcMovementIsNull = "The NC movement is null.";
        public const string CommandAddParameterError = "A parameter could not be added to the command.";
        public const string NCBlockAddCommandError = "A command could not be added to the block.";
        public const string IntTryParseError = "The value is not an integer.";
        /// <summary>
        /// Ends in ": " so that the offending key can be appended.
        /// </summary>
        public const string ParameterNotValid = "The parameter is not valid: ";
        public const string WorkplaneCycleOffError = "The workplane cycle is Off; no frame can be written.";
        /// <summary>
        /// Starts in lower case and has no subject, so it reads as a sentence only once a cycle
        /// name is put in front of it.
        /// </summary>
        public const string NotSupportedWorkplaneCycle = "is not a supported workplane cycle.";
        public const string NotSupportedWorkplaneMoveMode = "The workplane move mode is not supported.";
        public const string CommandParametersMissing = "The command lacks required parameters.";
    }
}
