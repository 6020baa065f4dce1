/*
 * Immutable record of one stack row: a size with minimum and maximum values, set once by the
 * constructor and exposed through read-only properties. The fields are internal so code in this
 * assembly can read them directly.
 */
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.Aec.Building.Plumbing.DatabaseServices
{
    public sealed class StackRecord
    {
        public double Size
        {
            get
            {
                return m_size;
            }
        }

        public double MinValue
        {
            get
            {
                return m_minValue;
            }
        }

        public double MaxValue
        {
            get
            {
                return m_maxValue;
            }
        }

        #region Private and internal members

        public StackRecord(double size, double minValue, double maxValue)
        {
            m_size = size;
            m_minValue = minValue;
            m_maxValue = maxValue;
        }

        internal double m_size;
        internal double m_minValue;
        internal double m_maxValue;
        #endregion
    }
}
