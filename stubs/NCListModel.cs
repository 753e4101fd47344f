// Stand-in for NCListModelLib, the NC list model that the post processor reads; the real library
// cannot be had. It holds only the members that the project calls, and one plain class for each
// element that a caller creates.
using System.Collections.Generic;

namespace NCListModelLib
{
    public enum NCCompensation2DMode { OFF, LEFT, RIGHT }

    public enum NCRtcpState { OFF, ON }

    public enum NCMachiningPlane { G17, G18, G19 }

    public interface INCParameter
    {
        string Name { get; }

        double Value { get; set; }
    }

    public interface INCToolRegister
    {
        string PofId { get; }

        string VncId { get; }
    }

    public interface INCTechnology
    {
        INCToolRegister ToolRegister { get; set; }

        INCParameter F { get; }
    }

    public interface INCBlock
    {
    }

    public interface INCMovement : INCBlock
    {
        INCParameter X { get; }

        INCParameter Y { get; }

        INCParameter Z { get; }

        INCTechnology Technology { get; }
    }

    public interface INCG00 : INCMovement
    {
    }

    public interface INCG01 : INCMovement
    {
    }

    public interface INC5xG00 : INCG00
    {
        List<INCParameter> RotaryAxes { get; }
    }

    public interface INCCommandParameter
    {
        string Name { get; }

        string Value { get; set; }
    }

    public interface INCCommand : INCBlock
    {
        List<INCCommandParameter> Parameters { get; }
    }

    public interface INCTool
    {
        int Number { get; }
    }

    public interface INCMillingTool : INCTool
    {
        double CornerRadius { get; }
    }

    public interface INCJob
    {
    }

    public interface INCOperation : INCJob
    {
        INCMovement FirstPosition { get; }

        List<INCBlock> Blocks { get; }
    }

    public class NCParameter : INCParameter
    {
        public NCParameter(string name, double value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; }

        public double Value { get; set; }
    }

    public class NCToolRegister : INCToolRegister
    {
        public NCToolRegister(string pofId, string vncId)
        {
            this.PofId = pofId;
            this.VncId = vncId;
        }

        public string PofId { get; }

        public string VncId { get; }
    }

    public class NCTechnology : INCTechnology
    {
        public NCTechnology(INCToolRegister toolRegister, double feed)
        {
            this.ToolRegister = toolRegister;
            this.F = new NCParameter("F", feed);
        }

        public INCToolRegister ToolRegister { get; set; }

        public INCParameter F { get; }
    }

    public abstract class NCMovement : INCMovement
    {
        protected NCMovement(double x, double y, double z, INCTechnology technology)
        {
            this.X = new NCParameter("X", x);
            this.Y = new NCParameter("Y", y);
            this.Z = new NCParameter("Z", z);
            this.Technology = technology;
        }

        public INCParameter X { get; }

        public INCParameter Y { get; }

        public INCParameter Z { get; }

        public INCTechnology Technology { get; }
    }

    public class NCG00 : NCMovement, INCG00
    {
        public NCG00(double x, double y, double z, INCTechnology technology)
            : base(x, y, z, technology)
        {
        }
    }

    public class NCG01 : NCMovement, INCG01
    {
        public NCG01(double x, double y, double z, INCTechnology technology)
            : base(x, y, z, technology)
        {
        }
    }

    public class NC5xG00 : NCG00, INC5xG00
    {
        public NC5xG00(double x, double y, double z, INCTechnology technology)
            : base(x, y, z, technology)
        {
        }

        public List<INCParameter> RotaryAxes { get; } = new List<INCParameter>();
    }

    public class NCCommandParameter : INCCommandParameter
    {
        public NCCommandParameter(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; }

        public string Value { get; set; }
    }

    public class NCCommand : INCCommand
    {
        public List<INCCommandParameter> Parameters { get; } = new List<INCCommandParameter>();
    }

    public class NCMillingTool : INCMillingTool
    {
        public NCMillingTool(int number, double cornerRadius)
        {
            this.Number = number;
            this.CornerRadius = cornerRadius;
        }

        public int Number { get; }

        public double CornerRadius { get; }
    }

    public class NCOperation : INCOperation
    {
        public INCMovement FirstPosition { get; set; }

        public List<INCBlock> Blocks { get; } = new List<INCBlock>();
    }
}
