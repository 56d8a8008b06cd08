// Stand-in for Mono.Security's Mono.Math.BigInteger, handed on to System.Numerics.BigInteger (only what RsaTextDecoder calls).
namespace Mono.Math
{
    public class BigInteger
    {
        readonly System.Numerics.BigInteger value;

        BigInteger(System.Numerics.BigInteger value) { this.value = value; }

        /// <summary>An unsigned number from bytes, most significant first.</summary>
        public BigInteger(byte[] inData) { value = new System.Numerics.BigInteger(inData ?? new byte[0], true, true); }

        public BigInteger(uint ui) { value = ui; }

        public static implicit operator BigInteger(int value)
        {
            if (value < 0) throw new System.ArgumentOutOfRangeException("value");
            return new BigInteger((uint)value);
        }

        public static implicit operator BigInteger(uint value) { return new BigInteger(value); }

        public BigInteger ModPow(BigInteger exp, BigInteger n) { return new BigInteger(System.Numerics.BigInteger.ModPow(value, exp.value, n.value)); }

        /// <summary>The number's bytes, most significant first, without leading zeros.</summary>
        public byte[] GetBytes() { return value.IsZero ? new byte[0] : value.ToByteArray(true, true); }

        public override string ToString() { return value.ToString(); }
    }
}
