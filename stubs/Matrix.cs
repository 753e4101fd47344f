// Stand-in for JALBETRA.Geo, the geometry library whose frame matrix the post processor reads;
// the real library cannot be had. A 4x4 frame: rotation in [0..2, 0..2], translation in column 3.
using System;

namespace JALBETRA.Geo
{
    public class Matrix
    {
        private readonly double[,] values = new double[4, 4];

        public Matrix()
        {
            for (int index = 0; index < 4; ++index)
                this.values[index, index] = 1.0;
        }

        public double this[int row, int column]
        {
            get { return this.values[row, column]; }
            set { this.values[row, column] = value; }
        }

        // The relative ZXZ Euler angles in degrees, rotation = Rz(angle1) * Rx(angle2) * Rz(angle3).
        public void ZXZAnglesRel(ref double angle1, ref double angle2, ref double angle3)
        {
            double radians = Math.Acos(Math.Clamp(this.values[2, 2], -1.0, 1.0));
            if (Math.Abs(Math.Sin(radians)) < 1E-12)
            {
                angle1 = Math.Atan2(this.values[1, 0], this.values[0, 0]) * 180.0 / Math.PI;
                angle3 = 0.0;
            }
            else
            {
                angle1 = Math.Atan2(this.values[0, 2], -this.values[1, 2]) * 180.0 / Math.PI;
                angle3 = Math.Atan2(this.values[2, 0], this.values[2, 1]) * 180.0 / Math.PI;
            }
            angle2 = radians * 180.0 / Math.PI;
        }
    }
}
