/*
 * Maps two tabs to fixed indices, PRODUCTS at 0 and IMPORT at 1.
 */
using System.Windows.Forms;

namespace dordaTo
{
    internal enum TABS
    {
        PRODUCTS = 0,
        IMPORT = 1
    }
}
