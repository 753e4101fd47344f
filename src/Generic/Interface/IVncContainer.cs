/*
 * Collects written blocks; the list-backed implementation keeps them in call order and refuses
 * null by returning false.
 */
using JALBETRA.VirtualMachining.VirtualNCNet;
using System.Collections.Generic;

namespace JALBETRA.PostProcessor.Generic.Interface
{
    public interface IVncContainer
    {
        bool AddBlock(Block block);
    }

    public class VncContainer : IVncContainer
    {
        public List<Block> Blocks { get; } = new List<Block>();

        public bool AddBlock(Block block)
        {
            if (block == null)
                return false;
            this.Blocks.Add(block);
            return true;
        }
    }
}
