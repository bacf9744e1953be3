/*
 * Defines three security modes with explicit numeric values: none 0, encrypt 1, signature 2.
 */
namespace MelraFen.Common
{
    public enum SECURITY
    {
        NONE = 0,
        ENCRYPT = 1,
        SIGNATURE = 2
    }
}
