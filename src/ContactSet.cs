/*
 * Holds one module's eight contacts as three eight-slot arrays for bus, address and polarity, plus
 * eight nullable bits. The constructor sizes the arrays and marks every bus as none.
 */
namespace SolriRo
{
    public class ContactSet
    {
        public enum BUS_t
        {
            none, s88, lnet, FB, RS, RC, xnet, sensor
        }
        public ContactSet()
        {
            Bus = new BUS_t[8];
            Addr = new int[8];
            Pol = new char[8];
            // none is the enum's first member, so this equals the array's default value. Addresses
            // stay 0, polarities '\0' and the Bit properties null until they are set.
            for (int con = 0; con < 8; con++) Bus[con] = ContactSet.BUS_t.none;
        }
        public int Mod { get; set; }
        public BUS_t[] Bus { get; set; }
        public int[] Addr { get; set; }
        public char[] Pol { get; set; }
        public bool? Bit0 { get; set; }
        public bool? Bit1 { get; set; }
        public bool? Bit2 { get; set; }
        public bool? Bit3 { get; set; }
        public bool? Bit4 { get; set; }
        public bool? Bit5 { get; set; }
        public bool? Bit6 { get; set; }
        public bool? Bit7 { get; set; }
    }
}
