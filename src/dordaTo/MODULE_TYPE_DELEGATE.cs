/*
 * Declares a parameterless, void-returning delegate type that callers can store and invoke.
 */
using dordaTo;


namespace dordaTo
{
    public delegate void Module_Type_Delegate();
}
