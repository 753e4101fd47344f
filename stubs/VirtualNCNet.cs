// Stand-in for JALBETRA.VirtualMachining.VirtualNCNet, the virtual NC program (VNC) model that the
// post processor writes to; the real library cannot be had. Its text form is how a VNC program is
// read here: a command as name or name(p1, p2, ...), a block as its commands joined by one space.
using System.Collections.Generic;

namespace JALBETRA.VirtualMachining.VirtualNCNet
{
    public class Entity
    {
    }

    public class Command : Entity
    {
        private readonly string name;
        private readonly List<object> parameters = new List<object>();

        public Command(string name)
        {
            this.name = name;
        }

        public bool AddParameter(Entity parameter)
        {
            return this.addParameter(parameter);
        }

        public bool AddParameter(string parameterText)
        {
            return this.addParameter(parameterText);
        }

        public override string ToString()
        {
            if (this.parameters.Count == 0)
                return this.name;
            return this.name + "(" + string.Join(", ", this.parameters) + ")";
        }

        private bool addParameter(object parameter)
        {
            if (parameter == null)
                return false;
            this.parameters.Add(parameter);
            return true;
        }
    }

    public class Block
    {
    }

    public class SingleBlock : Block
    {
        private readonly List<Command> commands = new List<Command>();

        public bool AddCommand(Command command)
        {
            if (command == null)
                return false;
            this.commands.Add(command);
            return true;
        }

        public override string ToString()
        {
            return string.Join(" ", this.commands);
        }
    }
}
