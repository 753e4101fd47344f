/*
 * Defines and implements the mutable state that the writers share while emitting a program. This
 * covers the last position written, the feed and tool register, requested versus written radius
 * compensation, and the RTCP state. It also holds the active job, block and tool, a free-form
 * property bag, and the rotary axes of the last 5-axis rapid. Configured decimal counts are turned
 * into both number formats and comparison tolerances, so output text and change detection use the
 * same precision.
 */
using NCListModelLib;
using JALBETRA.PostProcessor.Generic.Cfg;
using System;
using System.Collections.Generic;

namespace JALBETRA.PostProcessor.Generic.Interface
{
    public interface IExecContext
    {
        INCParameter X { get; }

        INCParameter Y { get; }

        INCParameter Z { get; }

        INCTechnology Technology { get; }

        Compensation2DState Active2DCompState { get; }

        RtcpState Rtcp { get; }

        NCMachiningPlane MachiningPlane { get; set; }

        INCJob ActiveJob { get; set; }

        INCBlock ActiveBlock { get; set; }

        INCTool ActiveTool { get; set; }

        Dictionary<string, object> Properties { get; }

        void UpdateActiveMovement(INCMovement movement);

        void ClearRotaryAxisExecContext();

        void ClearToolRegisterExecContext();

        string GetDoubleToStringConvertFormat(int decimals);

        string GetDoubleToStringConvertFormatByKey(string key);

        double GetCompareToleranceByKey(string key);
    }

    /// <summary>
    /// State is what the caller requests and WrittenState is what was last emitted; compensation
    /// output happens only while the two differ.
    /// </summary>
    public class Compensation2DState
    {
        public NCCompensation2DMode State { get; set; }

        public NCCompensation2DMode WrittenState { get; set; }
    }

    public class RtcpState
    {
        public NCRtcpState State { get; set; }
    }

    public class ExecContext : IExecContext
    {
        /// <summary>
        /// Positions start at 0, so a first move that keeps an axis at 0 writes nothing for that
        /// axis.
        /// </summary>
        public INCParameter X { get; } = new NCParameter("X", 0.0);

        public INCParameter Y { get; } = new NCParameter("Y", 0.0);

        public INCParameter Z { get; } = new NCParameter("Z", 0.0);

        /// <summary>
        /// Starts with no register and a feed of 0, so the first movement whose feed is above
        /// tolerance writes F.
        /// </summary>
        public INCTechnology Technology { get; } = new NCTechnology(null, 0.0);

        public Compensation2DState Active2DCompState { get; } = new Compensation2DState();

        public RtcpState Rtcp { get; } = new RtcpState();

        public NCMachiningPlane MachiningPlane { get; set; }

        public INCJob ActiveJob { get; set; }

        public INCBlock ActiveBlock { get; set; }

        public INCTool ActiveTool { get; set; }

        public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        /// <summary>
        /// Not part of IExecContext; it is filled only from 5-axis rapids.
        /// </summary>
        public List<INCParameter> RotaryAxes { get; } = new List<INCParameter>();

        /// <summary>
        /// Copies the values into the context's own X, Y and Z, so later changes to the movement
        /// don't move them. A 5-axis rapid then replaces RotaryAxes with references to its own axis
        /// objects, while other movements leave RotaryAxes as it was.
        /// </summary>
        public void UpdateActiveMovement(INCMovement movement)
        {
            this.X.Value = movement.X.Value;
            this.Y.Value = movement.Y.Value;
            this.Z.Value = movement.Z.Value;
            if (!(movement is INC5xG00 rotation))
                return;
            this.ClearRotaryAxisExecContext();
            this.RotaryAxes.AddRange(rotation.RotaryAxes);
        }

        public void ClearRotaryAxisExecContext()
        {
            this.RotaryAxes.Clear();
        }

        public void ClearToolRegisterExecContext()
        {
            this.Technology.ToolRegister = null;
        }

        public string GetDoubleToStringConvertFormat(int decimals)
        {
            // Zero or negative decimals give the integer format "0"; 3 decimals give "0.000".
            if (decimals <= 0)
                return "0";
            return "0." + new string('0', decimals);
        }

        public string GetDoubleToStringConvertFormatByKey(string key)
        {
            return this.GetDoubleToStringConvertFormat(ConfigurationService.GetDecimalsByKey(key));
        }

        public double GetCompareToleranceByKey(string key)
        {
            // Half a unit of the last configured digit: 3 decimals give 0.0005, so smaller
            // differences count as no change.
            return 0.5 * Math.Pow(10.0, -ConfigurationService.GetDecimalsByKey(key));
        }
    }
}
