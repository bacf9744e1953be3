/*
 * Declares a helper class whose single public method, Create, has an empty body.
 */
using MelraFen.Model;

namespace MelraFen.Common
{
    public class ZhengshuHelper
    {
        public void Create()
        {

        }
    }
}
