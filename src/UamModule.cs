/*
 * Declares an IModule implementation with an empty body, adding no members of its own.
 */
using ServiceRegister;

namespace CYVITIX.Uam.Contract;

public class UamModule : IModule
{
}
