using System;

namespace VELVADOR.Serialization
{
    /// <summary>
    /// An int that is never kept as is in memory: it is stored xor-ed with a random key of its own.
    /// </summary>
    [Serializable]
    public class SInt
    {
        private static readonly Random _keys = new Random();

        private int _key;
        private int _masked;

        public SInt(int value)
        {
            lock (_keys)
            {
                _key = _keys.Next(int.MinValue, int.MaxValue);
            }
            Value = value;
        }

        public int Value
        {
            get { return _masked ^ _key; }
            set { _masked = value ^ _key; }
        }

        public static implicit operator SInt(int value)
        {
            return new SInt(value);
        }
    }
}
