    /*
     * Plain data holder for one RTS setup: identifiers, boundary enable flags and a register array
     * named nvm_data.
     */
    using System.Windows.Forms;

namespace dordaTo
{
    public class Rts_Config
    {
        public int authorVersion;
        public int payloadType;
        public string imacSysName;
        public int rtsNumber;
        public int imacMasterNumber;

        public int[] boundarysEnable;

        public ushort[] nvm_data;
    }
}
