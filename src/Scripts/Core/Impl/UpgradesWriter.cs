/*
 * Declares the UpgradesWriter interface, which has no members, so implementing it requires
 * nothing.
 */
namespace IdleCore
{
    interface UpgradesWriter
    {
    }
}
