/*
 * Declares a class with no members, so its instances hold no data.
 */
namespace MelraFen.Model
{
    public class EmptyModel
    {
    }
}
