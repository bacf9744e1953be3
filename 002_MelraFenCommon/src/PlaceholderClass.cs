/*
 * Declares an empty public class, PlaceholderClass, with no members.
 */
namespace MelraFen.Common
{
    public class PlaceholderClass
    {
    }
}
